/*
 * Plain data holder for a position, rotation and velocity, plus steering, throttle and brake
 * values.
 */
using UnityEngine;

public class HistoryKeyFrameVehicle {
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 velocity;
	public float steering;
	public float throttle;
	public float brake;
}
