using UnityEngine;

public class MouseEvents : MonoBehaviour {
	public event EventHandlers.MinimalHandler OnMouseDragEvent = () => {};
	public event EventHandlers.MinimalHandler OnMouseUpEvent = () => {};
	public event EventHandlers.MinimalHandler OnMouseDownEvent = () => {};

	/// <summary>
	/// Unity calls these when the pointer acts on this object's collider; each logs at verbosity 3
	/// before firing.
	/// </summary>
	void OnMouseDown () {
		DebugManager.Log("MouseDown", this, 3);
		OnMouseDownEvent();
	}
	void OnMouseUp() {
		DebugManager.Log("MouseUp", this, 3);
		OnMouseUpEvent();
	}
	void OnMouseDrag () {
		DebugManager.Log("MouseDrag", this, 3);
		OnMouseDragEvent();
	}
}
