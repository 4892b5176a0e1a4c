/*
 * Collectible that, on Player contact, plays sound 0, adds one point and removes itself.
 */
using UnityEngine;

public class Coleccionable : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            ControladorDeAudio.instance.EjecutarSfx(0);
            Controlador.instance.puntaje += 1;
            Destroy(this.gameObject);
        }
    }
}
