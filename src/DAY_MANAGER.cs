/*
 * Tracks progress through a fixed sequence of days, indexed by currentDay, in a loop of collecting
 * food, eating it, going to bed and advancing. Eating calls FoodEaten, which marks the day
 * finished and unlocks the bed. NextDay then clears the player's carry flags, the appliance food
 * flags and the interaction permissions, and applies day-specific changes on days 1, 3, 4, 5 and
 * 6. The Day array holds the per-day state, so it needs an entry for every index NextDay reaches.
 */
using UnityEngine;

public class DAY_MANAGER : MonoBehaviour
{
    public static DAY_MANAGER instance;

    public Day[] days;
    public int currentDay;
    public GameObject reverbZone_nonEnd;

    public Material material_noise;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (!Application.isEditor)
        {
            // In a built game the door starts locked; NextDay unlocks it on day 4.
            FindObjectOfType<Door>().AllowOpening(false);
        }
    }

    public void CollectFirstFood()
    {
        // Closing the fridge after the first pickup stops the player taking more food that day;
        // NextDay reopens it.
        days[currentDay].hasCollectedFood = true;
        fridge.instance.AllowInteraction(false);
    }

    public void NextDay()
    {
        // currentDay goes up before anything reads days[currentDay], so days[0] is the opening day
        // and days must have an entry for every day reached here.
        currentDay++;

        GAME.instance.LegalizeFood(true);

        FindObjectOfType<Computer>().DisableComputer();
        fridge.instance.AllowInteraction(true); //open fridge again

        PLAYER.instance.ResetInteractions();
        FindObjectOfType<Counter>().hasFood = false;
        FindObjectOfType<Stove>().hasFood = false;
        FindObjectOfType<Bed>().GetComponent<Interactable>().allowed = false;

        PlayerController.instance.FreezePlayer(false);

        if (currentDay == 1)
        {
            // The computer moves to its next site on days 1, 3 and 5.
            FindObjectOfType<Computer>().currentSite += 1;
        }

        if (currentDay == 3)
        {
            // From day 3 the next food pickup breaks the fridge, and PLAYER clears this flag once
            // it has done so.
            PLAYER.instance.breakFridgeUponFood = true;
            FindObjectOfType<Computer>().currentSite++;
            MUSIC.instance.SwitchMusic();
        }

        if (currentDay == 4)
        {
            FindObjectOfType<Door>().AllowOpening(true);
            reverbZone_nonEnd.SetActive(true);
        }

        if (currentDay == 5)
        {
            FindObjectOfType<Computer>().currentSite += 1;
        }

        if (currentDay == 6)
        {
            GAME.instance.triggerEnding_openFoodRetrieval = true;
            reverbZone_nonEnd.SetActive(false);
        }

        Invoke("SayToRepeat", 2);

        // For example, on day 2 every renderer in days[2].turnToStatic gets the noise material;
        // nothing here restores the old materials, so the changes build up across days.
        foreach (Renderer r in days[currentDay].turnToStatic)
        {
            r.material = material_noise;
        }

        if (days[currentDay].postitGroup != null)
            days[currentDay].postitGroup.SetActive(true);
    }

    void SayToRepeat()
    {
        CANVAS_Player.instance.MissionBrief("Do it again.");
    }

    public bool DayFinished()
    {
        return days[currentDay].dayFinished;
    }

    public void FoodEaten()
    {
        FinishDay();
    }

    void FinishDay()
    {
        days[currentDay].dayFinished = true;
        // The bed is only usable once the day is finished; NextDay locks it again.
        FindObjectOfType<Bed>().GetComponent<Interactable>().allowed = true;
        CANVAS_Player.instance.MissionBrief("Go to bed.");
    }
}

/// <summary>
/// Per-day data set up in the inspector; hasCollectedFood and dayFinished are set while the game
/// runs.
/// </summary>
[System.Serializable]
public class Day
{
    public bool hasCollectedFood;
    public bool dayFinished;
    public Renderer[] turnToStatic;
    public GameObject postitGroup;
}
