// Sustituto de Unity (no es el motor): objetos, componentes y transformaciones
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destruido;                  // Marcado al final del cuadro en que se lo destruye

    public static void Destroy(Object obj) { Motor.porDestruir.Add(obj); }   // Se destruye al final del cuadro

    static bool Vivo(Object o) => !ReferenceEquals(o, null) && !o.destruido;
    // Un objeto destruido es igual a null y vale false, como en Unity
    public static implicit operator bool(Object o) => Vivo(o);
    public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Vivo(a) && !Vivo(b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object o) => base.Equals(o);
    public override int GetHashCode() => base.GetHashCode();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public readonly Transform transform;
    internal readonly List<Component> componentes = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Motor.objetos.Add(this);              // Pertenece a la escena cargada
    }

    public T AddComponent<T>() where T : Component, new()
    {
        // Awake is not called here, unlike Unity, which calls it during AddComponent. Motor.Cargar
        // sends it after building.
        var c = new T { gameObject = this };
        componentes.Add(c);
        return c;
    }

    internal T GetComponent<T>() => componentes.Where(c => !c.destruido).OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public bool CompareTag(string tag) => gameObject.tag == tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInParent<T>()        // Busca desde este objeto hacia sus padres
    {
        for (var t = transform; t != null; t = t.parent)
        {
            var c = t.gameObject.GetComponent<T>();
            if (c != null) { return c; }
        }
        return default;
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public static void print(object message) { Debug.Log(message); }
}

public class Transform : Component
{
    Vector3 local;                            // Posicion relativa al padre
    Transform padre;
    public Vector3 localScale = new Vector3(1, 1, 1);

    public Vector3 position                   // Posicion en el mundo: el hijo sigue al padre
    {
        // Parent scale and rotation are ignored here. Unity applies them to the child's position.
        get { return padre == null ? local : padre.position + local; }
        set { local = padre == null ? value : value - padre.position; }
    }

    public Transform parent                   // Al cambiar de padre conserva su posicion en el mundo
    {
        get { return padre; }
        set { var p = position; padre = value; position = p; }
    }
}
