using System.Collections;
using UnityEngine;

/// <summary>
/// El jugador: muere por el psicópata o electrocutado; cada muerte pasa una hora, y mientras
/// queden horas despierta en el sótano con un parpadeo.
/// </summary>
public class Jugador : MonoBehaviour
{
    [HideInInspector] public bool muerto;
    [HideInInspector] public Agitacion agitacion;

    // Segundos que pasan desde la muerte hasta que la hora avanza y despierta.
    float tiempo_muerto = 3f;

    FP_Controller fp_controller;
    FP_CameraLook fp_camera_look;
    Psicopata psicopata;
    Parpadeo parpadeo;
    Coroutine moviendo;
    // El psicópata lo atacó durante esta muerte.
    bool atacado;

    void Awake()
    {
        agitacion = FindObjectOfType<Agitacion>();
        fp_controller = FindObjectOfType<FP_Controller>();
        fp_camera_look = FindObjectOfType<FP_CameraLook>();
        psicopata = FindObjectOfType<Psicopata>();
        parpadeo = FindObjectOfType<Parpadeo>();
    }

    /// <summary>
    /// por_el_psicopata: the psychopath struck him, even if he was already dead, so he is set going
    /// again on waking.
    /// </summary>
    public void morir(bool por_el_psicopata)
    {
        atacado |= por_el_psicopata;
        if (muerto)
            return;

        muerto = true;
        movimiento_estado(false);
        // Sin controles en pantalla hasta que termine el parpadeo al despertar (Parpadeo2 los devuelve).
        UI_Canvas.ui_canvas.estado_ui_de_movimiento(false);
        StartCoroutine(despertar());
    }

    public void electrocutar()
    {
        morir(false);
    }

    IEnumerator despertar()
    {
        yield return new WaitForSeconds(tiempo_muerto);

        EstadoEscena.estadoEscena.SumarHora();
        // Sin horas, el jugador se queda muerto.
        if (EstadoEscena.estadoEscena.SinVidas())
            yield break;

        transform.position = psicopata.punto_sotano.position;
        parpadeo.ActivarParpadeo(2);
        muerto = false;
        movimiento_estado(true);

        if (atacado)
            psicopata.resetear_despues_del_ataque();
        atacado = false;
    }

    /// <summary>
    /// Activa o desactiva el movimiento y la vista del jugador.
    /// </summary>
    public void movimiento_estado(bool estado)
    {
        fp_controller.enabled = estado;
        fp_camera_look.enabled = estado;
    }

    /// <summary>
    /// El punto al que corre el psicópata cuando persigue al jugador.
    /// </summary>
    public Vector3 posicion_para_la_persecucion()
    {
        return transform.position;
    }

    /// <summary>
    /// Lleva al jugador hasta el destino, a esa velocidad por segundo.
    /// </summary>
    public void lerp(Transform destino, float velocidad)
    {
        if (moviendo != null)
            StopCoroutine(moviendo);
        moviendo = StartCoroutine(mover(destino, velocidad));
    }

    IEnumerator mover(Transform destino, float velocidad)
    {
        while (Vector3.Distance(transform.position, destino.position) > 0.01f)
        {
            Vector3 camino = destino.position - transform.position;
            float paso = velocidad * Time.deltaTime;
            transform.position = paso >= camino.magnitude ? destino.position : transform.position + camino.normalized * paso;
            yield return null;
        }
    }
}
