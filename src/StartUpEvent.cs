/*
 * Each time the object is enabled, waits delay seconds of scaled time and then raises StartEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartUpEvent : MonoBehaviour
{
    public float delay;
    public event SimpleEvent StartEvent = delegate { };

    public delegate void SimpleEvent();

    private void OnEnable()
    {
        StartCoroutine(StartUpDelay());
    }

    IEnumerator StartUpDelay()
    {
        // Disabling the object during the wait stops the coroutine, so the event is skipped.
        yield return new WaitForSeconds(delay);
        StartEvent();
    }
}
