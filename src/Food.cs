/*
 * Handles raw food: retrieving it passes it to the player unless the counter already holds food,
 * and chopping replaces it with chopped food at the counter.
 */
using UnityEngine;

public class Food : MonoBehaviour
{
    public void Retrieve()
    {
        if (FindObjectOfType<Counter>().hasFood) { return; }
        // Once day 6 has set this flag, taking food starts the ending before the normal pickup
        // runs.
        if (GAME.instance.triggerEnding_openFoodRetrieval) { GAME.instance.TriggerEnding(); }
        PLAYER.instance.PickupFood();
        Destroy(this.gameObject);
    }

    public void Chop()
    {
        FindObjectOfType<Counter>().SpawnChoppedFood();
        Destroy(this.gameObject);
    }
}
