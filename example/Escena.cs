// Hace la parte de Unity: construye en codigo la escena 0 como la guarda la escena del juego
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene 0 in code. Each GameObject is created at a world position, which adds it to Motor's
/// loaded scene, and then gets its components, colliders and field links to the other objects.
/// Construir is handed to Motor.Iniciar, and Motor calls it again on every reload, so jugador and
/// camara point to the latest build. The player is a solid body with a small child box at its feet.
/// The level is two solid floors around a pit, a trigger box for each pickup or hazard, a lower
/// floor for game over, and a camera.
/// </summary>
public static class Escena
{
    public static PlayerController jugador;       // Referencias de la ultima escena construida
    public static Transform camara;

    public static void Construir()
    {
        var audio = Crear("ControladorDeAudio", 0, 0).AddComponent<ControladorDeAudio>();
        audio.gameObject.AddComponent<AudioSource>();
        audio.clip_loop = Clip("clip_loop");      // Sonidos en blanco, con el nombre de su campo
        audio.clip_coleccionable = Clip("clip_coleccionable");
        audio.clip_daño = Clip("clip_daño");
        audio.clip_gameover = Clip("clip_gameover");
        audio.clip_win = Clip("clip_win");
        audio.clip_vida = Clip("clip_vida");

        var j = Crear("Jugador", 2.3f, -3.2f);
        j.tag = "Player";
        j.AddComponent<Rigidbody2D>();
        j.AddComponent<Animator>().enabled = false;   // Se habilita al comenzar el juego
        Caja(j, 0.5f, 1, false);
        jugador = j.AddComponent<PlayerController>();
        // At y -3.7 this box is centred on the player's bottom edge (-3.2 - 0.5), so its own
        // bottom is at -3.75, the top of Suelo, and the player starts out standing. It has no
        // Rigidbody2D, so physics uses the parent's body for it and never tests it against the
        // player's own box.
        var pies = Crear("Pies", 2.3f, -3.7f);        // Caja chica a los pies del personaje
        // The parent setter keeps the world position, so the local offset becomes (0, -0.5).
        pies.transform.parent = j.transform;
        Caja(pies, 0.4f, 0.1f, false);
        pies.AddComponent<CheckGround>();

        var c = Crear("Controlador", 0, 0).AddComponent<Controlador>();
        c.texto_puntaje = Crear("Puntaje", 0, 0).AddComponent<Text>();
        c.texto_vidas = Crear("Vidas", 0, 0).AddComponent<Text>();
        c.texto_ultimopuntaje = Crear("UltimoPuntaje", 0, 0).AddComponent<Text>();
        c.texto_mejorpuntaje = Crear("MejorPuntaje", 0, 0).AddComponent<Text>();
        // Only the menu group starts with alpha above 0, which makes it the one visible group at
        // start.
        c.group_menu = Grupo("Menu", 1);
        c.group_game = Grupo("Juego", 0);
        c.group_over = Grupo("GameOver", 0);
        c.group_win = Grupo("Victoria", 0);
        c.personaje = j.transform;

        // Nivel: suelo con un pozo entre x 7.5 y 8.5, y el suelo donde cae el personaje al perder
        Caja(Crear("Suelo", 3.25f, -4.25f), 8.5f, 1, false);
        Caja(Crear("Suelo2", 10.5f, -4.25f), 4, 1, false);
        Caja(Crear("SueloGameOver", -2.9f, -11.65f), 20, 1, false);
        Gatillo<Coleccionable>("Moneda", 3.5f, -3.2f, 0.5f, 0.5f);
        Gatillo<Vida>("Vida", 4.7f, -3.2f, 0.5f, 0.5f);
        Gatillo<Obstaculo>("Obstaculo", 5.9f, -3.5f, 0.5f, 0.5f);
        // This box fills the pit, from x 7.5 to 8.5 and y -6 to -4.
        Gatillo<Caida>("Caida", 8, -5, 1, 2);
        Gatillo<Ganador>("Ganador", 10.5f, -3.2f, 0.5f, 1);

        // The camera starts 6 to the right of the player's x, at the player's y and at z -10.
        var cam = Crear("Camara", 8.3f, -3.2f, -10);
        cam.AddComponent<SeguirPersonaje>().personaje = j.transform;
        camara = cam.transform;
    }

    static GameObject Crear(string nombre, float x, float y, float z = 0)
    {
        var g = new GameObject(nombre);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static void Caja(GameObject g, float ancho, float alto, bool trigger)
    {
        var caja = g.AddComponent<BoxCollider2D>();
        caja.size = new Vector2(ancho, alto);
        caja.isTrigger = trigger;
    }

    static void Gatillo<T>(string nombre, float x, float y, float ancho, float alto) where T : MonoBehaviour, new()
    {
        var g = Crear(nombre, x, y);
        Caja(g, ancho, alto, true);
        g.AddComponent<T>();
    }

    static AudioClip Clip(string nombre) => new AudioClip { name = nombre };

    static CanvasGroup Grupo(string nombre, float alpha)
    {
        var g = Crear(nombre, 0, 0).AddComponent<CanvasGroup>();
        g.alpha = alpha;
        return g;
    }
}
