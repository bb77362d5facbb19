/*
 * Scene-wide relay for input: callers raise button, joystick-move and joystick-activated events
 * through the Invoke methods, and listeners subscribe to the matching events. Instance looks up an
 * existing dispatcher on first use, creates one on a new GameObject if none exists, and caches the
 * result. Events start with empty handlers, so invoking them never needs a null check.
 */
using UnityEngine;

public class InputEventDispatcher : MonoBehaviour {
	
	private static InputEventDispatcher instance;
	
	public delegate void ButtonPressed (int index);
	public event ButtonPressed ButtonPressedEvent = (int index) => {};
	public delegate void JoystickMoved(Vector2 position);
	public event JoystickMoved JoystickMovedEvent = (Vector2 position) => {};
	
	public event EventHandlers.MinimalHandler ActivatedJoystickEvent = () => {};

	public static InputEventDispatcher Instance {
		get {
			if (instance == null) {
                instance = FindObjectOfType(typeof(InputEventDispatcher)) as InputEventDispatcher;
                if (instance == null)
                {
                    GameObject go = new GameObject();
                    instance = go.AddComponent<InputEventDispatcher>();
                    go.name = "InputEventDispatcher singleton";
                }
			}
			return instance;
		}
	}
	public void InvokeButtonPressedEvent (int index) {
		ButtonPressedEvent(index);
	}

	public void InvokeJoystickMovedEvent (Vector2 position) {
		JoystickMovedEvent(position);
	}

	public void InvokeActivatedJoystickEvent () {
		ActivatedJoystickEvent();
	}
}
