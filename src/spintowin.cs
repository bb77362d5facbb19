/*
 * On each physics step, rotates and translates this object by fixed per-step amounts. With
 * ReverseOnDelay, a coroutine negates both amounts every delay seconds. Each enable restarts from
 * the Inspector values.
 */
using UnityEngine;
using System.Collections;

public class spintowin : MonoBehaviour {

	public Vector3 SpinSpeed;
	
	public Vector3 MoveSpeed;
	
	public float delay;
	
	Vector3 ActiveMoveSpeed;
	
	Vector3 ActiveSpinSpeed;

	public bool ReverseOnDelay;

	void OnEnable () 
	{
		ActiveMoveSpeed = MoveSpeed;
		
		ActiveSpinSpeed = SpinSpeed;
		
		if(ReverseOnDelay)
		{
			StartCoroutine(ChangeDirection());
		}
	}
	
	void FixedUpdate()
	{
		transform.Rotate(ActiveSpinSpeed);
		transform.Translate(ActiveMoveSpeed);
	}
	
	IEnumerator ChangeDirection()
	{
		yield return new WaitForSeconds(delay);

		ActiveMoveSpeed = -ActiveMoveSpeed;
		
		ActiveSpinSpeed = -ActiveSpinSpeed;
		
		// Restarts itself, so the direction keeps flipping while the object stays enabled.
		StartCoroutine(ChangeDirection());
	}
}
