/*
 * When another collider enters, raises TriggerEvent after waiting delay seconds. Shortly after
 * enabling, delay is read from the scene's ScoreKeeper difficulty, and ResetDifficulty re-reads it
 * until a tagged trigger has set triggered.
 */
using UnityEngine;
using System.Collections;

public class StepTrigger : MonoBehaviour
{
	[HideInInspector]
	public float delay;

	[HideInInspector]
	public bool triggered;

	public bool RequireTag;

	public string ObjectTag;
	
	/// <summary>
	/// Starts with an empty delegate, so TriggerEvent() can be called safely with no subscribers.
	/// </summary>
	public event SimpleEvent TriggerEvent = delegate(){};
	
	void OnEnable()
	{
		StartCoroutine(GetDelay());
	}
	
	IEnumerator GetDelay()
	{
		yield return new WaitForSeconds (0.1f);
		delay = FindObjectOfType<ScoreKeeper>().CurrentDifficulty;
	}

	public void ResetDifficulty()
	{
		if(!triggered)
		{
			delay = FindObjectOfType<ScoreKeeper>().CurrentDifficulty;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(RequireTag)
		{
			if(other.gameObject.tag == ObjectTag)
			{
				StartCoroutine(StartUpDelay());
				// triggered is set only in this branch, so untagged triggers still let
				// ResetDifficulty update delay.
				triggered = true;
			}
		}
		
		else if(RequireTag == false)
		{
			StartCoroutine(StartUpDelay());
		}
	}
	
	IEnumerator StartUpDelay()
	{
		yield return new WaitForSeconds(delay);
		
		TriggerEvent();
	}
	
	public delegate void SimpleEvent();
}
