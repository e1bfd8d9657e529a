/*
 * Forwards an interaction by sending the method name held in message to recipient, but only while
 * allowed is true.
 */
using UnityEngine;

public class Interactable : MonoBehaviour
{
    public bool allowed = true;
    public GameObject recipient;
    public string message;

    public void Interact()
    {
        if (allowed)
        {
            recipient.SendMessage(message);
        }
    }
}
