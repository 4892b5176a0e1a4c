using UnityEngine;

/// <summary>
/// Single AudioSource that plays the looping music and layers one-shot effects over it.
/// </summary>
public class ControladorDeAudio : MonoBehaviour
{
    AudioSource source;             // Componente audiosource 
    public AudioClip clip_loop;        // Loop de audio
    public AudioClip clip_coleccionable; // audio para el coleccionable
    public AudioClip clip_daño;          // audio para por colisionar
    public AudioClip clip_gameover;       // audio para cuando pierdo
    public AudioClip clip_win;			// audio cuando gano
    public AudioClip clip_vida;			// audio cuando gano una vida

    // Variable estatica de controladorDeAudio
    public static ControladorDeAudio instance;          // Referencia al propio objeto controlador

    void Start()
    {
        source = GetComponent<AudioSource>();               // Toma el componente AudioSource
        source.loop = true;                      // Repite la reproduccion
        source.clip = clip_loop;             // Cambio el source por clip loop
        source.Play();                           // Realiza la reproduccion
    }
    public void PararLoop()
    {
        source.Stop();                          // Detiene el sonidos
    }
    
    /// <summary>
    /// Play starts the clip from its beginning, even if it is already playing.
    /// </summary>
    public void ComenzarLoop()
    {
        source.Play();                            // Comienza el loop
    }
    /// <summary>
    /// Index mapping: 0 is pickup, 1 is hit, 2 is game over, 3 is win and 4 is extra life. Any
    /// other value plays nothing.
    /// </summary>
    public void EjecutarSfx(int index)           
    {
        switch (index)
        {
            case 0:     // Coleccionable
                source.PlayOneShot(clip_coleccionable);
                break;
            case 1:     // Case colisionar
                source.PlayOneShot(clip_daño);
                break;
            case 2:      // Case Game over
                source.PlayOneShot(clip_gameover);
                break;
            case 3:     // Case Ganar
                source.PlayOneShot(clip_win);
                break;
            case 4:     //Case vida			
                source.PlayOneShot(clip_vida);
                break;
        }
    }

    /// <summary>
    /// Same single-instance rule as Controlador: a later duplicate removes only its component.
    /// </summary>
    void Awake()
    {
        if (!instance)          // si no existe un controlador
        {

            instance = this;    // Este objeto es el controlador estatico
        }
        else                    // Si existe un controlador
        {
            // Si instance es un objeto distinto del que contiene este script
            if (instance != this) { Destroy(this); }      // Se destruye este objeto
        }
    }
}
