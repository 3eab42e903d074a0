using System.Collections;
using UnityEngine;

/// <summary>
/// En el estado patrulla le pasamos los objetos que se guardan en el array puntos_de_camino al contexto (psicópata)
/// para que dicho contexto camine hasta el punto o posición del objeto y cuando llegue a la posición deseada
/// le enviara la solicitud de el estado alerta.
/// </summary>
public class EstadoPatrulla : MonoBehaviour
{
    private Psicopata psicopata;
    private Animator animator;
    private Coroutine patrullar;

    private Transform destino_actual;
    private int index_destino_actual;
        
    // Esto le va a permitir colocar en el inspector los objetos que queremos que sigan al contexto (psicópata).
    public Transform[] puntos_de_camino;

    private void Awake()
    {
        psicopata = GetComponent<Psicopata>();
        animator = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        if (patrullar != null)
        {
            StopCoroutine(patrullar);
        }
        // Restarting on each enable picks a new destination each time patrol is entered.
        patrullar = StartCoroutine(Patrullar());
    }

    private void OnDisable()
    {
        if (patrullar != null)
        {
            StopCoroutine(patrullar);
        }
    }

    /// <summary>
    /// Pick a destination, pick again if already there, then wait frame by frame until arrival and
    /// switch to alert.
    /// </summary>
    private IEnumerator Patrullar()
    {
        psicopata.inicializar_estado(Psicopata.Modo.Patrulla);

        // Nos aseguramos que nuestro psicópata no esté detenido.
        psicopata.reanudar();
        // Establecemos un estado patrullando en el psicopata
        animator.SetInteger("Estado", 0);

        // Establecemos el destino inicial
        actualizar_destino();

        // Y actualizamos el destino si es que ya se llegó en el lugar previo.
        if (psicopata.en_destino())
        {
            actualizar_destino();
            yield return null;
        }

        while (!psicopata.en_destino())
        {
            yield return null;
        }
        psicopata.activar_estado(psicopata.EstadoAlerta);
    }

    /// <summary>
    /// Actualiza el destino en el que el psicopata tiene que ir desde el array puntos_de_camino.
    /// </summary>
    private void actualizar_destino()
    {
        // Tomamos un punto aleatorio y obtenemos su posición.
        int index = Random.Range(1, puntos_de_camino.Length);
        destino_actual = puntos_de_camino[index];
        psicopata.actualizar_destino(destino_actual.position, Psicopata.PersiguiendoA.PuntoDeDestino);
        // Guardamos el destino actual en el indice 0, asi no se vuelve a elegir en la siguiente actualización,
        // ya que el punto aleatorio se toma desde el indice 1.
        puntos_de_camino[index] = puntos_de_camino[0];
        puntos_de_camino[0] = destino_actual;
    }
}
