using UnityEngine;

public class MouseEvents : MonoBehaviour {
	public event EventHandlers.MinimalHandler OnMouseDragEvent = () => {};
	public event EventHandlers.MinimalHandler OnMouseUpEvent = () => {};
	public event EventHandlers.MinimalHandler OnMouseDownEvent = () => {};

	/// <summary>
	/// Unity calls these when the pointer acts on this object's collider; each logs at verbosity
	/// DebugType.ALL before firing.
	/// </summary>
	void OnMouseDown () {
		DebugManager.Log("MouseDown", this, DebugType.ALL);
		OnMouseDownEvent();
	}
	void OnMouseUp() {
		DebugManager.Log("MouseUp", this, DebugType.ALL);
		OnMouseUpEvent();
	}
	void OnMouseDrag () {
		DebugManager.Log("MouseDrag", this, DebugType.ALL);
		OnMouseDragEvent();
	}
}
