/*
 * A trigger volume that, when an object with a PlayerController enters it, drops any raw food the
 * player carries and then destroys itself, so it fires only once.
 */
using UnityEngine;

public class trigger_ending_loseFood : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.GetComponent<PlayerController>())
        {
            PLAYER.instance.LoseFood();
            Destroy(this.gameObject);
        }
    }

}
