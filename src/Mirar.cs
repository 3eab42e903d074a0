/*
 * Turns this transform toward objetivo every frame, in the editor too, by the fraction suavidad of
 * the remaining angle each frame: 1 snaps, 0 never turns.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Mirar : MonoBehaviour
{
    public Transform objetivo;
    public float suavidad;
    void Update()
    {
        Quaternion rotacion = Quaternion.LookRotation(objetivo.transform.position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotacion, suavidad); 
    }
}
