/*
 * Plays one clip on state entry with set speed, direction, start point and optional crossfade,
 * while FixedUpdate can restart it or advance the state once playback stops.
 */
using UnityEngine;

public class PlayAnimation : StateBase {

	public AnimationClip animationToPlay;
	public Animation mainAnimation;

	public bool reverse = false;
	public float speed = 1.0f;
	public float startPoint = 0.0f;

	public bool transitionOnEnd = false;

	public bool crossFade = false;

	public float fadeTime = 0.1f;

	public bool autoFindAnimation = true;

	public bool forcePlay = false;


	public override void Awake()
	{
		base.Awake();
		if(mainAnimation == null && autoFindAnimation)
		{
			mainAnimation = rootIdentity.GetComponentInChildren<Animation>();
		}
	}

	public override void OnStateEnter(Object sender)
	{
		Play();
	}

	public void FixedUpdate()
	{
		// With no Animation found there is nothing to watch, as Play also allows.
		if (mainAnimation == null)
		{
			return;
		}

		// Restarts the clip from its set start point whenever playback has stopped.
		if (forcePlay && !mainAnimation.isPlaying)
		{
			Play();
		}

		// Asks for the next state on every fixed step in which nothing is playing.
		if (!mainAnimation.isPlaying && transitionOnEnd)
		{
			stateManager.NextState();
		}
	}

	void Play()
	{
		if(mainAnimation != null)
		{
			AnimationState thisState = mainAnimation[animationToPlay.name];
			if(reverse)
			{
				// startPoint is a fraction of the clip length, mirrored when reversed: startPoint
				// 0.25 on a 2-second clip starts at 1.5 seconds and runs backwards.
				thisState.time = (1.0f - startPoint) * thisState.length;
				thisState.speed = -speed;
			}
			else
			{
				thisState.time = startPoint * thisState.length;
				thisState.speed = speed;
			}
			if(crossFade)
			{
				// A negative fadeTime uses CrossFade's default fade length.
				if (fadeTime < 0)
				{
					mainAnimation.CrossFade(animationToPlay.name);
				}
				else
				{
					mainAnimation.CrossFade(animationToPlay.name, fadeTime);
				}
			}
			else
			{
				mainAnimation.Play(animationToPlay.name);
			}
			
		}
	}
}
