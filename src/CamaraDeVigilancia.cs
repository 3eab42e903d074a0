using UnityEngine;

/// <summary>
/// Cámara de vigilancia: su zona peligrosa avisa al psicópata hasta que se rompe de un disparo.
/// </summary>
public class CamaraDeVigilancia : MonoBehaviour
{
    [HideInInspector] public bool rota;

    public void romper()
    {
        rota = true;
    }
}
