/*
 * AllowOpening sets the allowed flag on the child Interactable, and Open plays a sound and
 * destroys the whole door object.
 */
using UnityEngine;

public class Door : MonoBehaviour {
    public AudioClip sfx;
    public void AllowOpening(bool state=true)
    {
        GetComponentInChildren<Interactable>().allowed = state;
    }

    public void Open()
    {
        SOUND.instance.SoundAtPoint(sfx, transform.position, 1, 1);
        Destroy(gameObject);
    }
}
