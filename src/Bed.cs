/*
 * Puts the player to sleep, but only once the day is finished. It blocks pausing, freezes the
 * player and disables the bed's Interactable, then fades out. After a delay, WakeUp advances the
 * day, fades back in and allows pausing again.
 */
using UnityEngine;

public class Bed : MonoBehaviour
{
    public AudioClip sfx;
    public void TrySleep()
    {    
        if (!DAY_MANAGER.instance.DayFinished())
        {
            // not the end of day, cannot sleep
            return;
        }
        GAME.instance.pause_allowed = false;
        PlayerController.instance.FreezePlayer(true);

        GetComponent<Interactable>().allowed = false;

        // Fast mode takes effect only in the editor, where it cuts the fade to 1 second and the
        // wake-up delay to 2 seconds.
        bool fastMode = GAME.instance.test_fastMode && Application.isEditor;
        float sleepFading = 6f;
        if (fastMode)
        {
            sleepFading = 1f;
        }
        float wakeUpTime = 10f;
        if (fastMode)
        {
            wakeUpTime = 2f;
        }
        SOUND.instance.SoundAtPoint(sfx, transform.position, 0.5f, 1);
        FADE.instance.Fade(true, sleepFading);
        Invoke("WakeUp", wakeUpTime);
    }

    void WakeUp()
    {
        DAY_MANAGER.instance.NextDay();

        FADE.instance.Fade(false, 3f);
        GAME.instance.pause_allowed = true;
    }
}
