/*
 * Every frame after all updates, keeps this object at the target's position plus offset and turned
 * to face the target.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Transform target;
	public Vector3 offset;
	
	public void LateUpdate() {
		transform.position = target.position + offset;
		transform.LookAt(target);
	}
}
