/*
 * Plays a random clip from sounds at this object's position, then schedules itself again after the
 * clip's length plus repeatTime plus a random offset within errorMargin either way.
 */
using UnityEngine;

public class RandomSoundRepition : MonoBehaviour
{
    public float repeatTime = 5f;
    public AudioClip[] sounds;
    public float pitch = 1f;
    public float spatial = 1f;
    public float errorMargin = 1f;
    public float volume = 1f;

    void Start()
    {
        Sound();
    }

    void Sound()
    {
        int s = Random.Range(0, sounds.Length);
        SOUND.instance.SoundAtPoint(sounds[s], transform.position, volume, spatial);
        // For example, a 3 s clip with repeatTime 5 and errorMargin 1 plays again 7 to 9 seconds
        // later.
        Invoke("Sound", repeatTime + sounds[s].length + Random.Range(-errorMargin, errorMargin));
    }
}
