/*
 * Scene-wide music holder: Awake stores the latest instance in the static musica, and
 * DesvanecerMusica fades fuente out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Musica : MonoBehaviour
{
    public static Musica musica;  
    public AudioSource fuente;   

    private void Awake()
    {
        musica = this;
    }

    public void DesvanecerMusica()
    {
        StartCoroutine(Desvanecer());
    }
    IEnumerator Desvanecer()
    {
        while (fuente.volume > 0)
        {
            // Drops 0.5 per second, so a full volume of 1 fades out in about 2 seconds.
            fuente.volume -= 0.5f * Time.deltaTime;
            yield return null;
        }        
    }
}
