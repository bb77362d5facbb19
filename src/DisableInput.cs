/*
 * Start and Update have empty bodies, so this component runs no code.
 */
using UnityEngine;

public class DisableInput : MonoBehaviour {


	void Start () {
	
	}
	
	void Update () {
	
	}
}
