/*
 * Raises OnTriggerStayEvent on each physics step that a collider stays inside this trigger; the
 * other collider is not passed on.
 */
using UnityEngine;

public class TriggerStayEvent : MonoBehaviour {
	public delegate void OnTriggerStayDelegate();

	public event OnTriggerStayDelegate OnTriggerStayEvent = () => {};
	public void OnTriggerStay (Collider other) {
		OnTriggerStayEvent();
	}
}
