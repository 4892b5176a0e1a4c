// Sustituto de Unity (no es un motor de fisica): vectores y un paso de fisica 2D sencillo con cajas
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 right => new Vector2(1, 0);
    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static float Abs(float f) => f < 0 ? -f : f;
}

public enum ForceMode2D { Force, Impulse }

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    Vector2 cambio;                           // Cambio de velocidad pendiente para el proximo paso (masa 1)

    public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
    {
        var k = mode == ForceMode2D.Impulse ? 1 : Time.deltaTime;
        cambio.x += force.x * k;
        cambio.y += force.y * k;
    }

    internal void Mover()
    {
        velocity.x += cambio.x;
        velocity.y += cambio.y - 9.81f * Time.deltaTime;   // Gravedad
        cambio = new Vector2();
        transform.position = transform.position + velocity * Time.deltaTime;
    }
}

public class Collider2D : Behaviour
{
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);
}

/// <summary>
/// Carries no data in this stub, unlike Unity's Collision2D, which holds the colliders and contact
/// points.
/// </summary>
public class Collision2D { }

static class Fisica
{
    static HashSet<(BoxCollider2D, BoxCollider2D)> antes = new HashSet<(BoxCollider2D, BoxCollider2D)>();   // Pares que se tocaban

    // Se tocan (margen positivo, los bordes cuentan) o una esta dentro de la otra (margen negativo)
    static bool Tocan(BoxCollider2D a, BoxCollider2D b, float margen)
    {
        Vector3 pa = a.transform.position, pb = b.transform.position;
        return Mathf.Abs(pa.x - pb.x) <= (a.size.x + b.size.x) / 2 + margen
            && Mathf.Abs(pa.y - pb.y) <= (a.size.y + b.size.y) / 2 + margen;
    }

    /// <summary>
    /// Unlike Unity, only a falling body is corrected, lifted onto the highest static solid box it
    /// entered, with no sideways blocking. Solid contacts get OnCollisionStay2D and
    /// OnCollisionExit2D but never OnCollisionEnter2D, and triggers get only OnTriggerEnter2D.
    /// </summary>
    internal static void Paso()
    {
        var componentes = Motor.objetos.SelectMany(g => g.componentes).Where(c => !c.destruido).ToList();
        var cajas = componentes.OfType<BoxCollider2D>().ToList();
        var cuerpos = cajas.ToDictionary(c => c, c => c.GetComponentInParent<Rigidbody2D>());
        var solidas = cajas.Where(c => !c.isTrigger).ToList();
        foreach (var rb in componentes.OfType<Rigidbody2D>())
        {
            rb.Mover();
            // Si cae dentro de una caja solida sin cuerpo queda apoyado encima de la mas alta
            var dentro = (from a in solidas where cuerpos[a] == rb
                          from b in solidas where cuerpos[b] == null && Tocan(a, b, -1e-4f)
                          select b.transform.position.y + b.size.y / 2 - (a.transform.position.y - a.size.y / 2)).ToList();
            if (rb.velocity.y < 0 && dentro.Count > 0)
            {
                rb.transform.position = rb.transform.position + new Vector3(0, dentro.Max(), 0);
                rb.velocity.y = 0;
            }
        }

        var ahora = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        for (int i = 0; i < cajas.Count; i++)
        {
            for (int j = i + 1; j < cajas.Count; j++)
            {
                BoxCollider2D a = cajas[i], b = cajas[j];
                var trigger = a.isTrigger || b.isTrigger;     // Un trigger tiene que solaparse, uno solido basta con tocar
                if (cuerpos[a] == cuerpos[b] || !Tocan(a, b, trigger ? -1e-4f : 1e-3f)) { continue; }
                ahora.Add((a, b));
                if (!trigger) { Avisar(a, b, "OnCollisionStay2D"); }
                else if (!antes.Contains((a, b))) { Avisar(a, b, "OnTriggerEnter2D"); }
            }
        }
        foreach (var (a, b) in antes.Except(ahora).Where(p => !p.Item1.isTrigger && !p.Item2.isTrigger))
        {
            Avisar(a, b, "OnCollisionExit2D");
        }
        antes = ahora;
    }

    static void Avisar(BoxCollider2D a, BoxCollider2D b, string mensaje)   // A los dos lados
    {
        var trigger = mensaje == "OnTriggerEnter2D";
        Motor.Enviar(new[] { a.gameObject }, mensaje, trigger ? b : new Collision2D());
        Motor.Enviar(new[] { b.gameObject }, mensaje, trigger ? a : new Collision2D());
    }
}
