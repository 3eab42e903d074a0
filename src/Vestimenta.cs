/*
 * Elemento whose general action plays the pickup sound at its position and then hides itself.
 */
using UnityEngine;

public class Vestimenta : Elemento
{
    public override void accion_general()
    {
        AudioSource.PlayClipAtPoint(Sonidos.sonidos.agarrar_objeto, transform.position, 1);
        gameObject.SetActive(false);
    }
}
