/*
 * Runs the ending as a chain of calls and timed Invokes. Sitting removes the footsteps, allows the
 * gun to be picked up and clamps the look. Picking up the gun adds noise, blocks pausing and
 * enables the shot after 5 seconds. Shooting kills the player by moving the camera onto a thrown
 * severed-head rigidbody and fading to black over 20 seconds, then the credits play and MANAGER
 * restarts the game.
 */
using UnityEngine;

public class end_actor : MonoBehaviour
{
    public static end_actor instance;
    public GameObject sitArea_waiter;
    public GameObject gun_onTable;
    public GameObject gun_inHand;
    public AudioClip sfx_gunCock;
    public GameObject noise_brown;
    public GameObject trigger_shootMan;
    public GameObject text_takeTheShot;
    public GameObject noise_overlay;
    public GameObject shot_flash;
    public GameObject player_severedHead;
    public AudioClip sfx_shot;
    public GameObject credits_cam;
    public GameObject credits;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        Destroy(sitArea_waiter);
    }

    public void PickUpGun()
    {
        noise_brown.SetActive(true);
        SOUND.instance.SoundAtPoint(sfx_gunCock, transform.position, .15f, 0f);
        // Pausing stays blocked for the rest of the ending.
        GAME.instance.pause_allowed = false;
        Destroy(gun_onTable);
        gun_inHand.SetActive(true);
        noise_overlay.SetActive(true);
        Invoke("AllowShooting", 5);
    }
    public void SitDuringEnding()
    {
        // Destroying the footsteps object stops step sounds while the player is seated.
        Destroy(FindObjectOfType<Footsteps>().gameObject);
        gun_onTable.GetComponent<Interactable>().allowed = true;
        PlayerController.instance.Ending_ClampLook();
    }
    void AllowShooting()
    {
        trigger_shootMan.SetActive(true);
        text_takeTheShot.SetActive(true);
    }

    public void ShootMan()
    {
        // PlayerDie runs before the shot trigger and the prompt are hidden.
        PlayerDie();
        trigger_shootMan.SetActive(false);
        text_takeTheShot.SetActive(false);
    }

    void PlayerDie()
    {
        Destroy(PLAYER.instance.crosshair_interact);
        Destroy(PLAYER.instance.crosshair_normal);
        SOUND.instance.SoundAtPoint(sfx_shot, Vector3.zero, 0.3f, 0f);
        shot_flash.SetActive(true);
        gun_inHand.SetActive(false);
        PlayerController.instance.isDead = true;
        player_severedHead.transform.position = Camera.main.transform.position;
        player_severedHead.transform.rotation = Camera.main.transform.rotation;
        player_severedHead.SetActive(true);
        // The main camera is parented to the head before the player object is turned off, so the
        // view keeps following the tumbling head.
        Camera.main.transform.SetParent(player_severedHead.transform);
        PLAYER.instance.playerT.gameObject.SetActive(false);
        // The world-space force (500, 0, -100) throws the head to the right and backward, and the
        // torque of -60 about x spins it.
        Vector3 hurlDir = new Vector3();
        hurlDir += Vector3.right * 500;
        hurlDir -= Vector3.forward * 100;
        player_severedHead.GetComponent<Rigidbody>().AddForce(hurlDir);
        player_severedHead.GetComponent<Rigidbody>().AddTorque(Vector3.right * -60);

        FADE.instance.Fade(true, 20);
        // The credits start when the 20-second fade to black ends.
        Invoke("PlayCredits", 20);


    }

    void PlayCredits()
    {
        Destroy(noise_overlay);
        instance.gameObject.SetActive(false);
        PLAYER.instance.playerT.gameObject.SetActive(false);
        credits_cam.SetActive(true);
        FindObjectOfType<Computer>().DisableComputer();
        // Duration 0 clears the black screen at once to show the credits camera.
        FADE.instance.Fade(false, 0);
        Invoke("EnableCredits", 5);
        // Measured from PlayCredits: the credits appear at 5 s, the fade to black starts at 30 s
        // and lasts 5 s, and the restart happens at 37 s.
        Invoke("FadeOut", 30);
        Invoke("ReloadGame", 37);
    }

    void EnableCredits()
    {
        credits.SetActive(true);
    }

    void FadeOut()
    {
        FADE.instance.Fade(true, 5);
    }

    void ReloadGame()
    {
        MANAGER.instance.RestartGame();
    }
}
