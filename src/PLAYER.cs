/*
 * Tracks what the player carries (raw, chopped or cooked food) along with matching HUD icons. Each
 * frame it casts a ray from the view to set the crosshair and handle interaction. Carrying any
 * food makes every interaction illegal, so the item must be used or dropped first. Picking up raw
 * food also tells DAY_MANAGER and turns off all food interactables. Escape toggles pause from
 * here.
 */
using UnityEngine;

public class PLAYER : MonoBehaviour
{
    public static PLAYER instance;
    public Transform playerT;
    public Camera playerCam;
    public bool breakFridgeUponFood;

    public GameObject foodIcon;
    public bool hasFood;

    public GameObject foodIcon_chopped;
    public bool hasChoppedFood;

    public GameObject foodIcon_cooked;
    public bool hasCookedFood;

    public GameObject crosshair_normal;
    public GameObject crosshair_interact;
    public GameObject crosshair_illegal;
    public AudioClip sfx;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) { GAME.instance.TogglePause(); }

        // Interaction stops once playerT is deactivated, as happens when the player dies in the
        // ending.
        if (playerT.gameObject.activeSelf)
            _U_Interaction();
    }

    public void PickupFood()
    {
        // Each Pickup and Lose method does nothing if the flag already has the wanted value, so
        // repeated calls change nothing.
        if (hasFood) { return; }

        hasFood = true;
        // This break happens once: the flag set on day 3 is cleared right after the fridge breaks.
        if (breakFridgeUponFood) { fridge.instance.BreakFridge(); breakFridgeUponFood = false; }
        DAY_MANAGER.instance.CollectFirstFood();
        foodIcon.SetActive(true);
        GAME.instance.LegalizeFood(false);
    }

    public void LoseFood()
    {
        if (!hasFood) { return; }
        hasFood = false;
        foodIcon.SetActive(false);
    }

    public void PickupChoppedFood()
    {
        if (hasChoppedFood) { return; }

        hasChoppedFood = true;
        foodIcon_chopped.SetActive(true);
    }

    public void LoseChoppedFood()
    {
        if (!hasChoppedFood) { return; }

        hasChoppedFood = false;
        foodIcon_chopped.SetActive(false);
    }

    public void PickupCookedFood()
    {
        if (hasCookedFood) { return; }

        hasCookedFood = true;
        foodIcon_cooked.SetActive(true);
    }

    public void LoseCookedFood()
    {
        if (!hasCookedFood) { return; }

        hasCookedFood = false;
        foodIcon_cooked.SetActive(false);
    }

    /// <summary>
    /// Only the flags are cleared; the HUD icons are not hidden here.
    /// </summary>
    public void ResetInteractions()
    {
        hasFood = false;
        hasCookedFood = false;
        hasChoppedFood = false;
    }

    void _U_Interaction() //includes hud functionality
    {

        if (GAME.instance.paused) { return; }

        // The click sound plays on every Interact press, even when nothing is targeted.
        if (Input.GetButtonDown("Interact")) { SOUND.instance.SoundAtPoint(sfx, transform.position, 0.05f, 0); }

        bool hit = false; //is something where we look?
        bool legal = true;

        // Carrying any of the three foods makes interaction illegal.
        if (hasFood) { legal = false; }

        if (hasChoppedFood) { legal = false; }

        if (hasCookedFood) { legal = false; }


        crosshair_illegal.SetActive(false);
        RaycastHit hitObject;
        // The ray starts at the main camera and reaches 3.5 units; a hit on an object without an
        // Interactable counts as no hit.
        if (Physics.Raycast(new Ray(Camera.main.transform.position, Camera.main.transform.forward), out hitObject, 3.5f))
        {
            Interactable target = hitObject.transform.GetComponent<Interactable>();
            bool allowed = false;
            if (target != null)
            {
                allowed = target.allowed;
            }
            hit = target != null;


            if (hit && !allowed)
            {
                crosshair_illegal.SetActive(true);
            }

            // The single & evaluates both sides but gives the same result as && here.
            if (!legal & hit)
            { crosshair_illegal.SetActive(true); }


            // Interaction needs a target and empty hands. A target whose allowed is false still
            // gets Interact called, right after the illegal-action popup is shown.
            if (Input.GetButtonDown("Interact") && target != null & legal)
            {
                if (legal) { if (!allowed) { CANVAS_Player.instance.IllegalAction(); } }
                target.Interact();
            }
        }
        // The interact crosshair shows for any Interactable under the ray, whether it is allowed
        // or not.
        crosshair_interact.SetActive(hit);
    }
}
