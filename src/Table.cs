/*
 * On each physics step, if the player holds cooked food and looks at lookCol from within 3.5
 * units, the table takes the food and spawns an edible version at foodSpawn.
 */
using UnityEngine;

public class Table : MonoBehaviour
{
    public GameObject lookCol;
    public Transform foodSpawn;
    public GameObject food_edible;
    private void FixedUpdate()
    {
        _FU_PlacementDetection();
    }

    void _FU_PlacementDetection()
    {
        RaycastHit hit;
        Ray r = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
        if (!PLAYER.instance.hasCookedFood)
        {
            return;
        }
        if (Physics.Raycast(r, out hit, 3.5f))
        {
            if (hit.transform == lookCol.transform)
            {
                PlaceFood();
            }
        }
    }
    /// <summary>
    /// Unlike Counter and Stove, there is no occupied flag here, so each placement spawns another
    /// item.
    /// </summary>
    void PlaceFood()
    {
        PLAYER.instance.LoseCookedFood();
        Instantiate(food_edible, foodSpawn.position, foodSpawn.rotation);
    }
}
