using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    public List<GameObject> PooledObjectPrefabs;
    public bool WillGrow;

    List<GameObject> PooledObjects;

    private void OnEnable()
    {
        // The pool is kept when the pooler is enabled again, so its objects are not left behind.
        if (PooledObjects != null)
        {
            return;
        }

        // One instance per prefab, so the starting pool size equals the prefab list's length.
        int MaxPoolSize = PooledObjectPrefabs.Count;

        PooledObjects = new List<GameObject>();

        for(int i = 0; i < MaxPoolSize; i++)
        {
            GameObject obj = Instantiate(PooledObjectPrefabs[i]);
            obj.SetActive(false);
            PooledObjects.Add(obj);
        }
    }

    public GameObject GetPooledObject()
    {
        //search pool for inactive object
        int start = Random.Range(0, PooledObjects.Count);
        for(int i = 0; i < PooledObjects.Count; i++)
        {
            // The search starts at a random index and visits each object once, the grown ones too.
            int index = (start + i) % PooledObjects.Count;
            if(!PooledObjects[index].activeInHierarchy)
            {
                return PooledObjects[index];
            }
        }

        //if no inactive object is found and pool option is flagged, will spawn another object in and add to pool
        if (WillGrow)
        {
            // An added object stays active, unlike the starting ones, which are deactivated.
            GameObject obj = Instantiate(PooledObjectPrefabs[Random.Range(0, PooledObjectPrefabs.Count)]);
            PooledObjects.Add(obj);
            return obj;
        }

        // Returns null when nothing was found and growing is off; callers must handle that.
        return null;
    }
}
