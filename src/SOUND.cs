/*
 * Plays one-shot sounds. Each call creates a child object with its own AudioSource, places and
 * plays it, and destroys the object after the clip's length. spatial is the spatial blend, where 0
 * plays as 2D and 1 as fully positional 3D.
 */
using UnityEngine;

public class SOUND : MonoBehaviour
{
    public static SOUND instance;

    void Awake()
    {
        instance = this;
    }

    public void SoundAtPoint(AudioClip clip, Vector3 position, float vol, float spatial)
    {
        GameObject g = new GameObject();
        g.transform.SetParent(this.transform);
        AudioSource a = g.AddComponent<AudioSource>();
        g.transform.position = position;
        a.volume = vol;
        a.spatialBlend = spatial;
        a.clip = clip;
        a.Play();
        Destroy(g, clip.length);
    }
}
