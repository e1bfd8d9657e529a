/*
 * When the player's transform leaves this trigger, it shows the breakfast mission brief and
 * destroys itself, so the brief appears only once.
 */
using UnityEngine;

public class Tutorial_MakeBreakfast : MonoBehaviour
{
    public GameObject recipient;
    public string function;
    private void OnTriggerExit(Collider col)
    {
        if(col.transform == PLAYER.instance.playerT)
        {
            CANVAS_Player.instance.MissionBrief("Make breakfast.");
            Destroy(gameObject);
        }
    }
}
