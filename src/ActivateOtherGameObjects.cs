/*
 * Toggles a list of GameObjects with the state: entering sets each one's active flag to activate,
 * and exiting, when deactivateOnExit is set, sets the opposite.
 */
using UnityEngine;

public class ActivateOtherGameObjects : StateBase {

	public GameObject[] gameObjects;

	public bool activate = true;
	public bool deactivateOnExit = true;

	public override void OnStateEnter(Object sender)
	{
		base.OnStateEnter(sender);
		foreach(GameObject thisGO in gameObjects )
		{
			thisGO.SetActive(activate);
		}
	}

	public override void OnStateExit(Object sender)
	{
		base.OnStateExit(sender);
		if (deactivateOnExit)
		{
			foreach (GameObject thisGO in gameObjects)
			{
				thisGO.SetActive(!activate);
			}
		}
	}
}
