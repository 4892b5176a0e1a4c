/*
 * Extra-life pickup that, on Player contact, plays sound 4, adds one life and destroys itself.
 */
using UnityEngine;

public class Vida : MonoBehaviour
{
    public void Start()
    {
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            ControladorDeAudio.instance.EjecutarSfx(4);
            Controlador.instance.vidas += 1;
            Destroy(this.gameObject);
        }
    }
}
