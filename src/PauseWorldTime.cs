/*
 * Start and Update have empty bodies, so this component runs no code.
 */
using UnityEngine;

public class PauseWorldTime : MonoBehaviour {


	void Start () {
	
	}
	
	void Update () {
	
	}
}
