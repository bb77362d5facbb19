using UnityEngine;

/// <summary>
/// Just sends a bunch of events when triggered.
/// Useful for simple connecting logic and for responding to things like scene loaded event
/// </summary>
public class GenericEventState : StateBase {

	/// <summary>
	/// Empty delegates let both events be raised without a null check when nothing subscribes.
	/// </summary>
	public event EventHandlers.MinimalHandler Activate = delegate { };
	public static event EventHandlers.BasicGameObjectHandler ActivateStaticEvent = delegate { };

	public bool sendEveryUpdate = false;

	public bool sendLocalEvents = true;
	public bool sendStaticEvents = false;

	public override void OnStateEnter(Object sender)
	{
		base.OnStateEnter(sender);
		// Fires once on entry, or on every update instead, never both for one setting.
		if(!sendEveryUpdate)
		{
			FireActivateEvents();
		}
	}

	public override void OnStateUpdate(Object sender)
	{
		base.OnStateUpdate(sender);
		if (sendEveryUpdate)
		{
			FireActivateEvents();
		}
	}

	public void FireActivateEvents()
	{
		if (sendLocalEvents)
		{
			Activate();
		}
		if(sendStaticEvents)
		{
			ActivateStaticEvent(gameObject);
		}
	}
}
