/*
 * Spawns short-lived HUD elements under the one canvas instance: a warning popup that is removed
 * after 2 seconds, and a text brief whose Text component gets the message and is removed after 7
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class CANVAS_Player : MonoBehaviour
{

    public static CANVAS_Player instance;
    public GameObject pref_illegal;
    public GameObject pref_missionBrief;

    private void Awake()
    {
        instance = this;
    }

    public void IllegalAction()
    {
        GameObject go = Instantiate(pref_illegal, instance.transform);
        Destroy(go, 2);
    }

    public void MissionBrief(string txt)
    {
        GameObject go = Instantiate(pref_missionBrief, instance.transform);
        go.GetComponent<Text>().text = txt;
        Destroy(go, 7);
    }

}
