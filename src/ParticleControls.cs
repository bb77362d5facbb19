using UnityEngine;

/// <summary>
/// Plays an emittor based particle system when entering the state and stops it when exiting
/// </summary>
public class ParticleControls : StateBase {

	public GameObject particleSystemGO;

	public override void OnStateEnter(Object sender)
	{
		base.OnStateEnter(sender);
		particleSystemGO.GetComponent<ParticleEmitter>().emit = true;
	}

	public override void OnStateExit(Object sender)
	{
		base.OnStateExit(sender);
		// Only stops new emission; particles already emitted live out their lifetime after exit.
		particleSystemGO.GetComponent<ParticleEmitter>().emit = false;
	}
}
