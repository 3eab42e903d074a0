/*
 * Each frame, eases this object's local height toward a crouching or standing value chosen from
 * the FP_Controller state.
 */
using UnityEngine;

public class SeguirCharacter : MonoBehaviour
{
    FP_Controller fp_controller;
    float posicion_y_parado = 0.65f;
    float posicion_y_agachado;

    void Awake()
    {
        fp_controller = FindObjectOfType<FP_Controller>();
    }

    void Update()
    {
        // Each frame closes 10×deltaTime of the remaining gap; at 60 fps that is about a sixth per
        // frame.
        transform.localPosition = Vector3.Slerp(transform.localPosition, fp_controller.IsCrouching() ? new Vector3(0, posicion_y_agachado, 0) : new Vector3(0, posicion_y_parado, 0), 10 * Time.deltaTime);
    }
}
