/*
 * The counter takes food from the player when the player carries food and looks at lookCol from
 * within 3.5 units. This is checked on each physics step, and the counter then spawns the
 * counter-food prefab at foodSpawn. SpawnChoppedFood spawns chopped food at the same point and
 * tilts the knife.
 */
using UnityEngine;

public class Counter : MonoBehaviour
{
    bool knifeRaised = false;
    public Transform knifeTransform;
    public GameObject lookCol;
    public GameObject pref_food_onCounter;
    public Transform foodSpawn;
    public bool hasFood = false;
    public GameObject pref_food_chopped;
    private void FixedUpdate()
    {
        _FU_PlacementDetection();
    }

    void DisplaceKnife()
    {
        knifeRaised = !knifeRaised;
        // Rotating by +10 then -10 returns the knife to its starting angle every two chops.
        float raiseK = -10;
        if (knifeRaised)
        {
            raiseK = 10;
        }
        knifeTransform.Rotate(0, 0, raiseK);
    }

    void _FU_PlacementDetection()
    {
        if (!PLAYER.instance.hasFood)
        {
            return;
        }
        RaycastHit hit;
        Ray r = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
        if (Physics.Raycast(r, out hit, 3.5f))
        {
            if(hit.transform == lookCol.transform)
            {
                PlaceFood();
            }
        }
    }

    void PlaceFood()
    {
        // hasFood is not cleared in this class, so once it is set, every later placement is
        // ignored.
        if (hasFood)
        {
            return;
        }
        hasFood = true;
        PLAYER.instance.LoseFood();
        Instantiate(pref_food_onCounter, foodSpawn.position, foodSpawn.rotation);
    }

    public void SpawnChoppedFood()
    {
        Instantiate(pref_food_chopped, foodSpawn.position, foodSpawn.rotation);
        DisplaceKnife();
    }
}
