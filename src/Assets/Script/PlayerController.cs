using UnityEngine;

/// <summary>
/// Player movement with two control modes that alternate on timers.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public float maxSepeed = 5.0f;
    public float speed = 2.0f;
    public float jumpPwer = 5;
    public bool grounded;
    private Rigidbody2D rb2d;
    private Animator anim;
    private bool jump;
    public Estados estado;
    public enum Estados { normal, borracho, borracho1 }

    /// <summary>
    /// The first timer counts down 30 s of normal mode. After that, borracho lasts another 30 s,
    /// then both timers reset, giving a 60 s cycle.
    /// </summary>
    public float targetTime = 30.0f;
    public float targetTime2 = 30.0f;

    private void Start()
    {
        this.rb2d = GetComponent<Rigidbody2D>();
        this.anim = GetComponent<Animator>();
        this.estado = Estados.normal;

        // Needs Controlador.instance, which its Awake sets before any Start runs.
        Controlador.instance.cambioEstado += OnCambiarEstado;
    }
    void OnCambiarEstado(Controlador.estados e)         // Metodo para OnCambiarEstado
    {
        if(e == Controlador.estados.game)           
        {
            anim.enabled = true;                        // Habilita el renderizado de animacion
        }
        if(e == Controlador.estados.over)
        {
            anim.enabled = false;                       // Deshabilita el renderizado de animacion
        }
    }

    private void Update()
    {
        // Timers run in every game state, including menu and game over.
        targetTime -= Time.deltaTime;
        if (targetTime <= 0.0f)
        {
            // Called every frame while the second timer is counting.
            timerEnded();
            targetTime2 -= Time.deltaTime;
            if (targetTime2 <= 0.0f)
            {
                timerEnded2();
            }
        }
    }
    void FixedUpdate()
    {
        // compruebo si no estoy en el estado game para salir de fixedupdate 
        if (Controlador.instance.estado_actual != Controlador.estados.game) { return; }

        switch (estado)
        { 

            case Estados.normal:

                float hor = Input.GetAxis("Horizontal");
                this.rb2d.AddForce(Vector2.right * speed * hor);
                // Caps horizontal speed at plus or minus maxSepeed, for example 5.
                float limitedVelx = Mathf.Clamp(rb2d.velocity.x, -maxSepeed, maxSepeed);
                rb2d.velocity = new Vector2(limitedVelx, rb2d.velocity.y);
                if (hor > 0.1f) { transform.localScale = new Vector3(1.0f, 1f, 1f); }
                if (hor < -0.1f) { transform.localScale = new Vector3(-1.0f, 1f, 1f); }
                if (jump)           // Si jump es true
                {
                    // Impulse applies jumpPwer at once as a change in momentum.
                    this.rb2d.AddForce(Vector2.up * jumpPwer, ForceMode2D.Impulse);
                    jump = false;
                }

                Debug.Log(rb2d.velocity.x); // SE PUEDE VER LA VELOCIDAD EN CONSOLA

                anim.SetFloat("Speed", Mathf.Abs(rb2d.velocity.x));
                anim.SetBool("Grounded", grounded);

                // The flag is read above, so the jump force is applied on the next physics step.
                if (Input.GetKeyDown(KeyCode.Space) && grounded == true)      //Comprobacion para controlar el salto en el aire
                {
                    jump = true;                            // Jump se vuelve verdadero
                }
                break;

            
            case Estados.borracho:
                // In borracho, the vertical axis moves the player sideways and the left arrow
                // jumps.
                float hor1 = Input.GetAxis("Vertical");
                this.rb2d.AddForce(Vector2.right * speed * hor1);
                float limitedVelx1 = Mathf.Clamp(rb2d.velocity.x, -maxSepeed, maxSepeed);
                rb2d.velocity = new Vector2(limitedVelx1, rb2d.velocity.y);
                if (hor1 > 0.1f) { transform.localScale = new Vector3(1.0f, 1f, 1f); }
                if (hor1 < -0.1f) { transform.localScale = new Vector3(-1.0f, 1f, 1f); }
                if (jump)           // Si jump es true
                {
                    this.rb2d.AddForce(Vector2.up * jumpPwer, ForceMode2D.Impulse);
                    jump = false;
                }
                anim.SetFloat("Speed", Mathf.Abs(rb2d.velocity.x));
                anim.SetBool("Grounded", grounded);
                if (Input.GetKeyDown(KeyCode.LeftArrow) && grounded == true)      //Comprobacion para controlar el salto en el aire
                {
                    jump = true;                            // Jump se vuelve verdadero
                }
                break;
        }

        // Reduce la velocidad horizontal cuando el personaje esta en el suelo
        Vector3 fixedVelocity = rb2d.velocity;
        // On the ground, x speed shrinks to 75% per physics step, for example 4, then 3, then
        // 2.25.
        fixedVelocity.x *= 0.75f;
        if (grounded)           // SI el personaje esta en el suelo
        {
            rb2d.velocity = fixedVelocity;
        }
    }

    void timerEnded()
    {
        estado = Estados.borracho;
        print("Borracho");
    }

    void timerEnded2()
    {
        estado = Estados.normal;
        print("Normal");
        targetTime = 30.0f;
        targetTime2 = 30.0f;
    }

}
