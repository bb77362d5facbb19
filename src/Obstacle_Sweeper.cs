/*
 * Moves the object's local position back and forth between +XOffset and -XOffset at height
 * YOffset, switching its target every MovementDelayInSeconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Obstacle_Sweeper : MonoBehaviour
{
    Vector3 targetPos;
    public float XOffset;
    public float YOffset;
    public float MovementDelayInSeconds;
    [Range(0, 5)]
    public int SweeperSpeed;

    private void OnEnable()
    {
        targetPos.x = XOffset;
        targetPos.y = YOffset;
        // XOffset is negated in place, so each switch flips sides; it always holds the next
        // target.
        XOffset = -XOffset;
        StartCoroutine(ChangeMovement());
    }

    IEnumerator ChangeMovement()
    {
        yield return new WaitForSeconds(MovementDelayInSeconds);
        targetPos.x = XOffset;
        XOffset = -XOffset;
        // Each run starts the next one, giving a chain that lasts while the object is active.
        StartCoroutine(ChangeMovement());
    }

    private void FixedUpdate()
    {
        // targetPos.z is never set, so the object also moves to local z 0.
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPos, Time.deltaTime * SweeperSpeed);
    }
}
