/*
 * Pushes a rigidbody character from axis input every frame. The input is scaled by speed and frame
 * time, turned from camera space to world space, and flattened to the horizontal. When the ground
 * below lies within the capsule height, the push is tilted to match the ground normal. It is then
 * applied as a force, and the body turns to face its horizontal velocity.
 */
using UnityEngine;

public class CharacterExampleController : MonoBehaviour {
	public float speed = 100.0f;
	public float moveAmount;
	public Vector3 moveDirection;
	
	public void Update() {
		ReadControls();
		CheckSlope();
		Move();
		FaceToDirection();
	}
	
	public void Move() {
		GetComponent<Rigidbody>().AddForce(moveDirection);
	}
	
	private void FaceToDirection() {
		// The value 0.25 is a squared speed, so the character only turns once its speed exceeds
		// 0.5.
		if (GetComponent<Rigidbody>().velocity.sqrMagnitude > 0.25f) {
			transform.forward = new Vector3(GetComponent<Rigidbody>().velocity.x, 0, GetComponent<Rigidbody>().velocity.z);
		}
	}
	
	private void ReadControls() {
		moveDirection = new Vector3(Input.GetAxis("Horizontal")*speed, 0, Input.GetAxis("Vertical")*speed);
		moveDirection *= Time.deltaTime;
	}
	
	private void CheckSlope() {
		RaycastHit hit;
		Ray ray = new Ray(transform.position, Vector3.down);
		Physics.Raycast(ray,out hit);
		moveDirection = Camera.main.transform.TransformDirection(moveDirection);
		moveDirection.y = 0;
		if (hit.distance < GetComponent<CapsuleCollider>().height) {
			moveDirection = Quaternion.FromToRotation(Vector3.up, hit.normal) * moveDirection;
		}
	}
}
