/*
 * Lets a player ride platforms. Entering a trigger tagged Platform remembers that platform and
 * raises ConnectEvent, and leaving one raises DisconnectEvent; listeners then call the connect and
 * disconnect methods to reparent MyObject.
 */
using UnityEngine;

public class PlayerStepParenting : MonoBehaviour
{
    public GameObject MyOriginalRoot;
    public GameObject MyObject;
    GameObject otherObject;

    public event SimpleEvent ConnectEvent = delegate { };
    public event SimpleEvent DisconnectEvent = delegate { };

    public delegate void SimpleEvent();

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Platform")
        {
            // Only the latest platform entered is kept, and connecting uses it.
            otherObject = other.gameObject;
            ConnectEvent();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Platform")
        {
            // Leaving any platform raises this, even one other than the remembered one.
            DisconnectEvent();
        }
    }

    public void ConnectToParentObject()
    {
        MyObject.transform.parent = otherObject.transform;
    }

    public void DisconnectFromParentObject()
    {
        MyObject.transform.parent = MyOriginalRoot.transform;
    }
}
