/*
 * Jitters a target's x and y around its position for a set duration, then puts it back. Each frame
 * the offset is random, scaled by magnitude, and faded out over the last quarter of the shake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectShake : MonoBehaviour
{
    public float duration;
    public float magnitude;

    public GameObject targetObject;

    Vector3 originalPos;

    private void OnEnable()
    {
        originalPos = targetObject.transform.position;
    }

    public void ShakeObject()
    {
        StartCoroutine(Shake());
    }

    IEnumerator Shake()
    {
        float elapsed = 0.0f;
        // Re-read at each shake, so the object returns to where it stood when this shake began.
        originalPos = targetObject.transform.position;

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;

            float percentComplete = elapsed / duration;
            // The damper stays 1 until 75% done and then falls to 0; for example, at 87.5% it is 1
            // - (3.5 - 3) = 0.5.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            float x = Random.value * 2.0f - 1.0f;
            float y = Random.value * 2.0f - 1.0f;
            x *= magnitude * damper;
            y *= magnitude * damper;

            targetObject.transform.position = new Vector3(originalPos.x + x, originalPos.y + y, originalPos.z);

            yield return null;
        }

        targetObject.transform.position = originalPos;
    }
}
