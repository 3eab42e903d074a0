/*
 * While the scene's surveillance camera is not broken, a player entering this trigger reports a
 * noise to the Psicopata and plays a beep at the camera.
 */
using UnityEngine;

public class ZonaPeligrosa : MonoBehaviour
{
    private Psicopata psicopata;
    private CamaraDeVigilancia camara;
    private float ultimaReproduccion;

    private void Awake()
    {
        psicopata = FindObjectOfType<Psicopata>();
        camara = FindObjectOfType<CamaraDeVigilancia>();
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Jugador") && !camara.rota)
        {
            psicopata.nuevo_ruido(other.transform, false);
            // ultimaReproduccion is updated on every entry, beep or not, so a beep needs a gap of
            // over 0.5 s since the last entry. Entries at 10.0, 10.3 and 10.9 s beep only at 10.0
            // and 10.9.
            if (Time.time - ultimaReproduccion > 0.5f)
            {
                AudioSource.PlayClipAtPoint(Sonidos.sonidos.camara_beep_beep, camara.transform.position, 0.15f);
            }
            ultimaReproduccion = Time.time;
            
        }
    }

}
