/*
 * Moves a full-screen Image's alpha toward 0 or 1 each frame; Fade only sets the target and the
 * rate, and Update does the moving.
 */
using UnityEngine;
using UnityEngine.UI;

public class FADE : MonoBehaviour
{

    public static FADE instance;
    float speed = 1f;
    Image img;
    float idealAlpha;
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        img = GetComponent<Image>();
    }

    public void Fade(bool fadeTo = true, float t = 1f) //default FADE.instance.Fade()
    {
        // t is the time for a full 0-to-1 change, so t = 5 gives a speed of 0.2 per second; t = 0
        // gives an infinite speed, which jumps straight to the target on the next frame.
        speed = 1f / t;
        float targ = 0;
        if (fadeTo) { targ = 1; }
        idealAlpha = targ;
    }

    void Update()
    {
        // The colour's RGB is pulled toward black as well.
        img.color = Vector4.MoveTowards(img.color, new Vector4(0, 0, 0, idealAlpha), speed * Time.deltaTime);
    }


}
