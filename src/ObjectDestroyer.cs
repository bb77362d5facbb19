/*
 * Destroys whatever enters this trigger and raises DestroyEvent. When a tag is required, only
 * objects whose tag is on the destroy list are affected.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectDestroyer : MonoBehaviour
{
    public List<string> IgnoreThese;
    public List<string> DestroyThese;
    public bool requireTagToDestroy;
    public event SimpleEvent DestroyEvent = delegate { };

    public delegate void SimpleEvent();

    private void OnTriggerEnter(Collider other)
    {
        if(requireTagToDestroy)
        {
            // The ignore list is checked first, so a tag on both lists is spared, and a tag on
            // neither list is left alone.
            if (IgnoreThese.Contains(other.tag))
            {
                //do nothing
            }
            else if (DestroyThese.Contains(other.tag))
            {
                Destroy(other.gameObject);
                DestroyEvent();
            }
        }
        else
        {
            Destroy(other.gameObject);
            DestroyEvent();
        }
    }
}
