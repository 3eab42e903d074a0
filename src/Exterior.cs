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
        StartCoroutine(Escena());
    }

    IEnumerator Escena()
    {
        yield return new WaitForSeconds(11);
        if (!saltado) Saltar();
    }

    /// <summary>
    /// El clic del botón de saltar: oculta el botón y reproduce la carga.
    /// </summary>
    public void Saltar()
    {
        saltado = true;
        botonSaltar.SetActive(false);
        cargador.GetComponent<Animator>().Play("Cargar");
    }
}
