using UnityEngine;
using Xunit;

// The engine stand-in holds its scene in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs frames of the engine stand-in, as Unity would between a player's inputs.</summary>
static class Escena
{
    public const float Cuadro = 0.1f;

    /// <summary>One frame, with these keys down in it.</summary>
    public static void Paso(params string[] teclas) => Engine.Step(Cuadro, teclas);

    /// <summary>Frames for that many seconds.</summary>
    public static void Esperar(float segundos)
    {
        for (float t = 0; t < segundos - 1e-4f; t += Cuadro) Engine.Step(Cuadro);
    }

    /// <summary>The one-shot sounds playing now, by clip name.</summary>
    public static int Sonando(string clip)
    {
        int n = 0;
        foreach (AudioSource s in Object.FindObjectsOfType<AudioSource>())
            if (s.clip && s.clip.name == clip && s.isPlaying && s.gameObject.name == "One shot audio") n++;
        return n;
    }

    /// <summary>Turns the player so the camera looks at the point.</summary>
    public static void Mirar(Casa casa, Vector3 punto) =>
        casa.jugador.transform.rotation = Quaternion.LookRotation(punto - casa.camara.transform.position);
}
