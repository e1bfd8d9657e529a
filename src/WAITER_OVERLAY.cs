/*
 * Eases this object's RawImage alpha toward 1 or 0 each frame; other code calls Fade through the
 * static instance to set the target and duration.
 */
using UnityEngine;
using UnityEngine.UI;

public class WAITER_OVERLAY : MonoBehaviour
{
    public static WAITER_OVERLAY instance;
    private RawImage img;
    private float speed = 1;
    private float idealAlpha = 0;
    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        img = this.GetComponent<RawImage>();
    }

    public void Fade(bool fadeTo = true, float t = 1)
    {
        // A full 0-to-1 change takes t seconds, e.g. t = 0.5 gives 2 alpha per second.
        speed = 1f / t;

        if(fadeTo)
        {
            idealAlpha = 1;
        }

        else 
        {
            idealAlpha = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // This also pulls the colour's RGB toward white.
        img.color = Vector4.MoveTowards(img.color, new Vector4(1,1,1,idealAlpha), speed * Time.deltaTime);
    }
}
