using UnityEngine;

/// <summary>
/// Agita la cámara mientras está activada (el psicópata persigue al jugador) y la devuelve a su
/// lugar al desactivarse.
/// </summary>
public class Agitacion : MonoBehaviour
{
    [HideInInspector] public bool activada;

    float intensidad = 0.03f;
    Vector3 posicion_inicial;

    void Awake()
    {
        posicion_inicial = transform.localPosition;
    }

    void Update()
    {
        if (activada)
        {
            transform.localPosition = posicion_inicial + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * intensidad;
        }
        else
        {
            transform.localPosition = Vector3.Slerp(transform.localPosition, posicion_inicial, 10 * Time.deltaTime);
        }
    }
}
