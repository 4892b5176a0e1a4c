// Sustituto de Unity (no es el motor): la carga de escenas
namespace UnityEngine.SceneManagement;

/// <summary>
/// LoadScene ignores its index. Unity loads the scene with that index.
/// </summary>
public static class SceneManager
{
    // Solo hay escena 0: se vuelve a construir al final del cuadro
    public static void LoadScene(int sceneBuildIndex) { Motor.recargar = true; }
}
