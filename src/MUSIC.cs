/*
 * Swaps the background music once by turning off the first music object and turning on the second;
 * DAY_MANAGER calls this on day 3.
 */
using UnityEngine;

public class MUSIC : MonoBehaviour
{
    public static MUSIC instance;
    public GameObject music_day0;
    public GameObject music_day1;
    void Awake()
    {
        instance = this;
    }

    public void SwitchMusic()
    {
        music_day0.SetActive(false);
        music_day1.SetActive(true);
    }
}
