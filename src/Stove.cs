/*
 * Cooks chopped food. When the player holds chopped food and looks at lookCol from within 3.5
 * units, the stove takes it once and spawns the cooking prefab. Each frame then raises the _cooked
 * shader value on that prefab's first child. After cookTime seconds, an Invoke plays a ding,
 * spawns the cooked food and destroys the cooking prefab.
 */
using UnityEngine;

public class Stove : MonoBehaviour
{
    public GameObject lookCol;
    public GameObject pref_food_onStove;
    public Transform foodSpawn;
    public bool hasFood = false;
    GameObject foodOnStove;
    float cookTime = 15;
    bool cooking = false;
    float cookedValue;
    public GameObject food_cooked;
    public ParticleSystem smokeSystem;
    public AudioClip sfx_timerDing;
    private void FixedUpdate()
    {
        _FU_PlacementDetection();
    }
    private void Update()
    {
        _U_Cooking();
    }

    void _FU_PlacementDetection()
    {
        if (!PLAYER.instance.hasChoppedFood)
        {
            return;
        }
        RaycastHit hit;
        Ray r = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
        if (Physics.Raycast(r, out hit, 3.5f))
        {
            if (hit.transform == lookCol.transform)
            {
                PlaceFood();
            }
        }
    }
    void PlaceFood()
    {
        if (hasFood)
        {
            return;
        }
        hasFood = true;
        PLAYER.instance.LoseChoppedFood();
        foodOnStove = Instantiate(pref_food_onStove, foodSpawn.position, foodSpawn.rotation);
        StartCooking();
    }
    void _U_Cooking()
    {
        if (!cooking)
        {
            return;
        }
        // With cookTime at 15, each frame adds deltaTime/15, so the value reaches about 1 after 15
        // seconds, just as FinishCooking runs.
        cookedValue += Time.deltaTime / cookTime;
        foodOnStove.transform.GetChild(0).GetComponent<Renderer>().material.SetFloat("_cooked", cookedValue);
    }
    void StartCooking()
    {
        cooking = true;
        
        if(GAME.instance.test_fastMode && Application.isEditor)
        {
            // cookTime stays at 1 for every later cook on this stove.
            cookTime = 1f;
        }
        smokeSystem.Play();
        cookedValue = 0;
        foodOnStove.transform.GetChild(0).GetComponent<Renderer>().material.SetFloat("_cooked", 0);
        Invoke("FinishCooking", cookTime);
    }

    void FinishCooking()
    {
        SOUND.instance.SoundAtPoint(sfx_timerDing, transform.position, 0.73f, 1);
        Instantiate(food_cooked, foodSpawn.position, foodSpawn.rotation);
        Destroy(foodOnStove);
        // hasFood is left set here, so further placements are refused until something else clears
        // it.
        cooking = false;
    }
}
