/*
 * Moves the state manager on after a randomised delay, to changeToState or, when that is null, to
 * the next state.
 */
using UnityEngine;

public class ChangeState : StateBase {
	
	public float delay = 0.0f;
	public float randomiseDelayAmount = 0.0f;
	
	public StateManager changeToState;

	public bool autorun = true;

	public override void OnStateEnterLate(Object sender)
	{
		base.OnStateEnterLate(sender);
		if (autorun)
		{
			TriggerTransitionToNextState();
		}
	}

	public void TriggerTransitionToNextState()
	{
		// Random.Range on floats includes both ends, so delay 1 with randomiseDelayAmount 0.5
		// gives a value from 1 to 1.5.
		float finalDelay = delay + Random.Range(0, randomiseDelayAmount);
		if (changeToState != null)
		{
			stateManager.ChangeState(changeToState, finalDelay);
		}
		else
		{
			stateManager.NextState(finalDelay);
		}
	}
}
