/*
 * Static Unity helpers: a counter for unique IDs and names, grid snapping of a point, and
 * hierarchy searches down by name or up for a component.
 */
using UnityEngine;

static class ToolBox
{
    static ulong newID = 0;
    public static ulong UniqueID()
    {
        // Pre-increment makes the first ID 1.
        return ++newID;
    }

    public static string UniqueName()
    {
        return "_ID" + UniqueID();
    }

    public static Vector3 SnapToGrid(Vector3 hitPoint, Vector3 gridSize)
    {
        return new Vector3(
            Mathf.Round(hitPoint.x / gridSize.x) * gridSize.x,
            Mathf.Round((hitPoint.y + 0.1f) / gridSize.y) * gridSize.y,
            Mathf.Round(hitPoint.z / gridSize.z) * gridSize.z
        );
    }

    public static GameObject GetChildRecursively(string name, Transform startTransform)
    {
        // Passing true includes inactive objects, and the start transform is checked too.
        Component[] componentsInChildren = startTransform.GetComponentsInChildren(typeof(Transform), true);
        foreach (Transform c in componentsInChildren)
        {
            if (c.gameObject.name == name)
                return c.gameObject;
        }
        return null;
    }

    public static T GetComponentInParents<T>(Transform startingTransform) where T : Component
    {
        if (startingTransform != null)
        {
            T t = startingTransform.GetComponent<T>();
            if (t) return t;
        }
        else
        {
            Debug.LogWarning("WARNING: GetComponentInParents 'startingTransform' is null");
            return default(T);
        }
        // At the root the parent is null, so the next call logs the warning and returns null.
        return GetComponentInParents<T>(startingTransform.parent);
    }


}
