/*
 * FireActivateEvents raises the per-instance Activate event, the shared static event carrying this
 * GameObject, or both, depending on two flags. Both events start with empty handlers, so firing
 * them needs no null check.
 */
using UnityEngine;

public class GenericEvent : MonoBehaviour {
	public bool sendStaticEvents;
	public bool sendLocalEvents = true;
	public event EventHandlers.MinimalHandler Activate = () => {};
	public static event EventHandlers.BasicGameObjectHandler ActivateStaticEvent = (Object a) => {};

	public void FireActivateEvents () {
		if (sendLocalEvents) {
			Activate();
		}
		if (sendStaticEvents) {
			ActivateStaticEvent(gameObject);
		}
	}
}
