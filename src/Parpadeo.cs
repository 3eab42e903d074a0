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
    /// <summary>
    /// The overlay is shown and movement UI hidden before any blink starts, so the player cannot
    /// move while the eyelid covers the screen.
    /// </summary>
    private void Start()
    {

        UI_Canvas.ui_canvas.parpado.SetActive(true);
        UI_Canvas.ui_canvas.estado_ui_de_movimiento(false);
        
        ActivarParpadeo(1);

    }


    public void ActivarParpadeo(int parpadeo)
    {
        // Values other than 1 or 2 start no coroutine.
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
        yield return new WaitForSeconds(5.6667f);
    }
    IEnumerator Parpadeo2()
    {
        UI_Canvas.ui_canvas.parpado.SetActive(true);
        UI_Canvas.ui_canvas.parpado.GetComponent<Animator>().Play("Parpado2");
        // 16/3 seconds is about 5.333; the coroutine only waits this long after starting the
        // animation, so anything chained after it would run once that time has passed.
        yield return new WaitForSeconds(16f/3f);
    }
}
