using UnityEngine;

/// <summary>
/// Script asignado a los ganchos de la gancheria del ultimo cuarto y referenciado en el script de la escopeta
/// para poder alterar el estado del mismo.
/// </summary>
public class Gancho : MonoBehaviour
{

    private Rigidbody body;
    private bool esta_roto;

    private void Awake()
    {
        body = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Si no se ha roto todavía se van a activar las fisicas y la gravedad de la pieza
    /// de la gancheria. Se llama desde el script de la escopeta al dispararle.
    /// </summary>
    public void destruir()
    {
        // The guard makes each hook count only once towards trabas_desbloqueadas, however often it
        // is shot.
        if (!esta_roto)
        {
            body.isKinematic = false;
            body.useGravity = true;
            esta_roto = true;

            // Sumamos una traba desbloqueada a la puerta final.
            PuertaFinal.puertaFinal.trabas_desbloqueadas++;
            // El proceso de desactivar el objeto en base al mensaje de invoke
            // después de 3 segundos.
            Invoke("desactivar", 3f);
        }
    }

    private void desactivar()
    {
        gameObject.SetActive(false);
    }
}
