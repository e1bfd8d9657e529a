/*
 * Seats the player by disabling the CharacterController and moving the player one unit below this
 * object. Pressing Space puts the player back at the first child's position. GAME's LegalizeChairs
 * is turned off while the player is seated and on again afterwards. During the ending, sitting
 * notifies end_actor, the stand-up prompt is not shown and Space is ignored.
 */
using UnityEngine;

public class SitArea : MonoBehaviour
{
    bool sitting = false;
    public GameObject text_standUp;
    private void Update()
    {
        if (sitting && Input.GetKeyDown(KeyCode.Space)) //do not escape during ending
        {
            if (!GAME.instance.inEnding)
            {
                StandUp();
            }
        }
    }
    public void SitDown()
    {
        sitting = true;
        CharacterController cController = PLAYER.instance.playerT.GetComponent<CharacterController>();
        // The controller must be disabled before the move, because an enabled CharacterController
        // can override a direct change to its transform.
        cController.enabled = false;
        cController.transform.position = transform.position - Vector3.up * 1;
        GetComponent<BoxCollider>().enabled = false;
        if (GAME.instance.inEnding)
        {
            end_actor.instance.SitDuringEnding();
        }
        if (!GAME.instance.inEnding)
        {
            text_standUp.SetActive(true);
        }
        GAME.instance.LegalizeChairs(false);
    }

    public void StandUp()
    {
        sitting = false;
        Transform sitPoint = transform.GetChild(0);
        CharacterController cController = PLAYER.instance.playerT.GetComponent<CharacterController>();

        cController.transform.position = sitPoint.position;
        cController.enabled = true;
        GetComponent<BoxCollider>().enabled = true;
        text_standUp.SetActive(false);
        GAME.instance.LegalizeChairs(true);
    }
}
