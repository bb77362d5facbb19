using UnityEngine;

public class InputTestHack : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButtonDown("Fire1")) {
			// Maps Fire1 to button index 0, once per press.
			InputEventDispatcher.Instance.InvokeButtonPressedEvent(0);
		}
	}
}
