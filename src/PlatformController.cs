/*
 * Builds and advances a line of platforms. On enable it places a default safe platform and then
 * initialPlatformsToSpawn chosen ones, each one stepOffset further along from SpawnLocation. After
 * that, SpawnOne or SpawnTwo picks a platform, spawns it at the current SpawnLocation and shifts
 * every PlatformBlock's target back by stepOffset, so the line scrolls while the spawn point stays
 * put. HazardChance shapes the choice: it rises with each safe or avoidable pick and resets after
 * an unavoidable one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlatformController : MonoBehaviour
{
    public GameObject DefaultSafePlatform;
    public GameObject[] SafeObstacles;
    public GameObject[] AvoidableObstacles;
    public GameObject[] UnavoidableObstacles;
    PlatformBlock[] blocks;
    public Transform SpawnLocation;
    GameObject ObjectToSpawn;
    public Vector3 stepOffset;
    public int initialPlatformsToSpawn;

    int HazardChance;
    public int HazardChanceIncrease;

    bool LastHazardWasUnavoidable;

    public event SimpleEvent SpawnEvent = delegate { };
    public event SimpleEvent EnableEvent = delegate { };
    public event SimpleEvent PlatformMoveEvent = delegate { };

    public delegate void SimpleEvent();

    private void OnEnable()
    {
        // The scene's spawn Transform itself is moved, and the first platform sits one step past
        // its starting point.
        SpawnLocation.position += stepOffset;
        ObjectToSpawn = DefaultSafePlatform;
        Instantiate(ObjectToSpawn, SpawnLocation.position, SpawnLocation.rotation);
        SpawnLocation.position += stepOffset;

        for (int i = 0; i < initialPlatformsToSpawn; i++)
        {
            DecideObjectToSpawn();

            Instantiate(ObjectToSpawn, SpawnLocation.position, SpawnLocation.rotation);

            // After the loop the spawn point sits one step past the last platform, where later
            // spawns appear; with 3 initial platforms it ends 5 steps from its start.
            SpawnLocation.position += stepOffset;
        }

        EnableEvent();

    }

    public void DecideObjectToSpawn()
    {
        // The int Random.Range excludes 100, so the roll runs from HazardChance to 99, with bands
        // of 0-49 safe, 50-79 avoidable and 80-99 unavoidable. A raised HazardChance cuts off the
        // low, safe values.
        int HazardChoice = Random.Range(HazardChance, 100);
        // After an unavoidable pick, a roll of 80 or more becomes 0, a safe pick, so two
        // unavoidable hazards never follow each other.
        if (LastHazardWasUnavoidable == true && HazardChoice >= 80)
        {
            HazardChoice = 0;
        }

        if(HazardChoice < 50)
        {
            // An empty or missing list falls back to the default platform and leaves HazardChance
            // and LastHazardWasUnavoidable unchanged.
            if (SafeObstacles == null || SafeObstacles.Length <= 0)
            {
                ObjectToSpawn = DefaultSafePlatform;
            }
            else
            {
                ObjectToSpawn = SafeObstacles[Random.Range(0, SafeObstacles.Length)];
                // Example: with an increase of 10, five safe or avoidable picks raise the floor to
                // 50, and safe picks can no longer happen.
                HazardChance += HazardChanceIncrease;
                LastHazardWasUnavoidable = false;
            }
        }

        else if (HazardChoice < 80)
        {
            if (AvoidableObstacles == null || AvoidableObstacles.Length <= 0)
            {
                ObjectToSpawn = DefaultSafePlatform;
            }
            else
            {
                ObjectToSpawn = AvoidableObstacles[Random.Range(0, AvoidableObstacles.Length)];
                HazardChance += HazardChanceIncrease;
                LastHazardWasUnavoidable = false;
            }
        }

        else
        {
            if (UnavoidableObstacles == null || UnavoidableObstacles.Length <= 0)
            {
                ObjectToSpawn = DefaultSafePlatform;
            }
            else
            {
                ObjectToSpawn = UnavoidableObstacles[Random.Range(0, UnavoidableObstacles.Length)];
                // Dropping the floor to 0 makes safe picks possible again.
                HazardChance = 0;
                LastHazardWasUnavoidable = true;
            }
        }
    }

    public void SpawnOne()
    {
        DecideObjectToSpawn();

        Instantiate(ObjectToSpawn, SpawnLocation.position, SpawnLocation.rotation);

        // Moving after Instantiate includes the new block, so it starts sliding one step back from
        // the spawn point right away.
        MovePlatforms();

    }

    public void SpawnTwo()
    {
        StartCoroutine(SpawnTwice());
    }

    IEnumerator SpawnTwice()
    {
        DecideObjectToSpawn();
        // Short waits of scaled time separate the choice, the spawn and the second spawn, so the
        // first shift is under way before the second platform appears at the same point.
        yield return new WaitForSeconds(0.01f);

        Instantiate(ObjectToSpawn, SpawnLocation.position, SpawnLocation.rotation);

        MovePlatforms();

        yield return new WaitForSeconds(0.1f);

        DecideObjectToSpawn();
        yield return new WaitForSeconds(0.01f);

        Instantiate(ObjectToSpawn, SpawnLocation.position, SpawnLocation.rotation);

        MovePlatforms();
    }

    public void MovePlatforms()
    {
        // FindObjectsOfType returns only active blocks, so inactive ones miss this step.
        blocks = FindObjectsOfType<PlatformBlock>();

        foreach (PlatformBlock block in blocks)
        {
            // Only the target moves here; each block eases toward it in its own update.
            block.targetPos -= stepOffset;
        }

        PlatformMoveEvent();

    }
}
