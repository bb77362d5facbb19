/*
 * Spawn makes one copy of the prefab at SpawnLocation's position and rotation, then raises
 * SpawnEvent.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public Transform SpawnLocation;
    public GameObject ObjectToSpawn;

    public event SimpleEvent SpawnEvent = delegate { };

    public delegate void SimpleEvent();

    public void Spawn()
    {
        Instantiate(ObjectToSpawn, SpawnLocation.position, SpawnLocation.rotation);
        SpawnEvent();
    }
}
