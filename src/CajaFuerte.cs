using UnityEngine;

/// <summary>
/// La caja fuerte que guarda la llave roja.
/// </summary>
public class CajaFuerte : MonoBehaviour
{
    public bool abierta;
}
