/*
 * Runs a creaky floor trigger. When the player steps in and creaky floors are enabled, the
 * psychopath hears a noise at this floor and one random creak clip plays at the player's pursuit
 * position.
 */
using UnityEngine;

public class PisoCrujiente : MonoBehaviour
{

    Psicopata psicopata;
    Jugador jugador;

    void Awake()
    {
        psicopata = FindObjectOfType<Psicopata>();
        jugador = FindObjectOfType<Jugador>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Jugador"))
        {
            crujir();
        }
    }

    void crujir()
    {
        if (EstadoJuego.estadoJuego.pisosCrujen)
        {
            // The noise is not forced, so a creak close to the psychopath's current destination is
            // ignored.
            psicopata.nuevo_ruido(transform);
            AudioSource.PlayClipAtPoint(Sonidos.sonidos.piso_cruje[Random.Range(0, Sonidos.sonidos.piso_cruje.Length)], jugador.posicion_para_la_persecucion(), 0.4f);
        }
    }
}
