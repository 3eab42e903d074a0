using UnityEngine;

/// <summary>
/// Picking it up also requires the painting in cuadro to be broken.
/// </summary>
public class Escopeta : Arma
{
    // Cuadro que tiene que estar roto para poder agarrar la escopeta.
    public Cuadro cuadro;

    Camara camara;
    Jugador jugador;
    AudioSource audioSource;

    protected override void Awake()
    {
        base.Awake();

        camara = FindObjectOfType<Camara>();
        jugador = FindObjectOfType<Jugador>();
        // The shot sound plays on the camera's AudioSource.
        audioSource = camara.GetComponent<AudioSource>();
    }

    protected override void Start()
    {
        base.Start();

        asignar_accion(Accion.Agarrar, true);
    }

    public override void accion_general()
    {
        // While the painting is intact, the grab action does nothing.
        if (cuadro.ya_esta_roto)
        {
            base.accion_general();

            ObjetosEnMano.activar_elemento(ObjetosEnMano.escopeta, "E_Escopeta");
            Cartera.cartera.arma_en_mano = this;
        }

    }

    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        base.accion_secundaria(expulsarHaciaAdelante);
        // Al soltar la escopeta ya no hay arma en mano.
        Cartera.cartera.arma_en_mano = null;
    }

    public override void disparar()
    {
        // Solo podemos disparar con la escopeta cuando se haya 
        // cargado previamente. Cuando esté
        // descargada no podemos disparar.
        if (cargada)
        {
            // Disparar con la escopeta consiste en tirar un rayo:
            // si el rayo toca al psicópata,
            // se activa su ragdoll,
            // y los huesos del psicópata
            // salen disparados.
            RaycastHit hit = new RaycastHit();
            // The result is not checked here; hit.collider stays null when nothing is hit, which
            // the next test relies on. The nearest collider on these layers stops the ray.
            Physics.Raycast(camara.transform.position, camara.transform.forward, out hit, 100.0f, LayerMask.GetMask("Hueso", "Elemento", "RealTimeLight"));

            // Si el rayo hace colisión con algo,
            if (hit.collider && !jugador.muerto)
            {
                if (hit.transform.gameObject.CompareTag("Hueso"))
                {
                    // disparamos el hueso hacia una dirección específica.
                    // dicha dirección es el mismo rayo de la cámara.
                    psicopata.ragdoll(true);
                    // The impact point is passed as the bone position.
                    hit.transform.GetComponent<DispararRigidbody>().disparar(camara.transform.position, camara.transform.forward, 1.5f, hit.point);

                    // El aviso de psicópata despierte.
                    FindObjectOfType<AvisoPsicopataDespierte>().Activar();
                }
                // si el rayo hace colisión a un gancho del ultimo cuarto,
                else if (hit.transform.gameObject.CompareTag("Gancho"))
                {
                    // destruimos el gancho, para que caiga al piso.
                    hit.transform.GetComponent<Gancho>().destruir();
                }
                else if (hit.transform.gameObject.CompareTag("CamaraDeVigilancia"))
                {
                    hit.transform.GetComponent<CamaraDeVigilancia>().romper();
                }
            }

            // Sound and unloading happen even when nothing was hit or the player is dead.
            audioSource.clip = Sonidos.sonidos.escopeta_disparo;
            audioSource.volume = 0.4f;
            audioSource.Play();

            ObjetosEnMano.activar_elemento(ObjetosEnMano.escopeta, "D_Escopeta");
            // Another shot needs asignar_cartucho first.
            cargada = false; // descargamos la escopeta.
        }
    }

    public void asignar_cartucho()
    {
        cargada = true;
    }
}
