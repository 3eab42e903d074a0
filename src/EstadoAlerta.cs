using System.Collections;

using UnityEngine;

/// <summary>
/// En el estado alerta el contexto (psicópata) se detiene y reproduce la animación de búsqueda
/// durante un tiempo que depende de su velocidad de alerta.
/// </summary>
public class EstadoAlerta : MonoBehaviour
{
    private Psicopata psicopata;
    private Animator animator;
    private Coroutine buscar;

    private void Awake()
    {
        psicopata = GetComponent<Psicopata>();
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Restarting on each enable makes every entry into alert begin a fresh search.
    /// </summary>
    private void OnEnable()
    {
        if (buscar != null)
        {
            StopCoroutine(buscar);
        }
        buscar = StartCoroutine(Buscar());
    }

    private void OnDisable()
    {
        if (buscar != null)
        {
            StopCoroutine(buscar);
        }
    }

    private IEnumerator Buscar()
    {
        psicopata.detener();

        // Animation speed and wait both scale with velocidadAlerta; 1.5 gives 1.5x speed and a 9 s
        // wait.
        animator.speed = psicopata.velocidadAlerta;
        animator.SetInteger("Estado", 1);
        
        yield return new WaitForSeconds(6 * psicopata.velocidadAlerta);

        // Terminada la búsqueda, vuelve a patrullar.
        psicopata.activar_estado(psicopata.EstadoPatrulla);
    }
}
