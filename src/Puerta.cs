/*
 * Runs an interactive door that opens and closes through its parent Animator. While open, its
 * BoxCollider is a trigger so bodies can pass. Both the player, through accion_general, and the
 * psychopath, through abrir_puerta, toggle it, and opening can wake the psychopath. Closing leaves
 * the collider a trigger until the player leaves it or desactivar_trigger runs.
 */
using UnityEngine;

public class Puerta : Elemento
{
    public enum Estado
    {
        Abierta,
        Cerrada
    }

    /// <summary>
    /// Inspector start state. Start syncs esta_abierta, the collider and, for an open door, the animator
    /// from it.
    /// </summary>
    public Estado estado = Estado.Cerrada;

    Animator animator;
    BoxCollider box_collider;
    [HideInInspector] public bool esta_abierta;

    public bool dentro;

    /// <summary>
    /// Set on every physics step while the player is inside the trigger. While it is true,
    /// desactivar_trigger will not make the door solid.
    /// </summary>
    bool colisionando_con_jugador;

    /// <summary>
    /// When set, opening this door calls despertar, which has an effect only while the psychopath
    /// is still resting.
    /// </summary>
    public bool iniciarPsicopata;

    Psicopata psicopata;

    protected override void Awake()
    {
        base.Awake();

        animator = GetComponentInParent<Animator>();

        box_collider = GetComponent<BoxCollider>();

        psicopata = FindObjectOfType<Psicopata>();
    }

    protected override void Start()
    {
        base.Start();

        asignar_accion(Accion.Agarrar, true);

        if (estado == Estado.Abierta)
        {
            esta_abierta = true;
            // An open door is a trigger so the player and agent can pass through, and its animator
            // shows it open.
            box_collider.isTrigger = true;
            animator.SetInteger("Estado", 1);
        }
        else
        {
            esta_abierta = false;
            box_collider.isTrigger = false;
        }
    }

    public override void accion_general()
    {
        // Each call toggles the door, so the psychopath opening it and the player pressing it
        // share one state.
        if (!esta_abierta)
            abrir();
        else
            cerrar();
    }

    void abrir()
    {
        if (iniciarPsicopata)
        {
            psicopata.despertar();
        }

        animator.SetInteger("Estado", 1);
        box_collider.isTrigger = true;
        esta_abierta = true;

        AudioSource.PlayClipAtPoint(Sonidos.sonidos.abrir_puerta[Random.Range(0, Sonidos.sonidos.abrir_puerta.Length)], transform.position, 0.5f);
    }

    void cerrar()
    {
        // The collider stays a trigger here. OnTriggerExit or desactivar_trigger makes it solid
        // once the player is clear.
        animator.SetInteger("Estado", 0);
        esta_abierta = false;       

        AudioSource.PlayClipAtPoint(Sonidos.sonidos.cerrar_puerta, transform.position, 0.5f);
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Jugador"))
        {
            colisionando_con_jugador = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Jugador"))
        {
            colisionando_con_jugador = false;
            // Only a closed door becomes solid on exit; an open door keeps letting bodies through.
            if (!esta_abierta)
            {
                box_collider.isTrigger = false;
            }
        }
    }

    public void desactivar_trigger()
    {
        if (!colisionando_con_jugador)
        {
            box_collider.isTrigger = false;
        }
    }
}
