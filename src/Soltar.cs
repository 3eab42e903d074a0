/*
 * A UI press handler that makes whatever the Cartera holds run its secondary action with true;
 * when the Cartera is empty, it does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Soltar : MonoBehaviour, IPointerDownHandler
{

    public void OnPointerDown(PointerEventData eventData)
    {
        if (Cartera.cartera.contiene_algo())
        {
            Cartera.cartera.obtener_contenido().accion_secundaria(true);
        }
    }
}
