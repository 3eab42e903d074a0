/*
 * Enables the AudioSource found on this object or a parent while the player is inside the trigger
 * and disables it when the player leaves.
 */
using UnityEngine;

public class ZonaPerro : MonoBehaviour
{
    private AudioSource audioSource;
    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Jugador"))
        {
            audioSource.enabled = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Jugador"))
        {
            audioSource.enabled = false;
        }
    }

}
