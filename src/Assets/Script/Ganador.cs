/*
 * Switching the state to win on Player contact fires the controller's state-change event.
 */
using UnityEngine;

public class Ganador : MonoBehaviour
{
    

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Controlador.instance.estado_actual = Controlador.estados.win;
        }
        
        // Runs for any entering collider.
        ControladorDeAudio.instance.EjecutarSfx(3); //sonido win

    }
}
