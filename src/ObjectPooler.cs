using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    public List<GameObject> PooledObjectPrefabs;
    public bool WillGrow;

    List<GameObject> PooledObjects;

    private void OnEnable()
    {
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
        for(int i = 0; i < PooledObjects.Count; i++)
        {
            // Indexes are drawn over the whole pool, so objects added when the pool grew are
            // handed back out too.
            int index = Random.Range(0, PooledObjects.Count);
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
