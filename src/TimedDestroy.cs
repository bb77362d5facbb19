/*
 * On state entry, spawns an optional object at this transform's pose at once, then schedules
 * destruction of the root or of this object after time.
 */
using UnityEngine;

public class TimedDestroy : StateBase {
	
	public float time = 3.0f;
	public GameObject spawnOnDestroy;
	public bool destroyRootGO = true;

	public override void OnStateEnter(Object sender)
	{
		base.OnStateEnter(sender);
		if(spawnOnDestroy)
		{
			Instantiate(spawnOnDestroy, transform.position, transform.rotation);
		}
		if (destroyRootGO )
		{
			Destroy(transform.root.gameObject, time);
		}
		else
		{
			Destroy(gameObject, time);
		}
	}
}
