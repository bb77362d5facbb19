/*
 * On each frame where the body falls faster than speedThreshold, prints a line and fires
 * OnFallingEvent.
 */
using UnityEngine;

public class FallingEvent : MonoBehaviour {
	public delegate void SimpleEvent();

	public Rigidbody body;
	public float speedThreshold;
	public event SimpleEvent OnFallingEvent = () => {};

	private void Update() {
		if (body.velocity.y < -speedThreshold) {
			print ("AEIII!");
			OnFallingEvent();
		}
	}
}
