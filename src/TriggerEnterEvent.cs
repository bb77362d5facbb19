/*
 * Raises OnTriggerEnterEvent whenever a collider enters this trigger; the other collider is not
 * passed on.
 */
using UnityEngine;

public class TriggerEnterEvent : MonoBehaviour {
	public delegate void OnTriggerEnterDelegate();
	public event OnTriggerEnterDelegate OnTriggerEnterEvent = () => {};

	public void OnTriggerEnter (Collider other) {
		OnTriggerEnterEvent();	
	}
}
