/*
 * Runs the final exit door, which opens only when the number of unlocked locks equals what the
 * difficulty demands. Each frame, Update compares trabas_desbloqueadas with trabas_a_desbloquear
 * to offer or withdraw the grab action, and accion_general opens the door on a match. Opening runs
 * the ending: the locks move with the door, hands are emptied, the final camera and final
 * psychopath take over, player movement, shake and UI are turned off, and the music fades.
 */
using UnityEngine;

public class PuertaFinal : Elemento
{
    /// <summary>
    /// Set in Awake to the instance that most recently woke, giving other code static access.
    /// </summary>
    public static PuertaFinal puertaFinal;
    [HideInInspector] public int trabas_desbloqueadas;
    /// <summary>
    /// Once true, Psicopata.atacar no longer kills the player, and accion_general does not open the
    /// door again.
    /// </summary>
    [HideInInspector] public bool abierta;
    CamaraFinal camara_final;

    public GameObject mujer_en_la_cama;
    Animator animator;
    BoxCollider box_collider;

    public GameObject traba_con_electricidad;
    public GameObject candado_rojo;

    public GameObject psicopataFinal;

    public GameObject puertaDeSalaAbierta, puertaDeSalaCerrada;
    protected override void Awake()
    {
        base.Awake();
        puertaFinal = this;
        camara_final = FindObjectOfType<CamaraFinal>();
        animator = GetComponent<Animator>();

    }

    public override void accion_general()
    {
        base.accion_general();

        // The check is exact equality, so the door opens on the press where the count matches, and
        // not again while abierta is true.
        if (trabas_desbloqueadas == trabas_a_desbloquear() && !abierta)
            abrir();
    }

    void Update()
    {
        if (trabas_desbloqueadas == trabas_a_desbloquear())
            asignar_accion(Accion.Agarrar, true);
        else
            asignar_accion(Accion.SinAccion, false);
    }

    void abrir()
    {
        abierta = true;
        animator.Play("Abrir");
        // Reparenting the locks makes them follow the door's transform as it animates open.
        traba_con_electricidad.transform.parent = transform;
        candado_rojo.transform.parent = transform;
        ObjetosEnMano.vaciar_manos();
        camara_final.Final();
        psicopataFinal.SetActive(true);
        AudioSource.PlayClipAtPoint(Sonidos.sonidos.abrir_puerta_de_metal, transform.position, 0.7f);
        AudioSource.PlayClipAtPoint(Sonidos.sonidos.suspenso_3, transform.position, 0.2f);
        FindObjectOfType<Jugador>().movimiento_estado(false);
        FindObjectOfType<Jugador>().agitacion.activada = false;
        UI_Canvas.ui_canvas.estado_ui_de_movimiento(false);
        UI_Canvas.ui_canvas.punto.SetActive(false);
        Musica.musica.DesvanecerMusica();
        // Five seconds later, the room door is swapped from its open object to its closed one.
        Invoke("preparar_puerta", 5f);
    }

    void preparar_puerta()
    {
        puertaDeSalaAbierta.SetActive(false);
        puertaDeSalaCerrada.SetActive(true);
    }

    public int trabas_a_desbloquear()
    {
        // An additional lock adds one, except on Extrema. For example, Normal with
        // bloqueosAdicionales needs 5, Extrema always needs 6, and an unlisted difficulty gives
        // -1.
        int bloqueosAdicionales = EstadoJuego.estadoJuego.bloqueosAdicionales ? 1 : 0;

        switch (EstadoJuego.estadoJuego.dificultad)
        {
            case EstadoJuego.Dificultad.Facil:
                return 3 + bloqueosAdicionales;
            case EstadoJuego.Dificultad.Normal:
                return 4 + bloqueosAdicionales;
            case EstadoJuego.Dificultad.Dificil:
                return 5 + bloqueosAdicionales;
            case EstadoJuego.Dificultad.Extrema:
                return 6;
        } 
        return -1;
    }
}
