/*
 * Runs the crawl-through passage between two points. Within 2 units the player gets the grab
 * action, and using it moves the player to the opposite point while the camera plays its pass
 * animation and a sound. If the psychopath is chasing, the point the player left becomes a forced
 * noise target.
 */
using UnityEngine;

public class Pasadiso : Elemento
{
    private Jugador jugador;
    private Psicopata psicopata;
    public GameObject camara;
    public Transform punto_1;
    public Transform punto_2;
    private Animator animator_camara;
    [HideInInspector] public bool con_electricidad;
    private AudioSource audioSource;


    protected override void Awake()
    {
        base.Awake();

        jugador = FindObjectOfType<Jugador>();

        animator_camara = camara.GetComponent<Animator>();
        psicopata = FindObjectOfType<Psicopata>();

        audioSource = FindObjectOfType<Camara>().GetComponent<AudioSource>();
    }
    protected override void Start()
    {
        base.Start();
    }

    void Update()
    {
        if (Vector3.Distance(jugador.transform.position, transform.position) > 2f)
        {
            asignar_accion(Accion.SinAccion, true);
        }
        else
        {
            asignar_accion(Accion.Agarrar, true);
        }
    }

    public override void accion_general()
    {
        // abajo is true when the player is nearer punto_2. In that case the player goes to punto_1
        // and the noise marks punto_2; otherwise the two are reversed.
        bool abajo = Vector3.Distance(jugador.transform.position, punto_1.position) > Vector3.Distance(jugador.transform.position, punto_2.position);

        if (psicopata.persiguiendo)
        {
            psicopata.nuevo_ruido(abajo ? punto_2 : punto_1, true);
        }

        jugador.lerp(abajo ? punto_1 : punto_2, 3f);

        animator_camara.enabled = true;
        // Rebind resets the camera animator so Pasar starts from its first frame. desactivar turns
        // the animator off again after 1.5 seconds.
        animator_camara.Rebind();

        animator_camara.Play("Pasar");

        Invoke("desactivar", 1.5f);

        audioSource.clip = Sonidos.sonidos.atravesar_agujero;
        audioSource.volume = 0.2f;
        audioSource.loop = false;
        audioSource.Play();
    }

    void desactivar()
    {
        animator_camara.Rebind();
        animator_camara.enabled = false;
    }

    void electrocutar()
    {
        jugador.electrocutar();
    }
}
