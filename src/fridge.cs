/*
 * Opens and closes the fridge with animator triggers and sounds, swapping the active door collider
 * and disabling the child Interactable component while open. Open ignores calls that would not
 * change the state. On each physics step, the fridge closes itself once the player is more than
 * 5.5 units away. BreakFridge turns off both this auto-close and interaction.
 */
using UnityEngine;

public class fridge : MonoBehaviour
{
    public static fridge instance;
    private bool allowAutoClose = true;

    Transform playerT;
    Animator anim;
    bool isOpen = false;

    public Collider col_door_open;
    public Collider col_door_closed;

    public AudioClip sfx_open;
    public AudioClip sfx_close;

    private void Awake()
    {
        instance = this;
    }

    void Update()
    {
        Input.GetButtonDown("Interact");
    }

    void Start()
    {
        anim = GetComponentInChildren<Animator>();
        _S_AutoClose();
    }

    private void FixedUpdate()
    {
        _FU_AutoClose();
    }

    public void PlayerOpen()
    {
        Open(true);
    }

    public void BreakFridge()
    {
        AllowInteraction(false);
        allowAutoClose = false;
    }

    public void AllowInteraction(bool state)
    {
        GetComponentInChildren<Interactable>().allowed = state;
    }

    void _S_AutoClose()
    {
        // playerT is cached once in Start, so PLAYER.instance must already exist at that point,
        // because _FU_AutoClose reads it on every step.
        playerT = PLAYER.instance.playerT;
    }
    void _FU_AutoClose()
    {
        if (!allowAutoClose)
        {
            return;
        }
        if (isOpen && Vector3.Magnitude(playerT.position - transform.position) > 5.5f)
        {
            Open(false);
        }
    }

    public void Open(bool state = true)
    {
        if(state == isOpen)
        {
            return;
        }

        isOpen = state;
        if (state)
        {
            anim.SetTrigger("open");
            SOUND.instance.SoundAtPoint(sfx_open, transform.position, 1, 1);
        }
        else
        {
            anim.SetTrigger("close");
            SOUND.instance.SoundAtPoint(sfx_close, transform.position, 1, 1);
        }
        // This toggles the component's enabled state, which is separate from the allowed flag that
        // AllowInteraction sets.
        GetComponentInChildren<Interactable>().enabled = !state;
        col_door_open.enabled = state;
        col_door_closed.enabled = !state;
    }
}
