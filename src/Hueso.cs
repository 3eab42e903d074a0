using UnityEngine;

/// <summary>
/// Script que está asignado a los huesos del psicópata.
/// Cuando el psicópata está desmayado, los huesos de tipo Agarrable
/// se pueden agarrar con la mano y arrastrar.
/// </summary>
public class Hueso : Elemento
{
    // El hueso puede ser un hueso cualquiera que se pueda agarrar o un hueso que no se pueda agarrar.
    public Tipo tipo;

    // Psicopata.
    private Psicopata psicopata;

    // Rigidbody del hueso.
    private Rigidbody rb;

    // Collider del hueso.
    private Collider cl;
    // Rotación del hueso.
    private Vector3 rotacion;

    protected override void Awake()
    {
        base.Awake();

        // Obtenemos el psicópata.
        psicopata = FindObjectOfType<Psicopata>();
        rb = GetComponent<Rigidbody>();
        cl = GetComponent<Collider>();
    }

    protected override void Start()
    {
        base.Start();
        // Read in Start, after Awake, so this is the starting local rotation before any ragdoll;
        // ragdoll(false) restores it.
        rotacion = transform.localEulerAngles;
    }

    /// <summary>
    /// When the bone cannot be grabbed, accion_secundaria runs every frame, so a held bone is
    /// dropped as soon as the psychopath stops being fainted.
    /// </summary>
    private void Update()
    {
        // Este hueso puede agarrarse solo cuando:
        // - Se ha desmayado el psicópata.
        // - Es del tipo Agarrable.
        if (psicopata.desmayado && tipo == Tipo.Agarrable)
        {
            asignar_accion(Accion.Agarrar, true);
        }
        else
        {
            asignar_accion(Accion.SinAccion, false);
            accion_secundaria(true);
        }
    }

    /// <summary>
    /// Esta función es llamada por otros scripts para activar o desactivar las físicas del hueso.
    /// </summary>
    /// <param name="estado"></param>
    public void ragdoll(bool estado)
    {
        // Physics on means non-kinematic with gravity; off means kinematic without gravity.
        rb.isKinematic = !estado;
        rb.useGravity = estado;
        // Si las físicas no se activan, hay que poner la rotación original del hueso, porque cuando el ragdoll se habilitó, estás pueden cambiar.
        // Por consiguiente, hay que reubicar la rotación original.
        if(!estado)
        {
            // Only rotation is restored; the position stays where the ragdoll left it.
            transform.localEulerAngles = rotacion;
        }
    }

    public override void accion_general()
    {
        // Si hay algo en la mano, lo soltamos antes de agarrar el hueso.
        if (Cartera.cartera.contiene_algo())
        {
            // Releasing first keeps only one thing in hand.
            Cartera.cartera.obtener_contenido().accion_secundaria(false);
        }
        agarrarse();
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        // Si el hueso que tenemos en la mano es este,
        // lo soltamos.
        if (Cartera.cartera.hueso_en_mano != null && Cartera.cartera.hueso_en_mano == this)
        {
            soltarse();
        }
    }

    private void agarrarse()
    {
        // Este hueso encarnado en el psicópata
        // es arrastrado, y lo agarramos con la mano.
        Cartera.cartera.hueso_en_mano = this;
        psicopata.drag_rigidbody.arrastrar = true;

        ObjetosEnMano.activar_elemento(ObjetosEnMano.agarrar, "E_Agarrar");
    }

    private void soltarse()
    {
        Cartera.cartera.hueso_en_mano = null;
        psicopata.drag_rigidbody.arrastrar = false; // El hueso ya no es arrastrado por la física del psicópata.
        ObjetosEnMano.vaciar_manos();
    }

    public void aplicar_fuerza(Vector3 direccion)
    {
        // Activamos el ragdoll del psicópata y le damos
        // una velocidad al hueso en la dirección indicada.
        psicopata.ragdoll(true);
        // The velocity is replaced, not added to; a unit direction gives 1.7 units per second.
        rb.velocity = direccion * 1.7f;
    }

    public enum Tipo { Agarrable, No_Agarrable }
}
