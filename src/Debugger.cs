/*
 * Logs the resolved root identity in Awake; Start and Update do nothing.
 */
using UnityEngine;

public class Debugger : StateBase {

	public override void Awake()
	{
		base.Awake();
		DebugManager.Log("Root identity = " + rootIdentity, this, DebugType.ALL);
	}


	public void Start () {

	}
	
	public void Update () {
	
	}
}
