/*
 * Applies an impulse of size height along world up (Jump) or along world z (Thrust). The
 * GameObject overload ignores its argument.
 */
using UnityEngine;

public class Jumper : MonoBehaviour {
	public float height;
	public void Jump (GameObject other) {
		Jump ();
	}
	public void Jump () {
		GetComponent<Rigidbody>().AddForce (0, height, 0, ForceMode.Impulse);	
	}
	public void Thrust () {
		GetComponent<Rigidbody>().AddForce (0,0, height, ForceMode.Impulse);	
	}
}
