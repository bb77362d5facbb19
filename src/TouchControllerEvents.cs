/*
 * Static hub for the phases of a touch controller: each Invoke method raises the matching static
 * event with the touch it receives, so the sources and the listeners need no reference to each
 * other. Events start with empty handlers, so invoking them works with no subscribers.
 */
using UnityEngine;

public class TouchControllerEvents {
	public static event EventHandlers.TouchHandlerSingle OnTouchControllerMoved = (TouchContainer a) => {};
	public static event EventHandlers.TouchHandlerSingle OnTouchControllerBegan = (TouchContainer a) => {};
	public static event EventHandlers.TouchHandlerSingle OnTouchControllerEnded = (TouchContainer a) => {};
	public static event EventHandlers.TouchHandlerSingle OnTouchControllerStationary = (TouchContainer a) => {};

	public static void InvokeTouchControllerMoving (TouchContainer touch) {
		OnTouchControllerMoved(touch);
	}

	public static void InvokeTouchControllerBegan (TouchContainer touch) {
		OnTouchControllerBegan(touch);
	}

	public static void InvokeTouchControllerEnded (TouchContainer touch) {
		OnTouchControllerEnded(touch);
	}

	public static void InvokeTouchControllerStationary (TouchContainer touch) {
		OnTouchControllerStationary(touch);
	}
}
