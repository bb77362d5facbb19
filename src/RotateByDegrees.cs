/*
 * On command, turns an object by DegreesToRotate about its local z axis over one second, easing
 * with Slerp from its rotation at the start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateByDegrees : MonoBehaviour
{
    public float DegreesToRotate;
    public GameObject rotationObject;

    IEnumerator Rotate(Vector3 axis, float angle, float duration = 1.0f)
    {
        Quaternion from = rotationObject.transform.rotation;
        Quaternion to = rotationObject.transform.rotation;
        // Example: 90 degrees at 60 fps moves about 1.5 degrees a frame.
        to *= Quaternion.Euler(axis * angle);

        float elapsed = 0.0f;

        while (elapsed < duration)
        {
            rotationObject.transform.rotation = Quaternion.Slerp(from, to, elapsed / duration);
            elapsed += Time.deltaTime;
            yield return null;
        }
        // The loop can stop just short of the end, so this snaps to the exact target.
        rotationObject.transform.rotation = to;
    }

    public void RotateCommand()
    {
         StartCoroutine(Rotate(Vector3.forward, DegreesToRotate, 1.0f));
    }
}
