/*
 * Handles a blind-spot trigger. When the player leaves it while being chased and out of the
 * psychopath's sight, the chase drops to alert.
 */
using UnityEngine;

public class PuntoCiego : MonoBehaviour
{
    Psicopata psicopata;
    VistaPsicopata vista_psicopata;
    Agitacion agitacion;

    void Awake()
    {
        psicopata = FindObjectOfType<Psicopata>();
        vista_psicopata = FindObjectOfType<VistaPsicopata>();
        agitacion = FindObjectOfType<Agitacion>();
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Jugador") && !vista_psicopata.lo_ve() && psicopata.persiguiendo)
        {
            // Marks the player as outside the vision zone, turns off the shake effect, and
            // switches the vision from its capsule collider back to its mesh collider.
            vista_psicopata.en_zona = false;
            agitacion.activada = false;
            psicopata.activar_estado(psicopata.EstadoAlerta);
            vista_psicopata.mesh_collider.enabled = true;
            vista_psicopata.capsule_collider.enabled = false;
        }
    }
}
