/*
 * Copies objetivo's world position and/or rotation onto this object when Copiar is called,
 * following the two flags; with both flags off it does nothing.
 */
using UnityEngine;

public class Posicionar : MonoBehaviour
{
    public Transform objetivo;
    public bool copiarPosicion;
    public bool copiarRotacion;

    public void Copiar()
    {
        if (copiarPosicion)
        {
            transform.position = objetivo.position;
        }
        if (copiarRotacion)
        {
            transform.rotation = objetivo.rotation;
        }
    }
}
