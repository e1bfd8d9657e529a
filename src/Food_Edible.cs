/*
 * Eat plays a non-spatial eating sound, reports the meal to DAY_MANAGER, which finishes the day,
 * and then destroys the food.
 */
using UnityEngine;

public class Food_Edible : MonoBehaviour
{
    public AudioClip sfx_eat;

    void Eat() //animation event
    {
        SOUND.instance.SoundAtPoint(sfx_eat, Vector3.zero, 0.25f, 0f);
        DAY_MANAGER.instance.FoodEaten();
        Destroy(this.gameObject);
    }
}
