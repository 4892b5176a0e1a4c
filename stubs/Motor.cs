// Sustituto de Unity (no es el motor): el bucle de cuadros, las escenas, el teclado, el tiempo y PlayerPrefs
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Motor
{
    internal static List<GameObject> objetos = new List<GameObject>();     // Objetos de la escena cargada
    internal static List<Object> porDestruir = new List<Object>();
    internal static bool recargar;
    static Action escena0;                    // Construye la escena 0, como la guarda Unity
    public static bool terminado;             // Application.Quit fue llamado
    public static int cuadros;

    public static void Iniciar(Action escena) // Comienza el juego desde cero con la escena 0
    {
        escena0 = escena;
        terminado = false;
        cuadros = 0;
        Input.actuales.Clear();
        PlayerPrefs.valores = null;           // Se vuelven a leer del archivo al primer uso
        Cargar();
    }

    static void Cargar()
    {
        foreach (var o in objetos.ToList()) { Destruir(o); }
        objetos.Clear();
        porDestruir.Clear();
        escena0();
        Enviar(objetos, "Awake");
        Enviar(objetos, "Start");
    }

    public static void Cuadro(IEnumerable<KeyCode> teclas)   // Un cuadro con esas teclas apretadas
    {
        Input.anteriores = Input.actuales;
        Input.actuales = new HashSet<KeyCode>(teclas);
        // One FixedUpdate and one physics step per frame. Unity may run several or none.
        Enviar(objetos, "FixedUpdate");
        Fisica.Paso();
        Enviar(objetos, "Update");
        foreach (var o in porDestruir.ToList()) { Destruir(o); }
        porDestruir.Clear();
        objetos.RemoveAll(g => g.destruido);
        if (recargar) { recargar = false; Cargar(); }
        cuadros++;
    }

    static void Destruir(Object o)            // Un GameObject se lleva sus componentes y sus hijos
    {
        if (o is GameObject g)
        {
            foreach (var h in objetos.Where(h => ReferenceEquals(h.transform.parent, g.transform)).ToList()) { Destruir(h); }
            g.componentes.ForEach(c => c.destruido = true);
        }
        o.destruido = true;
    }

    // Llama al mensaje en cada MonoBehaviour de esos objetos que lo declare, publico o privado
    internal static void Enviar(IEnumerable<GameObject> gs, string mensaje, params object[] args)
    {
        foreach (var c in gs.SelectMany(g => g.componentes).OfType<MonoBehaviour>().ToList())
        {
            var m = c.GetType().GetMethod(mensaje, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // Also runs for disabled components. Unity skips Update and FixedUpdate there.
            if (!c.destruido && m != null) { m.Invoke(c, args); }
        }
    }
}

public static class Application
{
    public static void Quit() { Motor.terminado = true; }
}

public enum KeyCode { Space, Escape, R, UpArrow, DownArrow, RightArrow, LeftArrow }

public static class Input
{
    internal static HashSet<KeyCode> actuales = new HashSet<KeyCode>(), anteriores;

    public static bool GetKey(KeyCode key) => actuales.Contains(key);
    public static bool GetKeyDown(KeyCode key) => actuales.Contains(key) && !anteriores.Contains(key);
    public static float GetAxis(string axisName) => axisName == "Horizontal"
        ? Eje(KeyCode.RightArrow, KeyCode.LeftArrow) : Eje(KeyCode.UpArrow, KeyCode.DownArrow);
    static float Eje(KeyCode mas, KeyCode menos) => (GetKey(mas) ? 1 : 0) - (GetKey(menos) ? 1 : 0);
}

public static class Time
{
    /// <summary>
    /// Fixed here. In Unity it follows the real frame time.
    /// </summary>
    public static float deltaTime => 0.02f;  // Paso fijo de cada cuadro
}

public static class Debug
{
    public static void Log(object message) { Console.Error.WriteLine(message); }   // El registro va a la salida de error
}

public static class PlayerPrefs               // Se guarda en un archivo de texto junto al programa
{
    static readonly string archivo = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
    internal static Dictionary<string, int> valores;

    static Dictionary<string, int> Valores => valores ??= File.Exists(archivo)
        ? File.ReadAllLines(archivo).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
        : new Dictionary<string, int>();

    public static int GetInt(string key) => Valores.TryGetValue(key, out var v) ? v : 0;
    public static void SetInt(string key, int value) { Valores[key] = value; }
    public static void Save() { File.WriteAllLines(archivo, Valores.Select(p => p.Key + "=" + p.Value)); }
}
