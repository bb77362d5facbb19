/*
 * Drives a player that hops one or two steps. Update stores a key press, and FixedUpdate acts on
 * it when the player is ready and alive: it applies an upward force, starts a quarter turn of the
 * graphic and raises step events. ObjectReady gates each hop; a hop clears it, and in this class
 * only Cooldown sets it again, after zeroing the body's velocity. While grounded, the graphic
 * snaps to whole quarter turns each fixed step; while airborne after death, the step hitbox is
 * switched off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public KeyCode OneStepKey;
    public KeyCode TwoStepKey;

    public float JumpForce;
    public float DoubleJumpMultiplier;
    public Rigidbody myObjectRigidbody;
    public GameObject playerGraphic;
    public GameObject PlayerStepHitbox;
    [HideInInspector]
    public bool ObjectReady;
    bool InputReady;
    bool inAir;
    [HideInInspector]
    public bool dead;
    bool OneStepPressed;
    bool TwoStepPressed;

    Transform playerGraphicTransform;

    public event SimpleEvent OneStepEvent = delegate { };
    public event SimpleEvent TwoStepEvent = delegate { };
    public event SimpleEvent GenericStepEvent = delegate { };

    public delegate void SimpleEvent();

    Vector3 vec;

    private void OnEnable()
    {
        playerGraphicTransform = playerGraphic.transform;
        StartCoroutine(Cooldown());
    }

    IEnumerator Rotate(Vector3 axis, float angle, float duration = 1.0f)
    {
        Quaternion from = playerGraphicTransform.rotation;
        Quaternion to = playerGraphicTransform.rotation;
        // Multiplying on the right turns about the graphic's local axis; Slerp then eases from the
        // start rotation to this one.
        to *= Quaternion.Euler(axis * angle);

        float elapsed = 0.0f;

        while (elapsed < duration)
        {
            playerGraphicTransform.rotation = Quaternion.Slerp(from, to, elapsed / duration);
            elapsed += Time.deltaTime;
            yield return null;
        }
        // The loop can end short of 1, so the last line lands exactly on the target.
        playerGraphicTransform.rotation = to;
    }

    public IEnumerator Cooldown()
    {
        myObjectRigidbody.velocity = Vector3.zero;
        myObjectRigidbody.angularVelocity = Vector3.zero;
        // Even this tiny wait lasts at least one frame, so readiness returns on a later frame than
        // the velocity reset.
        yield return new WaitForSeconds(.0001f);
        inAir = false;
        ObjectReady = true;
    }

    public void StartCooldown()
    {
        StartCoroutine(Cooldown());
    }

    public void OneStep()
    {
        if(ObjectReady == true)
        {
            myObjectRigidbody.Sleep();
            myObjectRigidbody.WakeUp();
            ObjectReady = false;
            inAir = true;
            // Called once with the default Force mode, so the rise depends on JumpForce times the
            // fixed time step and on the body's mass.
            myObjectRigidbody.AddForce(0, JumpForce, 0);
            StartCoroutine(Rotate(Vector3.right, 90.0f, 0.75f));
            GenericStepEvent();
        }
    }

    public void TwoStep()
    {
        if (ObjectReady == true)
        {
            myObjectRigidbody.Sleep();
            myObjectRigidbody.WakeUp();
            ObjectReady = false;
            inAir = true;
            // Example: JumpForce 300 with a multiplier of 1.5 pushes with 450; the turn below also
            // lasts 1 s instead of 0.75 s.
            myObjectRigidbody.AddForce(0, JumpForce * DoubleJumpMultiplier, 0);
            StartCoroutine(Rotate(Vector3.right, 90.0f, 1f));
            GenericStepEvent();
        }
    }

    /// <summary>
    /// Raises OneStepEvent without hopping, gated by readiness like the hop.
    /// </summary>
    public void ActiviateOneStepEvent()
    {
        if (ObjectReady == true)
        {
            OneStepEvent();
        }
    }

    public void ActiviateTwoStepEvent()
    {
        if (ObjectReady == true)
        {
            TwoStepEvent();
        }
    }

    private void Update()
    {
        // A key press lasts one frame, so it is kept for the next fixed step; a press while time
        // is stopped is dropped, as no step runs then.
        if (Time.timeScale > 0)
        {
            OneStepPressed |= Input.GetKeyDown(OneStepKey);
            TwoStepPressed |= Input.GetKeyDown(TwoStepKey);
        }
    }

    private void FixedUpdate()
    {
        if (ObjectReady == true && dead == false)
        {
            // If both keys are pressed in the same step, the one-step hop wins.
            if (OneStepPressed)
            {
                OneStep();
                // OneStep runs first, so listeners see ObjectReady already false and the player in
                // the air.
                OneStepEvent();
            }
            else if (TwoStepPressed)
            {
                TwoStep();
                TwoStepEvent();
            }
        }
        // Cleared every fixed step whether acted on or not, so a press while not ready or dead is
        // dropped rather than queued.
        OneStepPressed = TwoStepPressed = false;

        if(inAir == false)
        {
            vec = playerGraphicTransform.eulerAngles;
            // Example: an x angle of 93 becomes round(1.033) * 90 = 90, and y and z are zeroed.
            vec.x = Mathf.Round(vec.x / 90) * 90;
            vec.y = 0;
            vec.z = 0;
            playerGraphicTransform.eulerAngles = vec;
        }

        else
        {
            // Only reached while airborne, since a grounded player takes the snapping branch
            // instead.
            if(dead == true)
            {
                if (PlayerStepHitbox != null)
                {
                    if (PlayerStepHitbox.activeSelf == true)
                    {
                        PlayerStepHitbox.SetActive(false);
                    }
                }
            }
        }


    }
}
