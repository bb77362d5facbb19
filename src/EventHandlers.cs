using UnityEngine;

/// <summary>
/// The delegate types that the project's events share.
/// </summary>
public class EventHandlers {
	public delegate void MinimalHandler();
	public delegate void BasicGameObjectHandler(Object sender);
	public delegate void TouchHandlerSingle(TouchContainer touch);
}
