/*
 * Each physics step, copies the two named raw input axes into position's x and y.
 */
using UnityEngine;
public class AnalogueJoystick : MonoBehaviour {
	public Vector3 position = new Vector3();
	public string horizontalAxisName;
	public string verticalAxisName;
	private void FixedUpdate () {
		this.position.x = Input.GetAxisRaw(horizontalAxisName);
		this.position.y = Input.GetAxisRaw(verticalAxisName);
		
	}
}
