/*
 * Builds the whole house scene from code. Every object is created under one inactive root, given
 * its colliders, rigidbodies and game scripts, and wired to the others through public fields
 * before any of them runs. Unity defers each script's Awake on an inactive hierarchy until Activar
 * turns the root on, so Jugador's FindObjectOfType calls in Awake find the psychopath even though
 * it is built after the player. Construir calls the builders in a fixed order, because later
 * pieces read fields filled by earlier ones.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part of loading a scene: lays out the house in code, under an inactive root, with
/// the game's own scripts joined as the scene would join them. Activar then wakes them all at once.
/// Each piece can also be built alone under another root.
/// </summary>
public class Casa
{
    /// <summary>
    /// Root of everything Construir makes; it stays inactive until Activar.
    /// </summary>
    public GameObject raiz;
    public EstadoJuego estadoJuego;
    public EstadoEscena estadoEscena;
    public Jugador jugador;
    public Camara camara;
    public Controlador controlador;
    public UI_Canvas interfaz;
    public Psicopata psicopata;
    public Hueso hueso;
    /// <summary>
    /// The four patrol corners, also handed to EstadoPatrulla.
    /// </summary>
    public Transform[] puntos;
    public GameObject piso;
    public Martillo martillo;
    public Espejo espejo;
    public Puerta puerta;
    public PuertaFinal puertaFinal;

    /// <summary>A new empty scene: an inactive root, with the engine's state cleared.</summary>
    public static GameObject Raiz()
    {
        Engine.Reset();
        var raiz = new GameObject("Escena");
        // Deactivated before anything is added, so every script added under it waits for Activar
        // before its Awake runs.
        raiz.SetActive(false);
        return raiz;
    }

    /// <summary>An object placed under its parent before any component is added, as in a scene.</summary>
    public static GameObject Nuevo(Transform padre, string nombre, Vector3 posicion, string capa = "Default", string etiqueta = "Untagged")
    {
        // Layer and tag are looked up by name; the defaults are Unity's built-in Default layer and
        // Untagged tag.
        var go = new GameObject(nombre) { layer = LayerMask.NameToLayer(capa), tag = etiqueta };
        // The parent is set first and the position afterwards, so posicion is always a world
        // position, whatever the parent's place.
        go.transform.parent = padre;
        go.transform.position = posicion;
        return go;
    }

    public static BoxCollider Caja(GameObject go, Vector3 tamano, bool trigger = false)
    {
        BoxCollider caja = go.AddComponent<BoxCollider>();
        caja.size = tamano;
        caja.isTrigger = trigger;
        return caja;
    }

    /// <summary>
    /// Kinematic bodies get no gravity and free ones do; the default leaves the body still where it
    /// was placed.
    /// </summary>
    public static Rigidbody Cuerpo(GameObject go, bool cinematico = true)
    {
        Rigidbody rb = go.AddComponent<Rigidbody>();
        rb.isKinematic = cinematico;
        rb.useGravity = !cinematico;
        return rb;
    }

    /// <summary>
    /// A one-second mono clip: 44100 samples at 44100 Hz, created whole rather than streamed.
    /// </summary>
    public static AudioClip Clip(string nombre) => AudioClip.Create(nombre, 44100, 1, 44100, false);

    /// <summary>
    /// Two clips, nombre_1 and nombre_2, so scripts that pick one at random, such as Pasos, get a
    /// non-empty array.
    /// </summary>
    static AudioClip[] Clips(string nombre) => new[] { Clip(nombre + "_1"), Clip(nombre + "_2") };

    /// <summary>The house: dificultad 0..3 as the menu gives it, or null for the game's default.</summary>
    public static Casa Construir(int? dificultad = null, bool bloqueos = false, bool crujen = false, string codigo = "")
    {
        var casa = new Casa { raiz = Raiz() };
        Transform r = casa.raiz.transform;

        casa.estadoJuego = Nuevo(r, "EstadoJuego", Vector3.zero).AddComponent<EstadoJuego>();
        // Options are set only when a difficulty is given; with null, EstadoJuego keeps its own
        // defaults and bloqueos, crujen and codigo are ignored.
        if (dificultad.HasValue) casa.estadoJuego.EstablecerOpciones(dificultad.Value, bloqueos, crujen, codigo);
        Sonidos(r);
        // The interface must exist before the player, because Jugador parents the controller's
        // icon images to interfaz.
        casa.interfaz = Interfaz(r);
        // The music's AudioSource lives on its own sibling object, not on Musica's.
        Nuevo(r, "Musica", Vector3.zero).AddComponent<Musica>().fuente = Nuevo(r, "Fuente", Vector3.zero).AddComponent<AudioSource>();

        casa.piso = Nuevo(r, "Piso", new Vector3(0, -0.05f, 0), "PisoAgente", "Piso");
        // The box is 0.1 high and centred at y -0.05, so its top surface lies exactly at y 0.
        Caja(casa.piso, new Vector3(60, 0.1f, 60));

        // The player comes before the psychopath, because Psicopata points Mirar_A at
        // jugador.transform.
        casa.Jugador(r, new Vector3(0, 1, 0));
        casa.Psicopata(r, new Vector3(2.8f, 0, 14));

        // Built before EstadoEscena, which lists this hammer as its only martillo; Cuerpo's
        // kinematic default keeps it at 1.6 m where placed.
        casa.martillo = Nuevo(r, "Martillo", new Vector3(0, 1.6f, 2), "Elemento").AddComponent<Martillo>();
        Caja(casa.martillo.gameObject, new Vector3(0.3f, 0.3f, 0.3f));
        Cuerpo(casa.martillo.gameObject);

        // The generic builder is called with Espejo itself; the mirror sits 3 units along x from
        // the player, at the camera's height of 1.65.
        casa.espejo = Espejo<Espejo>(r, new Vector3(3, 1.65f, 0));
        casa.puerta = Puerta(r, new Vector3(-4, 1, 6));
        casa.PuertaFinal(r, new Vector3(-4, 1, -6));
        casa.EstadoEscena(r);
        return casa;
    }

    public void Activar()
    {
        // Wakes every script under the root in one pass, after all wiring is done.
        raiz.SetActive(true);
    }

    static void Sonidos(Transform r)
    {
        // The clip fields are filled right after AddComponent, before Sonidos.Awake publishes the
        // instance at activation.
        Sonidos s = Nuevo(r, "Sonidos", Vector3.zero).AddComponent<Sonidos>();
        s.abrir_puerta = Clips("abrir_puerta");
        s.abrir_puerta_de_metal = Clip("abrir_puerta_de_metal");
        s.agarrar_objeto = Clip("agarrar_objeto");
        s.atravesar_agujero = Clip("atravesar_agujero");
        s.caida_botella = Clip("caida_botella");
        s.caida_objeto = Clips("caida_objeto");
        s.camara_beep_beep = Clip("camara_beep_beep");
        s.cerrar_puerta = Clip("cerrar_puerta");
        s.escopeta_disparo = Clip("escopeta_disparo");
        s.piso_cruje = Clips("piso_cruje");
        s.psicopata_grito = Clip("psicopata_grito");
        s.romper_vidrio = Clip("romper_vidrio");
        s.suspenso_3 = Clip("suspenso_3");
    }

    static UI_Canvas Interfaz(Transform r)
    {
        GameObject ui = Nuevo(r, "Interfaz", Vector3.zero);
        UI_Canvas canvas = ui.AddComponent<UI_Canvas>();
        canvas.parpado = Nuevo(ui.transform, "Parpado", Vector3.zero);
        canvas.parpado.AddComponent<Animator>();
        canvas.punto = Nuevo(ui.transform, "Punto", Vector3.zero);
        canvas.controles_de_movimiento = Nuevo(ui.transform, "Controles", Vector3.zero);
        // Joystick and Soltar sit under controles_de_movimiento, so one SetActive in
        // UI_Canvas.estado_ui_de_movimiento hides or shows both.
        Nuevo(canvas.controles_de_movimiento.transform, "Joystick", Vector3.zero).AddComponent<FP_Joystick>();
        Nuevo(canvas.controles_de_movimiento.transform, "Soltar", Vector3.zero).AddComponent<Soltar>();
        ui.AddComponent<Parpadeo>();
        AvisoPsicopataDespierte aviso = ui.AddComponent<AvisoPsicopataDespierte>();
        aviso.aviso = Nuevo(ui.transform, "Aviso", Vector3.zero);
        // The warning starts hidden; AvisoPsicopataDespierte.Activar shows it for three seconds.
        aviso.aviso.SetActive(false);
        return canvas;
    }

    void Jugador(Transform r, Vector3 posicion)
    {
        GameObject go = Nuevo(r, "Jugador", posicion, "Jugador", "Jugador");
        // The box is 2 high and centred on the object, so with posicion y 1 it spans y 0 to 2 and
        // stands on the floor's top.
        Caja(go, new Vector3(0.6f, 2, 0.6f));
        go.AddComponent<FP_Controller>();
        go.AddComponent<Cartera>();
        jugador = go.AddComponent<Jugador>();

        // Head and camera sit 0.65 above the centre, at y 1.65 for the default spawn. The camera
        // is placed at the head's position, so its localPosition, which Agitacion records in Awake
        // as its rest place, is zero.
        GameObject cabeza = Nuevo(go.transform, "Cabeza", posicion + new Vector3(0, 0.65f, 0));
        cabeza.AddComponent<SeguirCharacter>();
        GameObject cam = Nuevo(cabeza.transform, "Camara", cabeza.transform.position);
        camara = cam.AddComponent<Camara>();
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        cam.AddComponent<FP_CameraLook>();
        cam.AddComponent<Agitacion>();
        cam.AddComponent<Vista>().distancia_minima = 3f;

        GameObject manos = Nuevo(cam.transform, "ObjetosEnMano", cam.transform.position);
        // Sixteen hand models, each with an Animator, exist before ObjetosEnMano is added.
        for (int i = 0; i < 16; i++)
            Nuevo(manos.transform, "Modelo " + i, cam.transform.position).AddComponent<Animator>();
        manos.AddComponent<ObjetosEnMano>();

        controlador = cam.AddComponent<Controlador>();
        // The order must follow Elemento.Accion (SinAccion, Agarrar, Romper), since an action's
        // number is its icon's index.
        controlador.iconos = new[] { new Sprite { name = "SinAccion" }, new Sprite { name = "Agarrar" }, new Sprite { name = "Romper" } };
        // The three images are parented to interfaz, which is why Interfaz runs first.
        controlador.imagenPrincipal = Nuevo(interfaz.transform, "Icono", Vector3.zero).AddComponent<Image>();
        controlador.imagenInferior = Nuevo(interfaz.transform, "EnMano", Vector3.zero).AddComponent<Image>();
        controlador.imagenSuperiorIzquierda = Nuevo(interfaz.transform, "Hora", Vector3.zero).AddComponent<Image>();
    }

    void Psicopata(Transform r, Vector3 posicion)
    {
        puntos = new Transform[4];
        // Corners of a 16 by 16 square round the origin, on the floor.
        Vector3[] lugares = { new Vector3(8, 0, 8), new Vector3(-8, 0, 8), new Vector3(8, 0, -8), new Vector3(-8, 0, -8) };
        for (int i = 0; i < puntos.Length; i++)
            puntos[i] = Nuevo(r, "Punto " + i, lugares[i]).transform;

        GameObject go = Nuevo(r, "Psicopata", posicion);
        // The trigger box is raised by 1, so it spans from the feet at y 0 to two units up.
        Caja(go, new Vector3(0.6f, 2, 0.6f), true).center = new Vector3(0, 1, 0);
        NavMeshAgent agente = go.AddComponent<NavMeshAgent>();
        agente.stoppingDistance = 0.5f;
        go.AddComponent<Animator>();
        EstadoPatrulla patrulla = go.AddComponent<EstadoPatrulla>();
        patrulla.puntos_de_camino = puntos;
        // All three state scripts start disabled; with none enabled, Program reports the
        // psychopath as Reposo.
        patrulla.enabled = false;
        go.AddComponent<EstadoAlerta>().enabled = false;
        go.AddComponent<EstadoPersecucion>().enabled = false;

        psicopata = go.AddComponent<Psicopata>();
        // Each tuple line sets one suffix's patrol, chase and alert speeds and sleep time. Down
        // the lines, patrol speed rises from 1 to 2.5 and chase from 3 to 5, while alert speed
        // falls from 1.5 to 0.8 and sleep time from 20 to 8.
        Psicopata p = psicopata;
        (p.velocidadPatrullaF, p.velocidadPersecucionF, p.velocidadAlertaF, p.tiempoDormirF) = (1f, 3f, 1.5f, 20f);
        (p.velocidadPatrullaN, p.velocidadPersecucionN, p.velocidadAlertaN, p.tiempoDormirN) = (1.5f, 3.5f, 1.2f, 15f);
        (p.velocidadPatrullaD, p.velocidadPersecucionD, p.velocidadAlertaD, p.tiempoDormirD) = (2f, 4f, 1f, 12f);
        (p.velocidadPatrullaE, p.velocidadPersecucionE, p.velocidadAlertaE, p.tiempoDormirE) = (2.5f, 5f, 0.8f, 8f);
        p.ojos = Nuevo(go.transform, "Ojos", posicion + new Vector3(0, 1.7f, 0)).transform;
        p.psicopata_difuso = new Material { name = "Difuso" };
        p.psicopata_transparente = new Material { name = "Transparente" };
        p.voces = Clips("voz");
        p.fuenteVoz = go.AddComponent<AudioSource>();
        p.fuenteExtra = go.AddComponent<AudioSource>();
        p.fuentePasos = go.AddComponent<AudioSource>();
        p.mesh_psicopata = Nuevo(go.transform, "Cuerpo", posicion).AddComponent<SkinnedMeshRenderer>();
        p.mesh_cuchillo = Nuevo(go.transform, "Cuchillo", posicion).AddComponent<MeshRenderer>();
        p.mesh_gancho = Nuevo(go.transform, "Gancho", posicion).AddComponent<MeshRenderer>();
        // Jugador.despertar puts the player here after each death; its y of 1 matches the player's
        // spawn height.
        p.punto_sotano = Nuevo(r, "Sotano", new Vector3(-10, 1, -10)).transform;

        GameObject vista = Nuevo(go.transform, "VistaPsicopata", posicion + new Vector3(0, 1, 4));
        vista.transform.localScale = new Vector3(1.35f, 2, 8);
        vista.AddComponent<MeshCollider>().isTrigger = true;
        CapsuleCollider capsula = vista.AddComponent<CapsuleCollider>();
        capsula.isTrigger = true;
        capsula.enabled = false;
        vista.AddComponent<VistaPsicopata>();

        // The grabbable bone has layer and tag Hueso and is kinematic by default.
        GameObject torso = Nuevo(go.transform, "Torso", posicion + new Vector3(0, 1.2f, 0), "Hueso", "Hueso");
        Caja(torso, new Vector3(0.5f, 0.6f, 0.3f));
        Cuerpo(torso);
        hueso = torso.AddComponent<Hueso>();
        torso.AddComponent<DispararRigidbody>();

        // Disabled, so its Update never pulls a held bone toward the camera.
        go.AddComponent<DragRigidbody>().enabled = false;
        Pasos pasos = go.AddComponent<Pasos>();
        // Pasos picks from pasos_escalera when SuperficieTag is Escalera, otherwise from
        // pasos_piso, so both arrays must be non-empty.
        pasos.pasos_piso = Clips("paso_piso");
        pasos.pasos_escalera = Clips("paso_escalera");
        Mirar_A mirar = go.AddComponent<Mirar_A>();
        mirar.tipo = Mirar_A.Tipo.Suave;
        // Reads jugador, so Jugador must have run first.
        mirar.objetivo = jugador.transform;
        mirar.enabled = false;
    }

    /// <summary>
    /// Generic, so subclasses such as Cuadro get the same build. The object is named after the
    /// type, and its single glass pane is a kinematic child body.
    /// </summary>
    public static T Espejo<T>(Transform r, Vector3 posicion) where T : Espejo
    {
        GameObject go = Nuevo(r, typeof(T).Name, posicion, "Elemento");
        Caja(go, new Vector3(0.1f, 1, 1));
        T espejo = go.AddComponent<T>();
        espejo.vidrios = new[] { Cuerpo(Nuevo(go.transform, "Vidrio", posicion)) };
        return espejo;
    }

    public static Puerta Puerta(Transform r, Vector3 posicion)
    {
        GameObject marco = Nuevo(r, "Marco", posicion);
        marco.AddComponent<Animator>();
        GameObject go = Nuevo(marco.transform, "Puerta", posicion, "Elemento", "Puerta");
        Caja(go, new Vector3(1, 2, 0.1f));
        return go.AddComponent<Puerta>();
    }

    /// <summary>
    /// The end camera is built inactive, so CamaraFinal.Final can later disable the player's Camera
    /// and switch this one on. Of the door's extra objects, PsicopataFinal and SalaCerrada start
    /// hidden.
    /// </summary>
    void PuertaFinal(Transform r, Vector3 posicion)
    {
        GameObject final = Nuevo(r, "CamaraFinal", Vector3.zero);
        CamaraFinal camaraFinal = final.AddComponent<CamaraFinal>();
        camaraFinal.camara = Nuevo(final.transform, "Camara del final", posicion);
        camaraFinal.camara.AddComponent<Camera>();
        camaraFinal.camara.SetActive(false);

        GameObject go = Nuevo(r, "PuertaFinal", posicion, "Elemento");
        Caja(go, new Vector3(1, 2, 0.1f));
        go.AddComponent<Animator>();
        puertaFinal = go.AddComponent<PuertaFinal>();
        puertaFinal.mujer_en_la_cama = Nuevo(r, "Mujer", posicion);
        puertaFinal.traba_con_electricidad = Nuevo(r, "TrabaElectrica", posicion);
        puertaFinal.candado_rojo = Nuevo(r, "CandadoRojo", posicion);
        puertaFinal.psicopataFinal = Nuevo(r, "PsicopataFinal", posicion);
        puertaFinal.psicopataFinal.SetActive(false);
        puertaFinal.puertaDeSalaAbierta = Nuevo(r, "SalaAbierta", posicion);
        puertaFinal.puertaDeSalaCerrada = Nuevo(r, "SalaCerrada", posicion);
        puertaFinal.puertaDeSalaCerrada.SetActive(false);
    }

    void EstadoEscena(Transform r)
    {
        // Item makes a bare named object at the origin under the root; each scene list gets
        // exactly one.
        GameObject Item(string nombre) => Nuevo(r, nombre, Vector3.zero);
        estadoEscena = Nuevo(r, "EstadoEscena", Vector3.zero).AddComponent<EstadoEscena>();
        EstadoEscena e = estadoEscena;
        e.pinzas = new[] { Item("Pinza") };
        // The real hammer, so the scene state and casa.martillo refer to the same object.
        e.martillos = new[] { martillo.gameObject };
        e.tenazas = new[] { Item("Tenaza") };
        e.codigos = new[] { Item("Codigo") };
        e.llavesOxidadas = new[] { Item("LlaveOxidada") };
        (e.soplete, e.llaveRoja, e.llaveAzul, e.cajaDeMadera) = (Item("Soplete"), Item("LlaveRoja"), Item("LlaveAzul"), Item("CajaDeMadera"));
        (e.electricidad, e.madera, e.candadoRojo) = (Item("Electricidad"), Item("Madera"), Item("CandadoRojo"));
        (e.candadoAzul, e.soga, e.tubo) = (Item("CandadoAzul"), Item("Soga"), Item("Tubo"));
    }
}
