// Replacement for an outside first-person controller asset that can't be had: only the members the
// game's scripts call, written from those callers. It does not walk the player; whatever moves him
// (the host, Jugador.lerp) is seen as movement.
using UnityEngine;

public class FP_Controller : MonoBehaviour
{
    // Altura del jugador parado: al agacharse solo puede pararse si no hay techo a esta altura.
    const float altura_parado = 1.8f;

    public bool crouch;

    // True in a frame in which the player moved.
    [HideInInspector] public bool enMovimiento;

    Vector3 ultima_posicion;

    void Awake()
    {
        ultima_posicion = transform.position;
    }

    void Update()
    {
        enMovimiento = Vector3.Distance(ultima_posicion, transform.position) > 0.001f;
        ultima_posicion = transform.position;
    }

    public bool IsCrouching()
    {
        return crouch;
    }

    /// <summary>No ceiling or wall within the standing height above the player.</summary>
    public bool CanStand()
    {
        RaycastHit hit;
        return !Physics.Raycast(transform.position, Vector3.up, out hit, altura_parado, LayerMask.GetMask("Techo", "Estatico"));
    }
}
