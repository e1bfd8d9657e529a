/*
 * Cooked food, when retrieved, sets the player's cooked-food flag and destroys itself.
 */
using UnityEngine;

public class Food_Cooked : MonoBehaviour
{
    public void Retrieve()
    {
        PLAYER.instance.PickupCookedFood();
        Destroy(this.gameObject);
    }
}
