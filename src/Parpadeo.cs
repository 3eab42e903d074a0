/*
 * Covers the screen with an eyelid overlay and turns off the movement UI, then after a fixed wait
 * removes the overlay and restores the movement UI. Start runs the first blink at once. Calling
 * ActivarParpadeo(2) replays the overlay with the "Parpado2" animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Parpadeo : MonoBehaviour
{
    Jugador jugador; 
    private void Awake()
    {
        jugador = FindObjectOfType<Jugador>();
    }
    private void Start()
    {

        UI_Canvas.ui_canvas.parpado.SetActive(true);
        UI_Canvas.ui_canvas.estado_ui_de_movimiento(false);
        
        ActivarParpadeo(1);

    }


    public void ActivarParpadeo(int parpadeo)
    {
        // Any value other than 1 or 2 starts nothing.
        switch (parpadeo)
        {
            case 1:
                StartCoroutine(Parpadeo1());
                break;
            case 2:
                StartCoroutine(Parpadeo2());
                break;
        
        }
    }
    IEnumerator Parpadeo1()
    {
        // Only hides the overlay that Start already turned on.
        yield return new WaitForSeconds(5.6667f);
        UI_Canvas.ui_canvas.parpado.SetActive(false);
        UI_Canvas.ui_canvas.estado_ui_de_movimiento(true);
    }
    IEnumerator Parpadeo2()
    {
        // The overlay is turned back on first, since an earlier blink leaves it inactive.
        UI_Canvas.ui_canvas.parpado.SetActive(true);
        UI_Canvas.ui_canvas.parpado.GetComponent<Animator>().Play("Parpado2");
        // 16/3 seconds is about 5.333, the length of the animation; then the eyelid goes and the
        // controls come back.
        yield return new WaitForSeconds(16f/3f);
        UI_Canvas.ui_canvas.parpado.SetActive(false);
        UI_Canvas.ui_canvas.estado_ui_de_movimiento(true);
    }
}
