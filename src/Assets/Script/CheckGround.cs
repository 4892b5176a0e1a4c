/*
 * Keeps the parent PlayerController's grounded flag true while this collider touches any collider,
 * and false after exit.
 */
using UnityEngine;

public class CheckGround : MonoBehaviour
{
    private PlayerController player;
    void Start()
    {
        player = GetComponentInParent<PlayerController>();
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        player.grounded = true;
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        player.grounded = false;
    }
}
