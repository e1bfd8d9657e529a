/*
 * Handles the main-menu buttons. One inputAllowed flag blocks every button except closing the
 * options, so no further clicks get through during a fade or while the options panel is open.
 * Start either fades out and begins the game or, when the game is paused, resumes it; Exit fades
 * out and then quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MENU : MonoBehaviour
{
    public static MENU instance;

    /// <summary>
    /// While false, every button except Close in the options panel does nothing.
    /// </summary>
    bool inputAllowed = true;
    public GameObject optionsMenu;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// GAME.EnterMainMenu calls this each time the menu appears, so the buttons work again after a
    /// start or resume turned them off.
    /// </summary>
    public void EnableMenuInput(bool state = true)
    {
        inputAllowed = state;
    }

    void EnableOptions(bool state = true)
    {
        optionsMenu.SetActive(state);
        // Opening the options turns the other buttons off, and closing the options turns them back
        // on.
        EnableMenuInput(!state);
    }

    // Buttons

    public void Button_Start()
    {
        if (!inputAllowed) { return; }
        // Input stays off after this until GAME shows the menu again.
        EnableMenuInput(false);
        if (!GAME.instance.paused)
        {
            // The coroutine is started by name, so the string must match the method's name.
            StartCoroutine("BeginGame");
        }
        else
        {
            GAME.instance.Pause(false);
        }
    }

    IEnumerator BeginGame()
    {
        FADE.instance.Fade(true);
        // The one-second wait matches the default one-second fade, so the screen is black before
        // the menu is swapped out.
        yield return new WaitForSeconds(1);
        GAME.instance.ExitMainMenu();
    }

    public void Button_MeetMe()
    {
        if (!inputAllowed) { return; }
        Application.OpenURL("https://developer.example");
    }

    public void Button_Exit()
    {
        if (!inputAllowed) { return; }
        EnableMenuInput(false);
        StartCoroutine("ExitGame");
    }

    IEnumerator ExitGame()
    {
        // The fade gets one second to reach black before the application quits.
        FADE.instance.Fade(true);
        yield return new WaitForSeconds(1);
        Application.Quit();
    }

    public void Button_Options()
    {
        if (!inputAllowed) { return; }
        EnableOptions();
    }

    public void Button_CloseOptions()
    {
        EnableOptions(false);
    }
}
