/*
 * Zeroes the controller's lives when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class Caida : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Controlador.instance.vidas = 0;
        }
    }
}
