using System;
using UnityEngine;

/// <summary>
/// The start: builds the house, then plays one round as a player would, a frame at a time through
/// the engine stand-in: E takes the hammer, the camera turns to the mirror, E breaks it, R throws
/// the hammer and its noise brings the psychopath. Optional argument: the difficulty, 0..3.
/// </summary>
public static class Program
{
    const float Cuadro = 0.1f;

    public static void Main(string[] args)
    {
        Casa casa = Casa.Construir(args.Length > 0 ? int.Parse(args[0]) : null);
        casa.Activar();
        Paso();
        Console.WriteLine($"dificultad {casa.estadoJuego.dificultad}; en vista: {EnVista()}");

        Paso("e");
        Console.WriteLine($"E: en mano {Cartera.cartera.objeto_en_mano?.name ?? "nada"}");

        Transform cabeza = casa.jugador.transform;
        cabeza.rotation = Quaternion.LookRotation(casa.espejo.transform.position - casa.camara.transform.position);
        Paso();
        Console.WriteLine($"la cámara gira al espejo; en vista: {EnVista()}, acción {Vista.vista.elemento_en_vista?.accion}");

        Paso("e");
        Console.WriteLine($"E: espejo roto {casa.espejo.ya_esta_roto}");

        Paso("r");
        Console.WriteLine($"R: en mano {Cartera.cartera.objeto_en_mano?.name ?? "nada"}; el martillo vuela");

        string antes = "";
        for (int i = 0; i < 200 && antes != "Alerta"; i++)
        {
            Paso();
            string estado = Estado(casa.psicopata);
            if (estado == antes && i % 10 != 0) continue;
            float distancia = Vector3.Distance(casa.psicopata.transform.position, casa.martillo.transform.position);
            Console.WriteLine($"t={Time.time:F1}s psicópata: {estado}, a {distancia:F1} m del martillo");
            antes = estado;
        }
    }

    static void Paso(params string[] teclas) => Engine.Step(Cuadro, teclas);

    static string EnVista() => Vista.vista.elemento_en_vista?.name ?? "nada";

    static string Estado(Psicopata p)
    {
        if (p.EstadoAlerta.enabled) return "Alerta";
        if (p.EstadoPersecucion.enabled) return "Persecucion";
        if (p.EstadoPatrulla.enabled) return "Patrulla";
        return "Reposo";
    }
}
