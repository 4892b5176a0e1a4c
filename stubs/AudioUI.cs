// Sustituto de Unity (no es una tarjeta de sonido ni un dibujante): sonido, animacion y grupos de la interfaz
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class AudioClip : Object { }           // Sin sonido: solo un nombre

public class AudioSource : Behaviour          // El parlante escribe una linea por cada llamada
{
    public bool loop;
    public AudioClip clip;
    public void Play() { Console.WriteLine("sonido: Play " + clip?.name + (loop ? " en bucle" : "")); }
    public void Stop() { Console.WriteLine("sonido: Stop " + clip?.name); }
    public void PlayOneShot(AudioClip clip) { Console.WriteLine("sonido: PlayOneShot " + clip?.name); }
}

public class Animator : Behaviour
{
    /// <summary>
    /// Stored only, and no animation plays, unlike Unity.
    /// </summary>
    readonly Dictionary<string, object> parametros = new Dictionary<string, object>();
    public void SetFloat(string name, float value) { parametros[name] = value; }
    public void SetBool(string name, bool value) { parametros[name] = value; }
}

public class CanvasGroup : Behaviour
{
    public float alpha = 1;
}
