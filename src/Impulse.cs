/*
 * Pushes a rigidbody with one impulse each time the state is entered, in the body's local frame or
 * in world space.
 */
using UnityEngine;

public class Impulse : StateBase {

	public Vector3 impulseDirection;
	public float forceScalar;

	public Rigidbody useRigidbody;

	public bool localForce = true;
	public bool findNearestRigidbody = true;

	public override void Awake()
	{
		base.Awake();
		if(findNearestRigidbody)
		{
			// Replaces any body set in the inspector with one looked up from this transform.
			useRigidbody = ToolBox.GetComponentInParents< Rigidbody >(transform);
		}
	}

	public override void OnStateEnter(Object sender)
	{
		base.OnStateEnter(sender);
		if (useRigidbody != null)
		{
			if (localForce)
			{
				// Normalising lets forceScalar alone set the size: direction (0,2,0) with
				// forceScalar 5 gives an impulse of (0,5,0).
				useRigidbody.AddRelativeForce((impulseDirection.normalized) * forceScalar, ForceMode.Impulse);
			}
			else
			{
				useRigidbody.AddForce((impulseDirection.normalized) * forceScalar, ForceMode.Impulse);
			}
		}
	}
}
