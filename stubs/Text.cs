// Sustituto de Unity (no es un dibujante): el texto de la interfaz
namespace UnityEngine.UI;

public class Text : Behaviour
{
    public string text = "";
}
