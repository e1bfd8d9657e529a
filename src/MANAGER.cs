/*
 * Keeps the main scene loaded additively next to this object's scene. It restarts the game by
 * unloading that scene, reloading it a second later, and making it the active scene one second
 * after that.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MANAGER : MonoBehaviour
{
    public static MANAGER instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Scene s = SceneManager.GetSceneByName("SampleScene");
        // The isLoaded check stops a second copy from being added when the scene is already open.
        if (!s.isLoaded) { ReloadScene(); }
    }

    public void RestartGame()
    {
        SceneManager.UnloadSceneAsync("SampleScene");
        Invoke("ReloadScene", 1);
    }

    void ReloadScene()
    {
        SceneManager.LoadScene("SampleScene", LoadSceneMode.Additive);
        Invoke("MakeActive", 1);
    }

    void MakeActive()
    {
        SceneManager.SetActiveScene(SceneManager.GetSceneByName("SampleScene"));
    }
}
