/*
 * Runs the psychopath enemy through a NavMeshAgent and an Animator. It switches between patrol,
 * alert and pursuit behaviours by enabling one state component at a time, and it reacts to noises,
 * doors, attacks and fainting. Other scripts drive it through nuevo_ruido, actualizar_destino and
 * activar_estado, while its own Update plays footsteps and drag sounds. Speeds and faint time come
 * from the difficulty read at Start. It starts resting, and despertar, called by a timer or a
 * door, begins the patrol. Fainting ragdolls the body, then fades it out and respawns it at the
 * patrol point farthest from the player.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class Psicopata : MonoBehaviour
{

    //Estos son los controladores del psicopata

    [HideInInspector] public Modo modo;

    /// <summary>
    /// Base footstep interval at speed 1. tiempo_entre_pasos divides it by the current mode speed.
    /// </summary>
    float tiempoEntrePasos = 0.8f;
    /// <summary>
    /// These are the active values, copied from one of the four difficulty groups below at Start.
    /// </summary>
    float velocidadPatrulla;
    float velocidadPersecucion;
    [HideInInspector] public float velocidadAlerta;
    [HideInInspector] public float tiempoDormir;
    [Header("Modo Facil")]
    public float velocidadPatrullaF;
    public float velocidadPersecucionF;
    public float velocidadAlertaF;
    public float tiempoDormirF;

    [Header("Modo Normal")]
    public float velocidadPatrullaN;
    public float velocidadPersecucionN;
    public float velocidadAlertaN;
    public float tiempoDormirN;

    [Header("Modo Dificil")]
    public float velocidadPatrullaD;
    public float velocidadPersecucionD;
    public float velocidadAlertaD;
    public float tiempoDormirD;

    [Header("Modo Extremo")]
    public float velocidadPatrullaE;
    public float velocidadPersecucionE;
    public float velocidadAlertaE;
    public float tiempoDormirE;

    [Header("Configuración")]

    public Transform ojos;
    public Material psicopata_difuso;
    public Material psicopata_transparente;

    [Header("Sonidos")]

    public AudioClip[] voces;
    public AudioSource fuenteVoz;
    public AudioSource fuenteExtra;
    public AudioSource fuentePasos;
    public SkinnedMeshRenderer mesh_psicopata;
    public MeshRenderer mesh_cuchillo;
    public MeshRenderer mesh_gancho;

    [HideInInspector] public PersiguiendoA persiguiendoA = PersiguiendoA.PuntoDeDestino;

    public Transform punto_sotano;

    [HideInInspector] public NavMeshAgent nav_mesh_agent;
    /// <summary>
    /// Last destination the agent accepted. nuevo_ruido compares each new noise against it.
    /// </summary>
    [HideInInspector] public Vector3 destino_actual;

    /// <summary>
    /// The single state component currently enabled. activar_estado disables it before enabling the
    /// next one.
    /// </summary>
    MonoBehaviour estado_actual;
    [HideInInspector] public Animator animator;

    /// <summary>
    /// Animator speed saved while the door-opening animation runs at 1.8, and restored afterwards.
    /// </summary>
    float velocidad_anterior;

    [HideInInspector] public MonoBehaviour EstadoPatrulla;
    [HideInInspector] public MonoBehaviour EstadoAlerta;
    [HideInInspector] public MonoBehaviour EstadoPersecucion;

    Hueso[] huesos;
    [HideInInspector] public DragRigidbody drag_rigidbody;

    /// <summary>
    /// True while resting, before the first patrol or after an attack. It mutes voice and footsteps
    /// and lets despertar start the patrol; it is cleared when actualizar_destino accepts a
    /// destination.
    /// </summary>
    bool en_reposo;

    [HideInInspector] public bool atacando;

    Jugador jugador;

    [HideInInspector] public bool desmayado;

    [HideInInspector] public VistaPsicopata vista_psicopata;

    /// <summary>
    /// True only while the destination kind is Jugador. PuntoCiego and Pasadiso read it.
    /// </summary>
    [HideInInspector] public bool persiguiendo;
    /// <summary>
    /// While set, actualizar_destino and nuevo_ruido refuse new destinations.
    /// resetear_despues_del_ataque clears it.
    /// </summary>
    [HideInInspector] public bool inmovil;

    Mirar_A mirar_a;

    FP_Joystick joystick;
    FP_Controller fp_controller;

    Pasos pasos;
    /// <summary>
    /// Time.time of the last footstep sound.
    /// </summary>
    float ultimoPaso;

    Agitacion agitacion;

    PuertaFinal puertaFinal;

    void Awake()
    {
        // The state components, agent and animator are looked up on this object. The player,
        // vision, input controllers, shake effect, final door and every Hueso are searched for
        // across the scene.
        nav_mesh_agent = GetComponent<NavMeshAgent>();
        EstadoPatrulla = GetComponent<EstadoPatrulla>();
        EstadoAlerta = GetComponent<EstadoAlerta>();
        EstadoPersecucion = GetComponent<EstadoPersecucion>();
        animator = GetComponent<Animator>();
        huesos = FindObjectsOfType<Hueso>();
        drag_rigidbody = GetComponent<DragRigidbody>();
        jugador = FindObjectOfType<Jugador>();
        vista_psicopata = FindObjectOfType<VistaPsicopata>();
        mirar_a = GetComponent<Mirar_A>();
        joystick = FindObjectOfType<FP_Joystick>();
        fp_controller = FindObjectOfType<FP_Controller>();
        pasos = GetComponent<Pasos>();
        agitacion = FindObjectOfType<Agitacion>();
        puertaFinal = FindObjectOfType<PuertaFinal>();
    }

    void Start()
    {
        // The patrol begins 40 seconds after start unless a door with iniciarPsicopata calls
        // despertar earlier. The voice loop starts at once but stays silent while resting.
        inicializar_variables_dependiendo_de_la_dificultad();
        en_reposo = true;
        Invoke("despertar", 40f);
        reproducir_voz();
    }

    private void OnDisable()
    {
        // Turns off the shake effect when this object is disabled.
        agitacion.activada = false;
    }

    //Este codigo controla cuando el psicopata hace sonidos

    void reproducir_voz()
    {
        // Muted states still reschedule, so the loop keeps running. Random.Range with ints yields
        // 5 to 9 seconds.
        if (atacando || desmayado || en_reposo)
        {
            Invoke("reproducir_voz", Random.Range(5, 10));
            return;
        }

        fuenteVoz.clip = voces[Random.Range(0, voces.Length)];
        fuenteVoz.volume = 0.2f;
        fuenteVoz.loop = false;
        fuenteVoz.Play();

        Invoke("reproducir_voz", Random.Range(5, 10));
    }

    //Estos son los difernetes modos que tiene el psicopata y que cambian su velocidad segun la dificultad

    void inicializar_variables_dependiendo_de_la_dificultad()
    {
        // A difficulty not listed here leaves all four active values at zero.
        switch (EstadoJuego.estadoJuego.dificultad)
        {
            case EstadoJuego.Dificultad.Facil:
                velocidadPatrulla = velocidadPatrullaF;
                velocidadPersecucion = velocidadPersecucionF;
                velocidadAlerta = velocidadAlertaF;
                tiempoDormir = tiempoDormirF;
                break;
            case EstadoJuego.Dificultad.Normal:
                velocidadPatrulla = velocidadPatrullaN;
                velocidadPersecucion = velocidadPersecucionN;
                velocidadAlerta = velocidadAlertaN;
                tiempoDormir = tiempoDormirN;
                break;
            case EstadoJuego.Dificultad.Dificil:
                velocidadPatrulla = velocidadPatrullaD;
                velocidadPersecucion = velocidadPersecucionD;
                velocidadAlerta = velocidadAlertaD;
                tiempoDormir = tiempoDormirD;
                break;
            case EstadoJuego.Dificultad.Extrema:
                velocidadPatrulla = velocidadPatrullaE;
                velocidadPersecucion = velocidadPersecucionE;
                velocidadAlerta = velocidadAlertaE;
                tiempoDormir = tiempoDormirE;
                break;
        }
    }

    public void despertar()
    {
        // Acts only while resting, so repeated calls from the timer and doors do not restart the
        // patrol.
        if (en_reposo)
            activar_estado(EstadoPatrulla);
    }

    public void atacar()
    {
        // An attack requires the psychopath to be awake, the player to be in sight, and the final
        // door to still be closed; otherwise the call does nothing.
        if (!desmayado && vista_psicopata.lo_ve() && !puertaFinal.abierta)
        {
            // Kills the player, stops movement and plays animator state 2 at normal speed. From
            // then on atacando blocks new destinations, noises, voice and footsteps until
            // resetear_despues_del_ataque runs.
            jugador.morir(true);

            detener();
            animator.speed = 1f;
            animator.SetInteger("Estado", 2);
            atacando = true;
            mirar_a.enabled = true;
            mirar_a.activado = true;
            AudioSource.PlayClipAtPoint(Sonidos.sonidos.psicopata_grito, transform.position, 0.7f);

        }
    }

    public void actualizar_destino(Vector3 destino, PersiguiendoA pa)
    {

        // The vision scale and persiguiendo are updated even when the destination itself is
        // refused below.
        switch (pa)
        {
            case PersiguiendoA.Jugador:
                vista_psicopata.ajustar_escala_de_vision(false);
                persiguiendo = true;
                break;
            case PersiguiendoA.Objeto:
                vista_psicopata.ajustar_escala_de_vision(false);
                persiguiendo = false;
                break;
            case PersiguiendoA.PuntoDeDestino:
                vista_psicopata.ajustar_escala_de_vision(true);
                persiguiendo = false;
                break;
        }

        // The destination is refused while the agent is off (ragdoll), immobile or attacking.
        // Accepting one also ends the resting state.
        if (nav_mesh_agent.isActiveAndEnabled && !inmovil && !atacando)
        {
            nav_mesh_agent.destination = destino;
            nav_mesh_agent.isStopped = false;
            destino_actual = destino;
            en_reposo = false;
        }
    }

    public void detener()
    {
        if (nav_mesh_agent.isActiveAndEnabled)
            nav_mesh_agent.isStopped = true;
    }

    public void reanudar()
    {
        if (nav_mesh_agent.isActiveAndEnabled)
            nav_mesh_agent.isStopped = false;
    }

    public bool en_destino()
    {
        // A disabled agent, as during ragdoll, counts as not arrived.
        if (!nav_mesh_agent.isActiveAndEnabled)
            return false;

        // pathPending is checked because remainingDistance is not yet valid while a new path is
        // still being computed.
        return nav_mesh_agent.remainingDistance <= nav_mesh_agent.stoppingDistance && !nav_mesh_agent.pathPending;
    }

    public void activar_estado(MonoBehaviour estado)
    {
        // On the first call there is no previous state. estado must not be null. Passing the
        // current state again disables and then re-enables it, which runs its OnDisable and
        // OnEnable again.
        if (estado_actual != null)
        {
            estado_actual.enabled = false;
        }
        estado_actual = estado;
        estado_actual.enabled = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Any trigger tagged Puerta must carry a Puerta component.
        if (other.gameObject.CompareTag("Puerta"))
        {
            abrir_puerta(other);
        }
    }

    //Este codigo controla cuando el psicopata abre la puerta

    void suspender_destino()
    {
        if (nav_mesh_agent.isActiveAndEnabled)
        {
            // Pauses for a door: it stops, keeps the current animator speed, and plays state 1 at
            // speed 1.8.
            detener();
            velocidad_anterior = animator.speed;
            animator.speed = 1.8f;
            animator.SetInteger("Estado", 1);
        }
    }

    void continuar_hacia_destino()
    {
        if (nav_mesh_agent.isActiveAndEnabled)
        {
            reanudar();
            animator.speed = velocidad_anterior;
            animator.SetInteger("Estado", 0);
        }
    }

    void abrir_puerta(Collider other)
    {
        Puerta puerta = other.gameObject.GetComponent<Puerta>();

        // Only closed doors are handled; an open door is walked through unchanged.
        if (!puerta.esta_abierta)
        {
            puerta.accion_general();
            suspender_destino();
            // The pause grows with agent speed. For example, at speed 2.5 the agent resumes after
            // 1 second.
            Invoke("continuar_hacia_destino", nav_mesh_agent.speed * 0.4f);
        }
    }

    //Este codigo hace que la velocidad del psicopata dependa del modo de busqueda

    public void inicializar_estado(Modo estado)
    {
        // Modo.Alerta has no case, so the speeds are left unchanged for it here. The animator
        // speed is 1.23 times the agent speed, so an agent speed of 2 gives 2.46.
        switch (estado)
        {
            case Modo.Patrulla:
                nav_mesh_agent.speed = velocidadPatrulla;
                animator.speed = velocidadPatrulla * 1.23f;
                break;
            case Modo.Persecucion:
                nav_mesh_agent.speed = velocidadPersecucion;
                animator.speed = velocidadPersecucion * 1.23f;
                break;
        }
    }

    //Este codigo hace que el psicopata reaccione cuando escucha un ruido

    public void nuevo_ruido(Transform tf, bool forzar = false)
    {
        // A noise within stopping distance of the current destination is ignored unless forzar is
        // set. For example, with a stopping distance of 1, a noise 0.5 away is skipped.
        if (Vector3.Distance(destino_actual, tf.position) > nav_mesh_agent.stoppingDistance || forzar)
            if (!inmovil && !atacando)
            {
                // Noise targets count as Objeto, so persiguiendo becomes false even in the middle
                // of a chase.
                actualizar_destino(tf.position, PersiguiendoA.Objeto);
                activar_estado(EstadoPersecucion);
            }
    }

    //Este codigo es del estado "Desmayado", que hace que el psicopata se desmaye y cae al piso

    public void ragdoll(bool estado)
    {
        // With estado true the body drops: animator and agent turn off, it becomes draggable and
        // every bone ragdolls. With estado false all of this is reversed.
        agitacion.activada = false;

        animator.enabled = !estado;
        nav_mesh_agent.enabled = !estado;
        desmayado = estado;
        drag_rigidbody.enabled = estado;
        for (int i = 0; i < huesos.Length; i++)
        {
            huesos[i].ragdoll(estado);
        }

        if (estado)
        {
            // Only falling starts the recovery coroutine.
            StartCoroutine(resetear_desmayo());
        }
    }

    public IEnumerator resetear_desmayo()
    {
        float tiempo_para_desaparecer = 3f;

        // The wait plus the 3-second fade makes the faint last tiempoDormir in total. For example,
        // 10 gives 7 seconds lying down and then 3 seconds fading.
        yield return new WaitForSeconds(tiempoDormir - tiempo_para_desaparecer);

        // Se desvanece, se levanta en el punto de patrulla más lejano del jugador y patrulla.
        yield return StartCoroutine(Desaparecer());
        // ragdoll(false) runs first so the agent is enabled again before Warp and before the
        // patrol state sets destinations, which actualizar_destino refuses on a disabled agent.
        ragdoll(false);
        resetear_posicion(obtener_punto_mas_lejano());
        activar_estado(EstadoPatrulla);
    }
    //Este codigo resetea su posicion

    public void resetear_posicion(Vector3 posicion)
    {
        // Warp teleports the agent instead of walking it there.
        nav_mesh_agent.Warp(posicion);
    }

    public void resetear_despues_del_ataque()
    {
        reanudar();       
        // en_reposo is set so that despertar below passes its check and enables the patrol state.
        en_reposo = true;
        // atacando must be false before despertar, or the patrol's first destination is refused.
        atacando = false;
        despertar();
        mirar_a.enabled = false;
        mirar_a.activado = false;
        inmovil = false;
    }

    float tiempo_entre_pasos()
    {
        // The interval is 0.8 divided by the current mode speed. Pursuit speed 4 gives a step
        // every 0.2 seconds, and patrol speed 2 gives one every 0.4 seconds.
        if (EstadoPersecucion.isActiveAndEnabled)
            return tiempoEntrePasos / velocidadPersecucion;
        else
            return tiempoEntrePasos / velocidadPatrulla;

    }
    void Update()
    {
        // Footsteps play only while moving freely: not attacking, fainted, resting or in alert.
        if (!atacando && !desmayado && !en_reposo && !EstadoAlerta.isActiveAndEnabled)
        {
            if (tiempo_entre_pasos() < Time.time - ultimoPaso)
            {
                pasos.PlayFootstepSounds(fuentePasos);
                ultimoPaso = Time.time;
            }
        }

        // The extra source plays only while the body is being dragged and the player is moving;
        // otherwise it is stopped.
        if (drag_rigidbody.esta_arrastrando && (joystick.enMovmiento || fp_controller.enMovimiento))
        {
            if (!fuenteExtra.isPlaying)
            {
                fuenteExtra.Play();
            }
        }
        else
        {
            fuenteExtra.Stop();
        }

    }

    Vector3 obtener_punto_mas_lejano()
    {
        // Needs at least one patrol point. It scans them all and keeps the one farthest from the
        // player; on a tie, the earlier point wins.
        Transform[] puntos = GetComponent<EstadoPatrulla>().puntos_de_camino;
        Vector3 punto_mas_lejano = puntos[0].position;

        for (int i = 0; i < puntos.Length; i++)
        {
            if (Vector3.Distance(jugador.transform.position, puntos[i].position) > Vector3.Distance(jugador.transform.position, punto_mas_lejano))
            {
                punto_mas_lejano = puntos[i].position;    
            }
        }

        return punto_mas_lejano;
    }

    public RaycastHit raycast_hit(Vector3 punto, LayerMask layer)
    {
        RaycastHit hit;
        // If nothing on the layer is hit, the returned hit is default and its transform is null.
        Physics.Linecast(ojos.position, punto, out hit, layer);
        return hit;
    }

    public string SuperficieTag()
    {
        // Traces from the eyes to a point 2 units below the body's origin on PisoAgente.
        // hit.transform is read directly, so a floor must be hit there.
        return raycast_hit(transform.position + new Vector3(0f,-2f,0f), LayerMask.GetMask("PisoAgente")).transform.tag;

    }

    private IEnumerator Desaparecer()
    {
        // All three meshes share one transparent material, so changing its colour fades them all
        // together.
        mesh_psicopata.material = psicopata_transparente;
        mesh_cuchillo.material = psicopata_transparente;
        mesh_gancho.material = psicopata_transparente;

        psicopata_transparente.color = Color.white;

        float timeStart = Time.time;
        float tiempo_a_desaparecer = 3f;
        float timeEnd = timeStart + tiempo_a_desaparecer;

        while (Time.time < timeEnd)
        {
            // normalTime runs from 0 to 1 over 3 seconds. At 1.5 seconds the alpha is 0.5.
            float normalTime = (Time.time - timeStart) / tiempo_a_desaparecer;
            psicopata_transparente.color = new Color(1f, 1f, 1f, Mathf.Lerp(1f, 0f, normalTime));
            mesh_psicopata.material = psicopata_transparente;
            mesh_cuchillo.material = psicopata_transparente;
            mesh_gancho.material = psicopata_transparente;

            yield return new WaitForFixedUpdate();
        }
        // The diffuse material is restored after the fade. resetear_desmayo then performs the
        // respawn.
        mesh_psicopata.material = psicopata_difuso;
        mesh_cuchillo.material = psicopata_difuso;
        mesh_gancho.material = psicopata_difuso;
    }

    

    /// <summary>
    /// Speed modes for inicializar_estado; only Patrulla and Persecucion change speed there.
    /// </summary>
    public enum Modo
    {
        Patrulla,
        Persecucion,
        Alerta
    }

    /// <summary>
    /// The target kind passed to actualizar_destino. It decides persiguiendo and the vision scale.
    /// </summary>
    public enum PersiguiendoA
    {
        Jugador,
        Objeto,
        PuntoDeDestino
    }

}
