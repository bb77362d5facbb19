/*
 * Each physics step, eases the camera toward the tracked object plus offset and a fifth of its
 * velocity, then aims it at a smoothed point ahead of the look target.
 */
using UnityEngine;
public class CameraTracking : MonoBehaviour {
	public GameObject trackedObject;
	public GameObject lookAt;
	public float lookAheadScalar = 1.0f;
	public Vector3 offset;
	
	private Vector3 lookAtPosition;
	public float followSpeed;
	public float lookAtSpeed = 1.0f;
	
	private void Start () {
		lookAtPosition = new Vector3();
		if (lookAt == null) {
			lookAt = trackedObject;
		}
		
	}
	private void FixedUpdate () {
		
		if (trackedObject != null) {
			// followSpeed is a per-step Lerp fraction clamped to 0-1: 1 snaps to the target, 0
			// never moves.
			this.transform.position = Vector3.Lerp (this.transform.position, trackedObject.transform.position + offset + trackedObject.GetComponent<Rigidbody>().velocity/5, followSpeed);
		}
		else {
			return;
		}
		
		Vector3 forward = trackedObject.GetComponent<Rigidbody>().velocity*lookAheadScalar;
		this.lookAtPosition = Vector3.Lerp (this.lookAtPosition, lookAt.transform.position + forward , lookAtSpeed);
		this.transform.LookAt(lookAtPosition);
	}
	
}
