/*
 * Holds every sound clip the game scripts play in one component, published through a static field
 * when Awake runs. Sounds with variants are arrays. The static field is null before activation,
 * and a later instance's Awake replaces it.
 */
using UnityEngine;

/// <summary>
/// Los sonidos que reproducen los scripts, asignados en el inspector.
/// </summary>
public class Sonidos : MonoBehaviour
{
    public static Sonidos sonidos;

    public AudioClip[] abrir_puerta;
    public AudioClip abrir_puerta_de_metal;
    public AudioClip agarrar_objeto;
    public AudioClip atravesar_agujero;
    public AudioClip caida_botella;
    public AudioClip[] caida_objeto;
    public AudioClip camara_beep_beep;
    public AudioClip cerrar_puerta;
    public AudioClip escopeta_disparo;
    public AudioClip[] piso_cruje;
    public AudioClip psicopata_grito;
    public AudioClip romper_vidrio;
    public AudioClip suspenso_3;

    private void Awake()
    {
        sonidos = this;
    }
}
