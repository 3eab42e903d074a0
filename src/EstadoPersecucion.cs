using System.Collections;
using UnityEngine;

/// <summary>
/// En este script se gestiona cuando el psicópata está persiguiendo.<br/>
/// Cuando el psicópata llega a su destino se activa el estado alerta <see cref="Psicopata"/>.
/// </summary>
public class EstadoPersecucion : MonoBehaviour
{
    private Psicopata psicopata;
    private Animator animator;

    private Coroutine perseguir;

    private void Awake()
    {
        psicopata = GetComponent<Psicopata>();
        animator = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        if (perseguir != null)
        {
            StopCoroutine(perseguir);
        }
        // Restarting on each enable waits for arrival again on every entry into pursuit.
        perseguir = StartCoroutine(Perseguir());
    }

    private void OnDisable()
    {
        if (perseguir != null)
        {
            StopCoroutine(perseguir);
        }
    }

    /// <summary>
    /// Se usa una corrutina aquí para poder hacer múltiples cambios en los valores del psicopata
    /// y animacion a tiempo real.
    /// </summary>
    /// <returns></returns>
    private IEnumerator Perseguir()
    {
        // This state sets no destination; arrival is checked against the one psicopata already
        // holds.
        psicopata.inicializar_estado(Psicopata.Modo.Persecucion);
        // Nos aseguramos que nuestro psicópata no esté detenido.
        psicopata.reanudar();

        // Establecemos el estado de movimiento en la animacion.
        animator.SetInteger("Estado", 0);

        
        // Checked every frame until he arrives.
        while (!psicopata.en_destino())
        {
            yield return null;
        }
        // se activa el estado alerta <see cref="Psicopata"/>
        psicopata.activar_estado(psicopata.EstadoAlerta);
    }
}
