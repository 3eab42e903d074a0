using UnityEngine;

/// <summary>
/// Script asignado al psicópata, activo solo mientras está desmayado (ver Psicopata.ragdoll).
/// Mientras el jugador agarra un hueso, lo jala hacia un punto delante de la cámara.
/// </summary>
public class DragRigidbody : MonoBehaviour
{
    // Lo activa el hueso al agarrarlo y lo desactiva al soltarlo.
    [HideInInspector] public bool arrastrar;
    [HideInInspector] public bool esta_arrastrando;

    // Distancia delante de la cámara a la que se lleva el hueso, y rapidez con la que se jala.
    float distancia = 1.5f;
    float fuerza = 10f;

    Camara camara;

    void Awake()
    {
        camara = FindObjectOfType<Camara>();
    }

    void Update()
    {
        esta_arrastrando = arrastrar && Cartera.cartera.hueso_en_mano != null;

        if (esta_arrastrando)
        {
            Rigidbody hueso = Cartera.cartera.hueso_en_mano.GetComponent<Rigidbody>();
            Vector3 punto = camara.transform.position + camara.transform.forward * distancia;
            hueso.velocity = (punto - hueso.transform.position) * fuerza;
        }
    }

    void OnDisable()
    {
        esta_arrastrando = false;
    }
}
