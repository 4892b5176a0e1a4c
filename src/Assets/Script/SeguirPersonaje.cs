/*
 * Tracks the character every frame: its x plus separacion, its y, and this object's own z.
 */
using UnityEngine;

public class SeguirPersonaje : MonoBehaviour
{
    public Transform personaje;
    public float separacion = 6;
   
    
    void Update()
    {
        this.transform.position = new Vector3(personaje.position.x + this.separacion, personaje.position.y, this.transform.position.z);
    }
}
