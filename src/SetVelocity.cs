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
			if(useLocalDirection)
			{
				// newVelocity is rotated by the body's rotation, so (0, 5, 0) means 5 along the
				// body's own up.
				useRigidbody.velocity = ((useRigidbody.rotation * newVelocity));
			}
			else
			{
				useRigidbody.velocity = (newVelocity);
			}
			if(!setX)
			{
				newVelocity.x = useRigidbody.velocity.x;
			}
			if(!setY)
			{
				newVelocity.y = useRigidbody.velocity.y;
			}
			if(!setZ)
			{
				newVelocity.z = useRigidbody.velocity.z;
			}
		}
	}

}
