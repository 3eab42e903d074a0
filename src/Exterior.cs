using System.Collections;
using UnityEngine;

/// <summary>
/// En este script se gestiona la escena del exterior: al iniciar activa el cargador,
/// y permite saltar la escena reproduciendo la animación de carga.
/// </summary>
public class Exterior : MonoBehaviour
{
    public GameObject cargador;
    public GameObject botonSaltar;
    private bool saltado;

    private void Start()
    {
        cargador.SetActive(true);
        // Escena only waits 11 seconds and ends.
        StartCoroutine(Escena());
    }

    IEnumerator Escena()
    {
        yield return new WaitForSeconds(11);
    }

    /// <summary>
    /// As an iterator this only runs when passed to StartCoroutine; a direct call does nothing.
    /// </summary>
    public IEnumerator Saltar()
    {
        saltado = true;
        botonSaltar.SetActive(false);
        cargador.GetComponent<Animator>().Play("Cargar");
        yield return new WaitForSeconds(1.5f);
    }
}
