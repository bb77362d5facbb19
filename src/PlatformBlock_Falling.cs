/*
 * A platform block that, after fallDelay seconds, shifts its target by lowerBoundsPosition, so its
 * inherited movement carries it there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlatformBlock_Falling : PlatformBlock
{
    public Rigidbody myBody;
    public Vector3 lowerBoundsPosition;

    public float fallDelay;

    private void OnEnable()
    {

    }

    public void Fall()
    {
        StartCoroutine(FallOnDelay());
    }

    IEnumerator FallOnDelay()
    {
        yield return new WaitForSeconds(fallDelay);
        // Added rather than assigned, so later shifts from MovePlatforms still apply.
        targetPos += lowerBoundsPosition;
    }
}
