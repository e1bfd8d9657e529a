/*
 * Toggles a screen between an on material, taken from websites at currentSite, and the off
 * material, and plays a sound on every toggle.
 */
using UnityEngine;

public class Computer : MonoBehaviour
{
    public Material mat_on;
    public Material mat_off;
    public Renderer screenRenderer;

    public Material[] websites;
    public int currentSite;

    bool isOn = false;
    public AudioClip sfx;
    public void DisableComputer()
    {
        if (isOn)
        {
            Toggle();
        }
    }
    public void Toggle()
    {
        isOn = !isOn;
        SOUND.instance.SoundAtPoint(sfx, transform.position, 1,1);
        // mat_on is reassigned from websites on every toggle, including when switching off, so
        // currentSite must always be a valid index.
        mat_on = websites[currentSite];
        if (isOn )
        {
            screenRenderer.material = mat_on;
        }
        else
        {
            screenRenderer.material = mat_off;
        }
    }
}
