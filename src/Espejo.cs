using UnityEngine;

/// <summary>
/// Script que está asignado a los espejos.
/// Los espejos se pueden romper cuando el martillo está en la cartera;
/// al romperse, sus vidrios caen al piso.
/// </summary>
public class Espejo : Elemento
{
    // Los vidrios de los espejos que al romperse caen.
    public Rigidbody[] vidrios;

    // Fuente de sonido que se reproduce cuando el espejo se rompe.
    private AudioSource fuente_de_sonido;
    private BoxCollider box_collider; // El BoxCollider del espejo.

    private bool es_rompible;

    [HideInInspector]
    /// <summary>
    /// Se activa cuando el espejo se rompe.
    /// </summary>
    public bool ya_esta_roto;

    protected override void Awake()
    {
        base.Awake();
        box_collider = GetComponent<BoxCollider>();
    }

    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// The action is recomputed every frame; once broken it stays SinAccion.
    /// </summary>
    private void Update()
    {
        // Si el espejo no se ha roto y el martillo está en la cartera, se puede romper, si no
        // no se puede romper.
        if (Cartera.cartera.contiene<Martillo>() && !ya_esta_roto)
        {
            asignar_accion(Accion.Romper, true);
        }
        else
        {
            asignar_accion(Accion.SinAccion, true);
        }
    }

    public override void accion_general()
    {
        // Metodo para romper el espejo.
        if (!ya_esta_roto)
        {
            // Activar las físicas de cada vidrio para que caigan al piso
            for (int i = 0; i < vidrios.Length; i++)
            {
                vidrios[i].isKinematic = false;
                vidrios[i].useGravity = true;
                // Each piece spins randomly between -1 and 1 on x and y, always -3 on z.
                vidrios[i].angularVelocity = new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), -3f);
            }

            if (fuente_de_sonido != null)
            {
                fuente_de_sonido.Play();
            }

            // Without its collider the broken mirror can no longer be hit by rays.
            box_collider.enabled = false;

            // This flag makes breaking happen only once.
            ya_esta_roto = true;

            // Sonido de romper vidrio.
            AudioSource.PlayClipAtPoint(Sonidos.sonidos.romper_vidrio, transform.position, 0.2f);
        }
    }
}
