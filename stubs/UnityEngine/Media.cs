// Stand-in for what Unity shows and plays (UI, audio, animation, particles, renderers, cameras),
// written from what the project calls. What a person would see or hear is printed as a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (clip == null) return;
			isPlaying = true;
			Debug.Log(name + " plays " + clip.name + " at volume " + volume);
		}

		public void Stop() { isPlaying = false; }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float time, speed = 1, length;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states.Values)
					if (s.playing) return true;
				return false;
			}
		}

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { length = clip.length }; }

		public void Play(string animation)
		{
			foreach (AnimationState s in states.Values) s.playing = false;
			// A name that was never added throws KeyNotFoundException here.
			states[animation].playing = true;
		}

		/// <summary>
		/// fadeLength is ignored and the clip switches at once, whereas Unity blends into it over
		/// fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength = 0.3f) { Play(animation); }

		// A playing state moves by its speed and stops past either end.
		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in states.Values)
			{
				if (!s.playing) continue;
				s.time += deltaTime * s.speed;
				if (s.time > s.length || s.time < 0) s.playing = false;
			}
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];
		/// <summary>
		/// Only two positions exist, so an index above 1 throws; in Unity, positionCount sets how
		/// many there are.
		/// </summary>
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.Active(typeof(Camera)))
					if (c.tag == "MainCamera") return (Camera)c;
				return null;
			}
		}
	}

	public static class StaticBatchingUtility
	{
		// There is no renderer here, so there is nothing to batch.
		public static void Combine(GameObject staticBatchRoot) { }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		string shown = "";
		public int fontSize = 14;

		public string text
		{
			get { return shown; }
			set
			{
				if (shown == value) return;
				shown = value;
				if (gameObject.activeInHierarchy) Debug.Log(name + ": " + value);
			}
		}
	}

	public class Slider : Behaviour
	{
		float current;
		/// <summary>Raised when the value changes, as the slider's On Value Changed list in the editor.</summary>
		public event Action onValueChanged = delegate { };

		public float value
		{
			get { return current; }
			set
			{
				if (current == value) return;
				current = value;
				onValueChanged();
			}
		}
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
	}
}

namespace UnityStandardAssets.ImageEffects
{
	public class VignetteAndChromaticAberration : UnityEngine.MonoBehaviour
	{
		public float chromaticAberration;
	}
}
