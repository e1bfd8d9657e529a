/*
 * Spawns a plane prefab after 5 seconds and then at a fixed interval drawn once, between 20 and 80
 * seconds. Each plane moves along negative x at 7 units per second and is destroyed after 20
 * seconds.
 */
using UnityEngine;

public class plane : MonoBehaviour
{
    private void Start()
    {
        Destroy(gameObject, 20);
    }
    void FixedUpdate()
    {
        transform.position += -Vector3.right * Time.deltaTime * 7;
    }

}
public class planeSystem : MonoBehaviour
{
    public GameObject pref_plane;
    void Start()
    {
        InvokeRepeating("SpawnPlane", 5, Random.Range(20f, 80f));
    }

    void SpawnPlane()
    {
        Instantiate(pref_plane);
    }
}
