/*
 * Plays footstep sounds on a fixed timer. FixedUpdate records whether the character controller is
 * grounded and moving faster than 0.8. Step repeats every 0.6 seconds, starting 0.3 seconds after
 * Start, and plays a random clip only while that is true.
 */
using UnityEngine;

public class Footsteps : MonoBehaviour
{
    public CharacterController cc;
    bool sprinting;
    float stepTime = .6f;
    bool walking;
    public AudioClip[] footstepFxs;
    void FixedUpdate()
    {
        if (cc.velocity.magnitude > .8f && cc.isGrounded)
        {
            walking = true;
        }
        else
        {
            walking = false;
        }
    }

    void Start()
    {
        // stepTime is read only here, so changing it later does not change the repeat rate.
        InvokeRepeating("Step", .3f, stepTime);
    }

    void Step()
    {
        if (walking)
        {
            int ch = Random.Range(0, footstepFxs.Length);
            // Volume scales with speed: 1.5 units per second gives 0.6, and any speed of 2.5 or
            // more is clamped to 1.
            float vol = Mathf.Clamp(cc.velocity.magnitude * .4f, 0f, 1f);
            SOUND.instance.SoundAtPoint(footstepFxs[ch], transform.position, vol, 0);
        }
    }
}
