/*
 * Raises OnTriggerExitEvent whenever a collider leaves this trigger; the other collider is not
 * passed on.
 */
using UnityEngine;

public class TriggerExitEvent : MonoBehaviour {
	public delegate void OnTriggerExitDelegate();

	public event OnTriggerExitDelegate OnTriggerExitEvent = () => {};
	public void OnTriggerExit (Collider other) {
		OnTriggerExitEvent();
	}
}
