/*
 * Points this object at objetivo in one of two ways. In Estatico mode it snaps to face the target
 * every frame. In Suave mode it makes one smooth quarter-second turn each time another script sets
 * activado, on one axis or on all of them. The all-axes turn also zooms the camera's field of view
 * to 25 and then back to 60. Each trigger disables FP_CameraLook, which this class never
 * re-enables.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mirar_A : MonoBehaviour
{
    private FP_CameraLook look;
    public enum Tipo { Estatico, Suave }
    public Tipo tipo;
    public enum Eje { X,Y,Z,Todos }
    public Eje eje = Eje.Todos;
    public Transform objetivo;
    public float suavidad = 5;
    public Vector3 offset;
    private Camera camara;

    /// <summary>
    /// Set true from outside to fire one smooth turn; Update clears it on the same frame.
    /// </summary>
    [HideInInspector]
    public bool activado;
    
    /// <summary>
    /// Both lookups take the first matching object found in the scene, so camara is whichever
    /// Camera FindObjectOfType returns.
    /// </summary>
    private void Awake()
    {
        look = FindObjectOfType<FP_CameraLook>();
        camara = FindObjectOfType<Camera>();
    }

    void Update()
    {        
        if (tipo == Tipo.Estatico)       
            transform.LookAt(objetivo);       
        else            
            if (tipo == Tipo.Suave && activado)
            {
                // Each single-axis case computes the full look rotation, keeps only that Euler
                // component and lets FloatLerp turn just that axis.
                switch (eje)
                {
                    case Eje.X:                   
                        float rotacionX = Quaternion.LookRotation(objetivo.transform.position - transform.position).eulerAngles.x;
                        StartCoroutine(FloatLerp(rotacionX, 0.25f));
                        break;
                    case Eje.Y:
                        float rotacionY = Quaternion.LookRotation(objetivo.transform.position - transform.position).eulerAngles.y;
                        StartCoroutine(FloatLerp(rotacionY, 0.25f));                      
                        break;
                    case Eje.Z:
                        float rotacionZ = Quaternion.LookRotation(objetivo.transform.position - transform.position).eulerAngles.z;
                        StartCoroutine(FloatLerp(rotacionZ, 0.25f));
                        break;
                    case Eje.Todos:
                        Quaternion rotacion = Quaternion.LookRotation(objetivo.transform.position - transform.position);
                        StartCoroutine(Lerp(rotacion, 0.25f));
                        StartCoroutine(CambiarField(25, 0.5f, true));
                        break;
                }
                // Clearing activado makes the trigger one-shot: later frames start no new
                // coroutines until activado is set again.
                look.enabled = false;
                activado = false;
            }          
    }
    /// <summary>
    /// Turns one Euler axis toward rotacionFinal, stepping once per physics update. Each step
    /// blends from the current angle rather than the start angle, so the turn also eases out.
    /// </summary>
    IEnumerator FloatLerp(float rotacionFinal, float tiempoLerp)
    {
        float startTime = Time.time;
        float nuevoTiempo = 0;
        while (nuevoTiempo < 1)
        {
            // Fraction of tiempoLerp elapsed; e.g. 0.1 s into a 0.25 s turn gives 0.4. The last pass
            // reaches 1 or more, which LerpAngle clamps to 1, so the turn ends on the exact angle.
            nuevoTiempo = (Time.time - startTime) / tiempoLerp;
            // LerpAngle turns only this axis, the short way across 0/360.
            if (eje==Eje.X)
            transform.eulerAngles = new Vector3(Mathf.LerpAngle(transform.eulerAngles.x, rotacionFinal, nuevoTiempo), transform.eulerAngles.y, transform.eulerAngles.z);

            if (eje == Eje.Y)
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, Mathf.LerpAngle(transform.eulerAngles.y, rotacionFinal, nuevoTiempo), transform.eulerAngles.z);

            if (eje == Eje.Z)
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Mathf.LerpAngle(transform.eulerAngles.z, rotacionFinal, nuevoTiempo));
            yield return new WaitForFixedUpdate();
        }
    }
    /// <summary>
    /// Same timing as FloatLerp, but slerps the whole rotation, again blending from the current
    /// rotation at each step.
    /// </summary>
    IEnumerator Lerp(Quaternion rotacionFinal, float tiempoLerp)
    {
        float startTime = Time.time;
        float nuevoTiempo = 0;
        // As in FloatLerp, the last pass reaches 1 or more, which Slerp clamps to the exact end rotation.
        while (nuevoTiempo < 1)
        {
            nuevoTiempo = (Time.time - startTime) / tiempoLerp;
            transform.rotation= Quaternion.Slerp(transform.rotation, rotacionFinal, nuevoTiempo);            
            yield return new WaitForFixedUpdate();
        }
    }
    IEnumerator CambiarField(float valor, float tiempoLerp, bool activarSecundaria)
    {
        float startTime = Time.time;
        float endTime = startTime + tiempoLerp;

        float valorInicial = camara.fieldOfView;
        while (Time.time < endTime)
        {
            float nuevoTiempo = (Time.time - startTime) / tiempoLerp;
            camara.fieldOfView = Mathf.Lerp(valorInicial, valor, nuevoTiempo);
            yield return new WaitForFixedUpdate();
        }
        // The loop can end short of valor, so this sets the exact end value.
        camara.fieldOfView = valor;

        // The chained call passes false, so the chain stops after two tweens.
        if (activarSecundaria)       
            StartCoroutine(CambiarField(60, 1, false));  
    }
}
