/*
 * Each physics step, pins a LineRenderer's two endpoints to the start and end transforms.
 */
using UnityEngine;

public class LineRendererMount : MonoBehaviour
{
    private LineRenderer thatsMyLine;
    public Transform StartPoint;
    public Transform EndPoint;

    private void OnEnable()
    {
        // Expects the LineRenderer on this same object.
        thatsMyLine = gameObject.GetComponent<LineRenderer>();
    }

    private void FixedUpdate()
    {
        thatsMyLine.SetPosition(0, StartPoint.position);
        thatsMyLine.SetPosition(1, EndPoint.position);
    }
}
