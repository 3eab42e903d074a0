using UnityEngine;

/// <summary>
/// Marca la cámara principal del jugador: los scripts la encuentran con FindObjectOfType para
/// apuntar desde su posición y reproducir en su AudioSource el disparo y el paso por el pasadizo.
/// </summary>
public class Camara : MonoBehaviour
{
}
