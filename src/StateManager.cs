using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One state of a machine whose states are sibling objects, in their transform order; the first
/// one enters on Start. Its components are the StateBase components that find it as their manager.
/// </summary>
public class StateManager : MonoBehaviour {

	bool current;

	void Start()
	{
		if (Siblings()[0] == this)
		{
			Enter();
		}
	}

	void Update()
	{
		if (current)
		{
			foreach (StateBase state in States())
			{
				state.OnStateUpdate(this);
			}
		}
	}

	List<StateManager> Siblings()
	{
		List<StateManager> siblings = new List<StateManager>();
		for (int i = 0; i < transform.parent.childCount; i++)
		{
			StateManager sibling = transform.parent.GetChild(i).GetComponent<StateManager>();
			if (sibling)
			{
				siblings.Add(sibling);
			}
		}
		return siblings;
	}

	List<StateBase> States()
	{
		List<StateBase> states = new List<StateBase>();
		foreach (StateBase state in GetComponentsInChildren(typeof(StateBase)))
		{
			if (state.stateManager == this)
			{
				states.Add(state);
			}
		}
		return states;
	}

	void Enter()
	{
		current = true;
		foreach (StateBase state in States())
		{
			state.OnStateEnter(this);
		}
		foreach (StateBase state in States())
		{
			state.OnStateEnterLate(this);
		}
	}

	public void ChangeState(StateManager next, float delay)
	{
		if (current)
		{
			StartCoroutine(ChangeOnDelay(next, delay));
		}
	}

	public void NextState(float delay = 0)
	{
		List<StateManager> siblings = Siblings();
		ChangeState(siblings[(siblings.IndexOf(this) + 1) % siblings.Count], delay);
	}

	IEnumerator ChangeOnDelay(StateManager next, float delay)
	{
		yield return new WaitForSeconds(delay);
		// A change asked for twice while waiting moves on only once.
		if (current)
		{
			current = false;
			foreach (StateBase state in States())
			{
				state.OnStateExit(this);
			}
			next.Enter();
		}
	}
}
