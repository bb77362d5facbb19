/*
 * Forwards an OnClick message to the subscribers of OnClickedEvent.
 */
using UnityEngine;

public class NGUIEvents : MonoBehaviour {
	public event EventHandlers.MinimalHandler OnClickedEvent = () => {};

	public void OnClick() {
		OnClickedEvent();
	}
}
