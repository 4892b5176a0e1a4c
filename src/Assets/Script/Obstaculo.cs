/*
 * On Player contact, takes one life through the controller and plays the damage sound.
 */
using UnityEngine;

public class Obstaculo : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)           // Metodo de colision
    {
        if (col.tag == "Player")
        {
            Controlador.instance.ReducirVida();
            ControladorDeAudio.instance.EjecutarSfx(1);

        }
    }
}
