/*
 * Applies drag settings to a rigidbody on state entry and offers Move, which turns and pushes that
 * body from a two-axis input.
 */
using UnityEngine;

public class SetPhysics : StateBase {

	public Rigidbody useRigidbody;
	public float drag;

	public bool setDrag = true;
	
	public bool setAngularDrag;
	public float angularDrag;

	public Vector3 moveDirection;
	public float rotateSpeed;

	public float forceScalar = 100;

	public bool findNearestRigidbody = true;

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
			if (setDrag)
			{
				useRigidbody.drag = drag;
			}
			if(setAngularDrag)
			{
				useRigidbody.angularDrag = angularDrag;
			}
		}
	}

	public void Move(Vector2 _moveDirection)
	{
		// Input x and y map to world x and z; moveDirection.y is not written here, so whatever it
		// holds joins every push.
		moveDirection.x = _moveDirection.x;
		moveDirection.z = _moveDirection.y;
		// rotateSpeed is the Lerp fraction per call, clamped to 0 to 1: at 0.1 the forward axis
		// moves a tenth of the way toward the input direction.
		useRigidbody.transform.forward = Vector3.Lerp(useRigidbody.transform.forward,
													   Vector3.Normalize(new Vector3(_moveDirection.x, 0, _moveDirection.y)),
													   rotateSpeed);

		// With forceScalar 100 and moveDirection.y 0, input (1,0) gives a force of (100,0,0).
		useRigidbody.AddForce(moveDirection * forceScalar);
	}
}
