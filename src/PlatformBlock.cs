using UnityEngine;

public class PlatformBlock : MonoBehaviour
{
    [HideInInspector]
    public Vector3 targetPos;
    bool canMove;

    private void Awake()
    {
        // Starts at its own position so the block stays still until MovePlatforms shifts
        // targetPos; Awake runs inside Instantiate, before the move that spawned it.
        targetPos = transform.position;
        canMove = true;
    }

    void LateUpdate()
    {
        // Compares localPosition with a world-space target, which agrees only when the block has
        // no parent offset.
        if (transform.localPosition != targetPos && canMove == true)
        {
            // Eases toward the target at 4 units per second of scaled time.
            transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * 4);
        }
    }
}
