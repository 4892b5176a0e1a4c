using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene-wide game state controller, reached through the static instance.
/// </summary>
public class Controlador : MonoBehaviour
{
    public static Controlador instance;        // Referencia estatica al controlador
    public enum estados { menu, game, over , win };  // Indica el estado actual del juego
    public System.Action<estados> cambioEstado;     // Evento que se llama al cambiar de estado
    public int vidas = 1;
    public int puntaje;                       // Puntaje actual
    public int mejor_puntaje;                 // Mejor puntaje 
    public Text texto_puntaje;                // Texto del puntaje en el UI
    public Text texto_vidas;                // Texto de las vidas en el UI
    public Text texto_mejorpuntaje;           // Texto del mejor puntaje
    public Text texto_ultimopuntaje;
    public System.Object Capsule;
    public CanvasGroup group_menu;            // Grupo del UI para la interfaz de Menu
    public CanvasGroup group_game;            // Grupo del UI para la interaz de Juego
    public CanvasGroup group_over;            // Grupo del UI para la interfaz de Game Over
    public CanvasGroup group_win;            // Grupo del UI para la interfaz de Victoria
    private int cantidad_de_vidas_inicial = 0;   // Guarda la cantidad de vidas inicial
    private bool over_mostrado;               // Indica si el game over ya se mostro
    public Transform personaje;               // REferencia a la posicion del personaje
    public float espera;      
    private estados _estado_actual;           // Variable privada para saber el estado actual
    public estados estado_actual               // Getter y setter de estado 
    {
        get { return this._estado_actual; }   // Retorna la variable _estado_actual
        set
        {
            this._estado_actual = value;        // Cambia el estado 
            // Invoking with no subscriber throws, so handlers must be attached before the first
            // state change.
            this.cambioEstado(value);           // Llama a los metodos subscriptos al cambio
        }
    }

    void Start()
    {
        // Keeps the inspector value of vidas as the count restored on restart. It must run before
        // anything changes vidas.
        this.cantidad_de_vidas_inicial = vidas;
        this.puntaje = 0;                       // Inicializa el puntaje
        // Returns 0 when no best score has been saved yet.
        this.mejor_puntaje = PlayerPrefs.GetInt("mejor_puntaje"); // Actualiza mejor puntaje

        // Every state change now also runs ganador.
        this.cambioEstado += this.ganador;  
    }
  
    void Awake()
    {
        // Unity's bool conversion treats a destroyed object as false, so after a scene reload the
        // new controller takes over the reference.
        if (!instance)          // si no existe un controlador
        {

            instance = this;    // Este objeto es el controlador estatico
        }
        else                    // Si existe un controlador
        {
            // Si isntance es un objeto distinto del que contiene este script
            if (instance != this) { Destroy(this); }   // Se destruye este objeto
        }
    }

    void Update()
    {
        // The best score is saved as soon as it is beaten, so it survives quitting mid-game.
        if (puntaje > mejor_puntaje)  // Si el puntaje es mejor que el mejor puntaje
        {
            this.mejor_puntaje = this.puntaje;       // El mejor puntaje es puntaje 
            PlayerPrefs.SetInt("mejor_puntaje", mejor_puntaje); // Guarda la informacion
            PlayerPrefs.Save();                        // Guarad los datos de mejor puntaje
        }
        texto_puntaje.text = "Punt:" + puntaje;     // Actualiza el texto del puntaje
        
        if (Input.GetKeyDown(KeyCode.R))          //Restart Botón
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        }
        
        if (Input.GetKeyDown(KeyCode.Escape))          // Salir del juego
        {
            Application.Quit();
        }
        texto_vidas.text = "Vid:" + vidas;     // Actualiza el texto de las vidas

        if (estado_actual == estados.menu)             // Si estamos en la escena menu
        {
            if (Input.GetKeyDown(KeyCode.Space))        // y se presiona espacio
            {
                estado_actual = estados.game;       // Se comienza el juego
                // CONTROL DE MOSTRADO DE INTERFAZ UI
                group_menu.alpha = 0;
                group_game.alpha = 1;
            }
        }
        else if (estado_actual == estados.over)       // Si el juego es over
        {
            if(Input.GetKey(KeyCode.R))               // Si se presiona R
            {
                estado_actual = estados.menu;      // Aparece el menu
                // CONTROL DE MOSTRADO DE INTERFAZ UI
                group_over.alpha = 0;
                group_game.alpha = 1;
                this.vidas = this.cantidad_de_vidas_inicial;    // Recupero las vidas iniciales
                this.personaje.position = new Vector3(2.3f, -3.2f, 0);   // Retorna al jugador
                ControladorDeAudio.instance.ComenzarLoop();      // Comienza el loop
            }
        }
        // The over_mostrado latch lets this block run once per drop to zero lives. It is
        // recomputed below every frame, so the block can run again only after lives go back above
        // zero.
        if (vidas <= 0 && !over_mostrado)          // Si las vidas llegan a 0 y el game over no se mostro
        {
            texto_ultimopuntaje.text = "----------:" + puntaje;
            texto_mejorpuntaje.text = "----------------------------------:" + mejor_puntaje;
            ControladorDeAudio.instance.PararLoop();
            estado_actual = estados.over;              // El estado actual es over
            
            // CONTROL DE MOSTRADO DE INTERFAZ UI
            group_game.alpha = 0;
            group_over.alpha = 1;
            
            ControladorDeAudio.instance.EjecutarSfx(2);

            this.personaje.position = new Vector3(-2.9f, -10.6f, 0);
        }
        over_mostrado = vidas <= 0;                 // Se muestra una sola vez, hasta recuperar las vidas
    }
    /// <summary>
    /// Setting estado_actual here raises cambioEstado again and re-enters this method. The nested
    /// call sees game and returns, so the recursion stops after one level. Example: win leads to
    /// this handler, which sets game, and the inner call does nothing.
    /// </summary>
    public void ganador(estados c)
    {
        if (estado_actual == estados.win)                       // Si se gana
        {
            estado_actual = estados.game;                      // Se comienza el juego
            // CONTROL DE MOSTRADO DE INTERFAZ UI
            group_game.alpha = 0;
            group_win.alpha = 1;
            this.vidas = this.cantidad_de_vidas_inicial;       // Recupero las vidas iniciales
            this.personaje.position = new Vector3(2.3f, -3.2f, 0);   // Retorna al jugador
            ControladorDeAudio.instance.ComenzarLoop();         // Comienza el loop

            if (Input.GetKey(KeyCode.Space))              // Si se presiona espacio
            {
                estado_actual = estados.game;         // Se comienza el juego
                // CONTROL DE MOSTRADO DE INTERFAZ UI
                group_over.alpha = 0;
                group_game.alpha = 1;
                this.vidas = this.cantidad_de_vidas_inicial;    // Recupero las vidas iniciales
                this.personaje.position = new Vector3(2.3f, -3.2f, 0);   // Retorna al jugador
                ControladorDeAudio.instance.ComenzarLoop();      // Comienza el loop
            }

        }
    }

    /// <summary>
    /// With one life, one hit leaves 0 and switches to game over. Counts below zero also stay in
    /// game over.
    /// </summary>
    public void ReducirVida()
    {
        vidas -= 1;                             // Resto una vida
        if (vidas <= 0)                             // Si las vidas son menores o iguales a 0
        {
            texto_ultimopuntaje.text = "Puntaje:" + puntaje;
            texto_mejorpuntaje.text = "Mejor Puntaje:" + mejor_puntaje;
            ControladorDeAudio.instance.PararLoop();
            estado_actual = estados.over;              // El estado actual es over
            // CONTROL DE MOSTRADO DE INTERFAZ UI
            group_game.alpha = 0;
            group_over.alpha = 1;
            ControladorDeAudio.instance.EjecutarSfx(2);
        }
    }
}
