// Una prueba por trabajo del juego, con la escena 0 del ejemplo corriendo sobre el sustituto de Unity
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share Motor's static state, the PlayerPrefs file and the console, which is why
/// parallel runs are disabled. xUnit builds a new instance for each test, so the constructor resets
/// all of them first.
/// </summary>
public class Pruebas
{
    static readonly string prefs = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
    /// <summary>
    /// Tests replay the first n lines of this scripted round through Ronda.
    /// </summary>
    static readonly string[] ronda = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ronda.txt"));
    /// <summary>
    /// Programa.Jugar returns screens without printing them, so here this holds the sound lines,
    /// plus the screens only when Main runs.
    /// </summary>
    readonly StringWriter salida = new StringWriter();      // Lo que se escribio: sonidos y pantallas

    public Pruebas()
    {
        File.Delete(prefs);                                   // Se empieza sin PlayerPrefs
        Console.SetOut(salida);
        Console.SetError(TextWriter.Null);
        Motor.Iniciar(Escena.Construir);
    }

    static Controlador C => Controlador.instance;
    static PlayerController J => Escena.jugador;
    static Vector3 Pos => J.transform.position;
    /// <summary>
    /// Returned screens are discarded; only the state is checked afterwards.
    /// </summary>
    static void Jugar(params string[] lineas) { foreach (var l in lineas) { Programa.Jugar(l); } }
    static void Ronda(int lineas) { Jugar(ronda.Take(lineas).ToArray()); }
    string[] Lineas => salida.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);

    [Fact]
    public void MenuAJuego_NadaSeMueveAntes()
    {
        Jugar("50 RightArrow", "UpArrow", "LeftArrow");
        // Before Space, 52 frames of arrows leave the position exactly where Escena placed it.
        Assert.Equal((Controlador.estados.menu, 2.3f, -3.2f), (C.estado_actual, Pos.x, Pos.y));
        Assert.False(J.GetComponent<Animator>().enabled);
        Jugar("Space");
        Assert.Equal((Controlador.estados.game, 0f, 1f), (C.estado_actual, C.group_menu.alpha, C.group_game.alpha));
        Assert.True(J.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void ControlesNormales()
    {
        Jugar("Space", "50 RightArrow");
        Assert.True(Pos.x > 2.35f && J.transform.localScale.x == 1);
        var x = Pos.x;
        Jugar("50 LeftArrow");
        Assert.True(Pos.x < x && J.transform.localScale.x == -1);
        // Jump, then ten frames without keys; above -2.5 means the player rose more than 0.7 from
        // -3.2.
        Jugar("Space", "10");
        Assert.True(Pos.y > -2.5f);
    }

    [Fact]
    public void CheckGround_SaltaSoloEnElSuelo()
    {
        Jugar("Space", "");
        Assert.True(J.grounded);
        Jugar("Space", "10");
        Assert.False(J.grounded);
        Jugar("Space", "2");                                  // En el aire no vuelve a saltar
        Assert.True(J.GetComponent<Rigidbody2D>().velocity.y < 3);
        Jugar("100");
        Assert.True(J.grounded);
        // The feet box lands with its bottom on Suelo's top, -3.75, which puts the player at -3.75
        // + 0.55 = -3.2.
        Assert.Equal(-3.2f, Pos.y, 0.01f);
    }

    [Fact]
    public void Borracho()
    {
        // At Time.deltaTime 0.02, 1500 frames are 30 seconds.
        Jugar("Space", "1500");
        Assert.Equal(PlayerController.Estados.borracho, J.estado);
        Jugar("50 UpArrow");
        // In this state UpArrow moves right and LeftArrow jumps, as these assertions check.
        Assert.True(Pos.x > 2.35f);
        Jugar("LeftArrow", "10");
        Assert.True(Pos.y > -2.5f);
        // 1500 + 50 + 1 + 10 + 1436 = 2997 frames after Space still leave borracho, and the next
        // frame restores normal with both timers at 30.
        Jugar("1436");
        Assert.Equal(PlayerController.Estados.borracho, J.estado);
        Jugar("");
        Assert.Equal((PlayerController.Estados.normal, 30f, 30f), (J.estado, J.targetTime, J.targetTime2));
    }

    [Fact]
    public void Moneda_CuentaUnaVez()
    {
        Ronda(6);
        Assert.Equal("Punt:1", C.texto_puntaje.text);
        Assert.Equal((1, 1), (C.puntaje, C.mejor_puntaje));
        // Saving writes one key=value line per entry.
        Assert.Equal("mejor_puntaje=1", File.ReadAllText(prefs).Trim());
        // Crossing the coin's spot again in both directions must not add score or a second sound.
        Jugar("LeftArrow Space", "60 LeftArrow", "RightArrow Space", "60 RightArrow");
        Assert.Equal(1, C.puntaje);
        Assert.Single(Lineas, "sonido: PlayOneShot clip_coleccionable");
    }

    [Fact]
    public void VidaYObstaculo()
    {
        Ronda(8);
        Assert.Equal("Vid:2", C.texto_vidas.text);
        Jugar(ronda[8..10]);                                  // Con una vida de sobra sigue el juego
        Assert.Equal((Controlador.estados.game, "Vid:1"), (C.estado_actual, C.texto_vidas.text));
        Assert.Contains("sonido: PlayOneShot clip_vida", Lineas);
        Assert.Contains("sonido: PlayOneShot clip_daño", Lineas);
        // Another pass back and forth costs the last life and ends in over with 0 lives.
        Jugar("LeftArrow Space", "60 LeftArrow", "RightArrow Space", "60 RightArrow");
        Assert.Equal((Controlador.estados.over, 0), (C.estado_actual, C.vidas));
    }

    [Fact]
    public void CaidaYGameOver()
    {
        Ronda(11);
        // The pit lies between x 7.5 and 8.5.
        Jugar("55 RightArrow");                               // Cae en el pozo
        Assert.Equal((Controlador.estados.over, 0f, 1f), (C.estado_actual, C.group_game.alpha, C.group_over.alpha));
        Assert.Equal(("----------:1", "----------------------------------:1"), (C.texto_ultimopuntaje.text, C.texto_mejorpuntaje.text));
        // x is SueloGameOver's centre; y is its top, -11.15, plus the 0.55 from the player's
        // centre down to the bottom of the feet box.
        Assert.Equal((-2.9f, -10.6f), (Pos.x, Pos.y));
        Assert.False(J.GetComponent<Animator>().enabled);
        Jugar("50 RightArrow");                               // El game over suena una sola vez
        Assert.Single(Lineas, "sonido: Stop clip_loop");
        Assert.Single(Lineas, "sonido: PlayOneShot clip_gameover");
    }

    [Fact]
    public void RondaHastaLaMeta_MusicaYSonidos()
    {
        Ronda(ronda.Length);
        Assert.Equal((Controlador.estados.game, 0f, 1f, 1), (C.estado_actual, C.group_game.alpha, C.group_win.alpha, C.vidas));
        Assert.True(Pos.x < 3);
        // s[8..] strips the eight characters of "sonido: ".
        Assert.Equal(new[] { "Play clip_loop en bucle", "PlayOneShot clip_coleccionable", "PlayOneShot clip_vida",
            "PlayOneShot clip_daño", "Play clip_loop en bucle", "PlayOneShot clip_win" }, Lineas.Select(s => s[8..]));
    }

    [Fact]
    public void Reinicio_GuardaElMejorPuntaje()
    {
        Ronda(11);
        // LoadScene only marks a reload, which runs at the end of the R frame; the empty line then
        // runs one frame in the rebuilt scene.
        Jugar("100 RightArrow", "R", "");
        Assert.Equal((Controlador.estados.menu, 1f, "Punt:0", "Vid:1"), (C.estado_actual, C.group_menu.alpha, C.texto_puntaje.text, C.texto_vidas.text));
        Assert.Equal(1, C.mejor_puntaje);
        Jugar("Space", "10 RightArrow", "R", "");            // Una ronda peor no baja el mejor puntaje
        Assert.Equal((0, 1), (C.puntaje, C.mejor_puntaje));
    }

    [Fact]
    public void Salir()
    {
        // The Space and Escape lines each print a screen; Escape ends the loop, so the third line
        // is never read.
        Console.SetIn(new StringReader("Space\nEscape\n5 RightArrow\n"));
        Programa.Main();
        Assert.True(Motor.terminado);
        Assert.Equal(2, Lineas.Count(l => l.StartsWith("cuadro")));
    }

    [Fact]
    public void Camara()
    {
        Ronda(4);
        var k = Escena.camara.position;
        // The camera keeps the offset it started with: 6 to the right of the player, at the same
        // height, at z -10.
        Assert.Equal((Pos.x + 6, Pos.y, -10f), (k.x, k.y, k.z));
    }
}
