/*
 * Plain data holder for a position, a rotation and a velocity.
 */
using UnityEngine;

public class HistoryKeyFrameSimple {
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 velocity;
}
