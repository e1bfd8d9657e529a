/*
 * Applies the options controls. Each Change method is triggered from its UI control, copies the
 * control's value into a field, and passes it on to the player camera, the PlayerController or the
 * global audio listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class SETTINGS : MonoBehaviour
{
    public static SETTINGS instance;
    public float fov = 75;
    public float sensitivity = 1;
    public bool invertY;
    public Slider s_fov;
    public Slider s_sens;
    public Toggle t_invertY;
    public Slider s_vol;
    public float volume = 1f;

    void Awake()
    {
        instance = this;
    }

    public void ChangeFov()
    {
        fov = s_fov.value;
        PLAYER.instance.playerCam.fieldOfView = fov;
    }

    public void ChangeSensitivity()
    {
        sensitivity = s_sens.value;
        // Y keeps the negative sign that invert Y gives it.
        PlayerController.instance.lookSensitivityX = sensitivity;
        PlayerController.instance.lookSensitivityY = invertY ? -sensitivity : sensitivity;
    }

    public void ChangeInvertY()
    {
        invertY = t_invertY.isOn;
        // Only the sign changes: a sensitivity of 1.5 becomes -1.5 when inverted and 1.5 again
        // when not, so the value set by the sensitivity slider is kept.
        float s = PlayerController.instance.lookSensitivityY;

        if (invertY) { PlayerController.instance.lookSensitivityY = Mathf.Abs(s) * -1; }
        else { PlayerController.instance.lookSensitivityY = Mathf.Abs(s); }
    }

    public void ChangeVolume()
    {
        volume = s_vol.value;
        // AudioListener.volume scales all game audio at once.
        AudioListener.volume = volume;
    }
}
