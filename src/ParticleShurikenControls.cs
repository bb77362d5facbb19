using UnityEngine;

/// <summary>
/// As of unity 3.5
/// Plays an shuriken based particle system when entering the state and stops it when exiting
/// </summary>
public class ParticleShurikenControls : StateBase {

	public GameObject particleSystemGO;

	public override void OnStateEnter(Object sender)
	{
		base.OnStateEnter(sender);
		particleSystemGO.GetComponent<ParticleSystem>().Play();
	}

	public override void OnStateExit(Object sender)
	{
		base.OnStateExit(sender);
		// Stop halts emission but leaves live particles to finish, so the effect fades rather than
		// vanishing.
		particleSystemGO.GetComponent<ParticleSystem>().Stop();
	}
}
