/*
 * After animation each frame, aims the head bone two units above the player, then turns it -90
 * degrees about its local z axis.
 */
using UnityEngine;

public class Waiter : MonoBehaviour
{
    public Transform headBone;

    void LateUpdate()
    {
        headBone.LookAt(PLAYER.instance.playerT.position + Vector3.up * 2);
        headBone.Rotate(0, 0, -90);
    }
}
