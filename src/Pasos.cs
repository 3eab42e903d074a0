using UnityEngine;

/// <summary>
/// Los pasos del psicópata: un sonido al azar según la superficie que pisa.
/// </summary>
public class Pasos : MonoBehaviour
{
    public AudioClip[] pasos_piso;
    public AudioClip[] pasos_escalera;

    Psicopata psicopata;

    void Awake()
    {
        psicopata = GetComponent<Psicopata>();
    }

    public void PlayFootstepSounds(AudioSource fuente)
    {
        AudioClip[] pasos = psicopata.SuperficieTag() == "Escalera" ? pasos_escalera : pasos_piso;
        fuente.clip = pasos[Random.Range(0, pasos.Length)];
        fuente.Play();
    }
}
