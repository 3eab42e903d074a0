/*
 * When an object tagged Jugador enters this trigger, electrocutar is called on its Jugador
 * component.
 */
using UnityEngine;

public class ZonaMortal : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Jugador"))
        {
            other.gameObject.GetComponent<Jugador>().electrocutar();
        }
    }
}
