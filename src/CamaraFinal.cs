using UnityEngine;

/// <summary>
/// La cámara del final: al abrirse la puerta final toma el lugar de la cámara del jugador.
/// </summary>
public class CamaraFinal : MonoBehaviour
{
    // La cámara del final, apagada hasta el final.
    public GameObject camara;

    public void Final()
    {
        FindObjectOfType<Camara>().GetComponent<Camera>().enabled = false;
        camara.SetActive(true);
    }
}
