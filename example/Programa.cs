// Hace la parte de Unity: corre los cuadros con las teclas escritas en lineas y muestra la pantalla
using System;
using System.Linq;
using UnityEngine;

public static class Programa
{
    public static void Main()
    {
        Motor.Iniciar(Escena.Construir);
        string linea;
        // Termination is checked before each read, so once a frame calls Application.Quit no
        // further line is read.
        while (!Motor.terminado && (linea = Console.ReadLine()) != null)
        {
            var pantalla = Jugar(linea);
            if (pantalla != null) { Console.WriteLine(pantalla); }
        }
    }

    // Una linea "[cuadros] [KeyCode ...]": mantiene esas teclas durante esos cuadros (1 si no hay numero)
    public static string Jugar(string linea)
    {
        var partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        var cuadros = 1;
        // A bare number runs that many frames with no keys, and an empty line runs one. A zero or
        // negative count runs none but still prints a screen.
        if (partes.Count > 0 && int.TryParse(partes[0], out var n)) { cuadros = n; partes.RemoveAt(0); }
        // Every name is checked before any frame runs, so one unknown or lower-case key skips the
        // whole line.
        var malas = partes.Where(p => !Enum.GetNames<KeyCode>().Contains(p)).ToList();
        if (malas.Count > 0)
        {
            Console.Error.WriteLine("tecla desconocida, linea salteada: " + string.Join(" ", malas));
            return null;
        }
        var teclas = partes.Select(Enum.Parse<KeyCode>).ToList();
        for (int i = 0; i < cuadros && !Motor.terminado; i++) { Motor.Cuadro(teclas); }
        return Pantalla();
    }

    static string Pantalla()                      // Lo que ve el jugador
    {
        var c = Controlador.instance;
        var j = Escena.jugador;
        var grupos = new[] { ("menu", c.group_menu), ("game", c.group_game), ("over", c.group_over), ("win", c.group_win) };
        var visibles = string.Join(",", grupos.Where(g => g.Item2.alpha > 0).Select(g => g.Item1));
        // The last and best score texts appear only while the game-over group is visible.
        var over = c.group_over.alpha > 0 ? " " + c.texto_ultimopuntaje.text + " " + c.texto_mejorpuntaje.text : "";
        Vector3 p = j.transform.position, k = Escena.camara.position;
        // Invariant formatting keeps the decimal point whatever the machine's culture is.
        return FormattableString.Invariant($"cuadro {Motor.cuadros} | {c.estado_actual} | {j.estado} | visible: {visibles} | {c.texto_puntaje.text} {c.texto_vidas.text}{over}")
            + FormattableString.Invariant($" | jugador ({p.x:0.00}, {p.y:0.00}){(j.grounded ? " en el suelo" : "")} | camara ({k.x:0.00}, {k.y:0.00}, {k.z:0.00})")
            + " | animator " + (j.GetComponent<Animator>().enabled ? "activo" : "inactivo");
    }
}
