/*
 * Holds the central game state. It switches between menu and gameplay by toggling two sets of
 * camera objects and the cursor lock, runs the timed intro, controls when pausing is allowed, and
 * holds the flags used by the ending. Pausing reuses the main menu, so pausing and resuming go
 * through the same path as entering and leaving the menu. Food and chair interactables are turned
 * on or off together by scanning the scene. Update also logs elapsed time on T and toggles a
 * triple time scale on Y.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GAME : MonoBehaviour
{
    public static GAME instance;
    public bool skipIntro = true;
    public bool startInMenu = true;
    public bool test_fastMode = true;

    public bool paused;
    public bool pause_allowed = true;
    public GameObject[] cameraStuffs_game;
    public GameObject[] cameraStuffs_menu;
    bool hasLeftMainMenu;

    bool inMenu = true;
    public Text startbuttonText;

    float t;

    bool useFastTime;

    public GameObject waiter_sitting;
    public bool triggerEnding_openFoodRetrieval;

    [HideInInspector] public bool inEnding;
    public GameObject overlay_title;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (startInMenu) { EnterMainMenu(); }
        if (!startInMenu) { LockCursor(true); }

        // Start plays the intro only when it is not skipped, the game runs in the editor and it
        // does not start in the menu; otherwise ExitMainMenu starts it the first time the menu is
        // left.
        if (skipIntro) { return; }
        if (!Application.isEditor) { return; }
        if (startInMenu) { return; }

        StartCoroutine(PlayIntro());
    }

    public void LegalizeFood(bool state)
    {
        // Every Food needs an Interactable, because the GetComponent result is used without a null
        // check.
        Food[] f = FindObjectsOfType<Food>();
        for (int i = 0; i < f.Length; i++)
        {
            f[i].GetComponent<Interactable>().allowed = state;
        }
    }

    public void LegalizeChairs(bool state)
    {
        SitArea[] sa = FindObjectsOfType<SitArea>();
        for (int i = 0; i < sa.Length; i++)
        {
            sa[i].GetComponent<Interactable>().allowed = state;
        }
    }

    public void Pause(bool state = true)
    {
        // Pausing is ignored until ExitMainMenu first clears inMenu; nothing here sets it back to
        // true.
        if (inMenu) { return; }
        // While pausing is not allowed, as during the intro, only unpausing goes through.
        if (!pause_allowed) { if (state) { return; } }

        paused = state;
        if (state)
        {
            EnterMainMenu();
        }
        else
        {
            ExitMainMenu();
        }
    }

    public void TogglePause()
    {
        Pause(!paused);
    }

    public void EnterMainMenu()
    {
        MENU.instance.EnableMenuInput();

        for (int i = 0; i < cameraStuffs_game.Length; i++)
        {
            cameraStuffs_game[i].SetActive(false);
        }

        for (int i = 0; i < cameraStuffs_menu.Length; i++)
        {
            cameraStuffs_menu[i].SetActive(true);
        }

        LockCursor(false);
    }

    public void ExitMainMenu()
    {
        for (int i = 0; i < cameraStuffs_game.Length; i++)
        {
            cameraStuffs_game[i].SetActive(true);
        }

        for (int i = 0; i < cameraStuffs_menu.Length; i++)
        {
            cameraStuffs_menu[i].SetActive(false);
        }

        LockCursor(true);
        // The intro runs only on the first exit from the menu, so resuming from pause does not
        // replay it.
        if (!skipIntro) { if (!hasLeftMainMenu) { StartCoroutine(PlayIntro()); } }
        // With the intro skipped, the black screen from starting the game is cleared at once
        // (duration 0).
        if (skipIntro) { FADE.instance.Fade(false, 0); }

        inMenu = false;
        startbuttonText.text = "Resume";
        if (!hasLeftMainMenu) { hasLeftMainMenu = true; }
    }

    public void LockCursor(bool state)
    {
        // true locks and hides the cursor; false frees it and shows it.
        Cursor.lockState = CursorLockMode.Locked;
        if (!state) { Cursor.lockState = CursorLockMode.None; }
        Cursor.visible = !state;
    }

    void Update()
    {
        // t adds up scaled time since Start, so it runs three times as fast while the Y speed-up
        // is on.
        t += Time.deltaTime;

        if (Input.GetKeyDown(KeyCode.T))
        {
            Debug.Log(t);
        }

        if (Input.GetKeyDown(KeyCode.Y))
        {
            useFastTime = !useFastTime;

            float val = 1f;
            if (useFastTime)
                val = 3f;

            // The time scale also speeds up every WaitForSeconds and Invoke delay, including the
            // intro and the ending.
            Time.timeScale = val;
        }
    }

    public void TriggerEnding()
    {
        inEnding = true;
        // Clearing the flag means the next food pickup does not start the ending again.
        instance.triggerEnding_openFoodRetrieval = false;
        waiter_sitting.SetActive(true);
    }



    /// <summary>
    /// From the moment it starts: the screen goes black at once; at 3 s the waiter overlay starts
    /// fading in; at 9 s both fade out; the title shows from 10.5 s to 15.5 s, and then the player
    /// can move. Pausing is blocked for the whole intro.
    /// </summary>
    IEnumerator PlayIntro()
    {
        pause_allowed = false;
        FADE.instance.Fade(true, 0);
        PlayerController.instance.FreezePlayer(true);

        yield return new WaitForSeconds(3f);

        WAITER_OVERLAY.instance.Fade(true, 15);

        yield return new WaitForSeconds(6f);

        WAITER_OVERLAY.instance.Fade(false, 10);
        FADE.instance.Fade(false, 5);

        yield return new WaitForSeconds(1.5f);
        overlay_title.SetActive(true);
        yield return new WaitForSeconds(5f);
        overlay_title.SetActive(false);
        PlayerController.instance.FreezePlayer(false);
        CANVAS_Player.instance.MissionBrief("Use W,A,S,D to walk.");
        pause_allowed = true;
    }


}
