/*
 * Plain value struct bundling one touch's screen data with its world position and raycast hit.
 */
using UnityEngine;

public struct TouchContainer 
{
	public Vector2 deltaPosition;
	
	public float deltaTime;
	
	public int fingerId;
	
	public TouchPhase phase;
	
	public Vector2 screenPosition;

	public Vector3 worldPosition;
	
	public int tapCount;
	
	public Vector2 velocity;

	public RaycastHit raycastHit;
}
