using UnityEngine;

/// <summary>
/// A component of a state: its StateManager calls it as the state is entered, updated and left.
/// </summary>
public class StateBase : MonoBehaviour {

	public IdentityBase rootIdentity;
	public StateManager stateManager;

	public virtual void Awake()
	{
		rootIdentity = ToolBox.GetComponentInParents<IdentityBase>(transform);
		stateManager = ToolBox.GetComponentInParents<StateManager>(transform);
	}

	public virtual void OnStateEnter(Object sender)
	{
	}

	public virtual void OnStateEnterLate(Object sender)
	{
	}

	public virtual void OnStateUpdate(Object sender)
	{
	}

	public virtual void OnStateExit(Object sender)
	{
	}
}
