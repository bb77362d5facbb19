/*
 * Raises KeyEvent once, on the frame the configured key goes down.
 */
using UnityEngine;

public class KeyEventCode : MonoBehaviour
{
    public KeyCode myKey;
    /// <summary>
    /// The empty default delegate lets KeyEvent fire even with no subscribers.
    /// </summary>
    public event SimpleEvent KeyEvent = delegate { };

    public delegate void SimpleEvent();

    public void Update()
    {
        if (Input.GetKeyDown(myKey))
        {
            KeyEvent();
        }
    }
}
