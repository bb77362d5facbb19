/*
 * When enabled, counts the objects carrying a tag and spawns one copy of the prefab only if there
 * are fewer than the cap. The copy can take the spawner's position and rotation, and its
 * AudioPlayer is played if it has one. A spawn is only attempted on enable.
 */
using UnityEngine;

public class LimitedSpawner : MonoBehaviour
{
    public GameObject objectToSpawn;
    public string TagToSearch;
    public int ObjectCap;
    public bool copySpawnerTransform;
    private GameObject[] taggedObjects;
    private void OnEnable()
    {
        taggedObjects = GameObject.FindGameObjectsWithTag(TagToSearch);
        // Example: with a cap of 3 and 3 tagged objects present, nothing spawns; with 2 present,
        // one more is made.
        if (taggedObjects.Length < ObjectCap)
        {
            GameObject objectSpawned = Instantiate(objectToSpawn);

            if (copySpawnerTransform)
            {
                objectSpawned.transform.position = gameObject.transform.position;
                objectSpawned.transform.rotation = gameObject.transform.rotation;
            }

            if(objectSpawned.GetComponent<AudioPlayer>())
            {
                objectSpawned.gameObject.GetComponent<AudioPlayer>().PlayAudio();
            }

        }
        else
        {
            //do nothing
        }

    }
}
