/*
 * Overwrites chosen axes of a rigidbody's velocity on state entry, reading newVelocity in the
 * body's rotated frame or in world space.
 */
using UnityEngine;

public class SetVelocity : StateBase {

	public Rigidbody useRigidbody;
	public Vector3 newVelocity;

	public bool setX = false;
	public bool setY = true;
	public bool setZ = false;

	public bool findNearestRigidbody = true;
	public bool useLocalDirection = true;

	public override void Awake()
	{
		base.Awake();
		if (findNearestRigidbody)
		{
			useRigidbody = ToolBox.GetComponentInParents<Rigidbody>(transform);
		}
	}

	public override void OnStateEnter(Object sender)
	{
		base.OnStateEnter(sender);
		if (useRigidbody != null)
		{
			Vector3 oldVelocity = useRigidbody.velocity;
			if(useLocalDirection)
			{
				// Multiplying by the body's rotation turns newVelocity from the body's local axes
				// into world axes.
				useRigidbody.velocity = ((useRigidbody.rotation * newVelocity));
			}
			else
			{
				useRigidbody.velocity = (newVelocity);
			}
			// The axes that are not set keep the body's velocity from before.
			Vector3 velocity = useRigidbody.velocity;
			// The mask works on world axes after rotation: with only setY, newVelocity (0,5,0) and
			// old velocity (3,-2,1), an unrotated body ends at (3,5,1).
			if(!setX)
			{
				velocity.x = oldVelocity.x;
			}
			if(!setY)
			{
				velocity.y = oldVelocity.y;
			}
			if(!setZ)
			{
				velocity.z = oldVelocity.z;
			}
			useRigidbody.velocity = velocity;
		}
	}

}
