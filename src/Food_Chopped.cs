/*
 * Chopped food plays its sound once when it spawns, and when retrieved it sets the player's
 * chopped-food flag and removes itself.
 */
using UnityEngine;

public class Food_Chopped : MonoBehaviour
{
    public AudioClip sfx;

    void Start()
    {
        SOUND.instance.SoundAtPoint(sfx, transform.position, 1f, 1f);
    }

    public void Retrieve()
    {
        PLAYER.instance.PickupChoppedFood();
        Destroy(this.gameObject);
    }
}
