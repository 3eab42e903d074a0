using UnityEngine;

/// <summary>
/// El aviso en pantalla de que el psicópata desmayado va a despertar.
/// </summary>
public class AvisoPsicopataDespierte : MonoBehaviour
{
    public GameObject aviso;

    // Segundos que el aviso queda en pantalla.
    float tiempo_en_pantalla = 3f;

    public void Activar()
    {
        aviso.SetActive(true);
        Invoke("Desactivar", tiempo_en_pantalla);
    }

    void Desactivar()
    {
        aviso.SetActive(false);
    }
}
