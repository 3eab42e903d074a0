/*
 * Drives the psychopath through rest, patrol, alert, chase and knockout, checking which of
 * EstadoPatrulla, EstadoAlerta and EstadoPersecucion is enabled, along with his nav agent,
 * animator, materials and audio sources. Each test builds a house through the local Construir,
 * which places the player. It then adds zones, points or doors, calls Activar and advances
 * simulated time with Paso, Esperar and the polling Hasta. Timed asserts bracket a threshold from
 * both sides, such as 39.5 and 40.5 seconds around the 40-second rest, so a shifted timing fails
 * one of the pair.
 */
using System;
using UnityEngine;
using Xunit;
using static Escena;

public class PsicopataTests
{
    /// <summary>
    /// Polls one Paso at a time, adding Escena.Cuadro per step, until listo holds or max is
    /// reached, then asserts listo once more. listo is called on every step, so it must only read
    /// state.
    /// </summary>
    static void Hasta(Func<bool> listo, float max = 30)
    {
        for (float t = 0; t < max && !listo(); t += Escena.Cuadro) Paso();
        Assert.True(listo());
    }

    // The player at (x, 1, z), by default out of his way.
    static Casa Construir(int? d = null, float x = 25, float z = 25, bool crujen = false)
    {
        Casa casa = Casa.Construir(d, crujen: crujen);
        casa.jugador.transform.position = new Vector3(x, 1, z);
        return casa;
    }

    static GameObject Punto(Casa casa, Vector3 en) => Casa.Nuevo(casa.raiz.transform, "Punto", en);

    // A trigger box, or a solid wall.
    static GameObject Zona(Casa casa, Vector3 en, Vector3 tamano, string capa = "Default")
    {
        GameObject go = Casa.Nuevo(casa.raiz.transform, "Zona", en, capa);
        // The trigger flag is true only for the Default layer; any other layer, such as Estatico,
        // makes a solid wall.
        Casa.Caja(go, tamano, capa == "Default");
        return go;
    }

    [Fact]
    public void rests_40_seconds_then_patrols_searches_in_alert_on_arrival_and_patrols_again()
    {
        Casa casa = Construir();
        Psicopata p = casa.psicopata;
        casa.Activar();
        var a = p.nav_mesh_agent;
        // He stays idle and silent at 39.5 s and patrols by 40.5 s.
        Esperar(39.5f);
        Assert.False(p.EstadoPatrulla.enabled || p.fuentePasos.isPlaying || p.fuenteVoz.isPlaying);
        Esperar(1);
        Assert.True(p.EstadoPatrulla.enabled);
        Vector3 punto = a.destination;
        Assert.Contains(punto, Array.ConvertAll(casa.puntos, t => t.position));
        Assert.StartsWith("paso_piso", p.fuentePasos.clip.name);
        Hasta(() => p.EstadoAlerta.enabled);
        Assert.True(Vector3.Distance(punto, p.transform.position) <= 0.5f);
        Assert.True(a.isStopped && p.animator.GetInteger("Estado") == 1);
        // At the default difficulty alert lasts between 5.8 and 6.2 s after arrival, after which
        // he heads for a different point.
        Esperar(5.8f);
        Assert.True(p.EstadoAlerta.enabled);
        Esperar(0.4f);
        Assert.True(p.EstadoPatrulla.enabled && !a.isStopped);
        Assert.NotEqual(punto, a.destination);
        Esperar(9);
        Assert.True(p.fuenteVoz.isPlaying && p.fuenteVoz.clip.name.StartsWith("voz"));
    }

    [Theory]
    [InlineData(0, 2.5f, 5f, 0.8f, 8f)]
    [InlineData(1, 2f, 4f, 1f, 12f)]
    [InlineData(2, 1.5f, 3.5f, 1.2f, 15f)]
    [InlineData(3, 1f, 3f, 1.5f, 20f)]
    public void speeds_search_and_sleep_times_follow_the_difficulty(int dificultad, float patrulla, float persecucion, float alerta, float dormir)
    {
        // Worked row: difficulty 2 gives patrol speed 1.5, chase speed 3.5, alert animator speed
        // 1.2 and 15 s asleep.
        Casa casa = Construir(dificultad);
        Psicopata p = casa.psicopata;
        casa.Activar();
        Paso();
        // despertar skips the 40-second rest; speeds change on the call itself, with no step in
        // between.
        p.despertar();
        Assert.Equal(patrulla, p.nav_mesh_agent.speed);
        p.nuevo_ruido(casa.martillo.transform);
        Assert.Equal(persecucion, p.nav_mesh_agent.speed);
        Hasta(() => p.EstadoAlerta.enabled);
        Assert.Equal(alerta, p.animator.speed);
        // Alert is checked 0.2 s before and after 6 × alerta; for difficulty 2 that is 7.0 and 7.4
        // s.
        Esperar(6 * alerta - 0.2f);
        Assert.True(p.EstadoAlerta.enabled);
        Esperar(0.4f);
        p.ragdoll(true);
        Esperar(dormir - 0.3f);
        Assert.True(p.desmayado);
        Esperar(0.6f);
        Assert.False(p.desmayado);
    }

    [Fact]
    public void a_door_with_iniciarPsicopata_wakes_him_early_and_one_without_does_not()
    {
        Casa casa = Construir(null, -4, 4.5f);
        casa.Activar();
        Mirar(casa, casa.puerta.transform.position);
        Paso("e");
        // Two E presses open and close the door without waking him; only the third, after the flag
        // is set, does.
        Paso("e");
        Assert.False(casa.psicopata.EstadoPatrulla.enabled);
        casa.puerta.iniciarPsicopata = true;
        Paso("e");
        Assert.True(casa.puerta.esta_abierta && casa.psicopata.EstadoPatrulla.enabled);
    }

    [Fact]
    public void follows_a_noise_unless_near_his_destination_and_unforced_opening_a_closed_door_on_the_way()
    {
        Casa casa = Construir();
        Psicopata p = casa.psicopata;
        Puerta puerta = Casa.Puerta(casa.raiz.transform, new Vector3(2.8f, 1, 9));
        Transform ruido = Punto(casa, new Vector3(2.8f, 0, 3)).transform;
        casa.Activar();
        Paso();
        p.nuevo_ruido(ruido);
        Assert.True(p.EstadoPersecucion.enabled);
        // Moved 0.4, the noise is near his current destination, so the unforced call keeps (2.8,
        // 0, 3); the forced one takes the new spot.
        ruido.position += new Vector3(0, 0, 0.4f);
        p.nuevo_ruido(ruido);
        Assert.Equal(new Vector3(2.8f, 0, 3), p.nav_mesh_agent.destination);
        p.nuevo_ruido(ruido, true);
        Assert.Equal(ruido.position, p.nav_mesh_agent.destination);
        // On the way to the noise he meets the door at z 9 and opens it. He then stands still with
        // Estado 1 for at least 1.4 s and moves again by 1.7 s.
        Hasta(() => puerta.esta_abierta, 3);
        Vector3 en = p.transform.position;
        Assert.True(p.nav_mesh_agent.isStopped && p.animator.GetInteger("Estado") == 1);
        Esperar(1.4f);
        Assert.Equal(en, p.transform.position);
        Esperar(0.3f);
        Assert.False(p.nav_mesh_agent.isStopped || p.animator.GetInteger("Estado") == 1);
        // 4 × 1.23 is 4.92, compared to four decimal places.
        Assert.Equal(4 * 1.23f, p.animator.speed, 4);
        Hasta(() => p.EstadoAlerta.enabled, 3);
        Assert.True(Vector3.Distance(ruido.position, p.transform.position) <= 0.5f);
    }

    [Fact]
    public void sees_the_player_chases_him_and_kills_him_within_two_units()
    {
        Casa casa = Construir(null, 2.8f, 19);
        Psicopata p = casa.psicopata;
        casa.Activar();
        Esperar(0.2f);
        // Seen at z 19, he starts the chase within 0.2 s, with the player's agitation on and the
        // destination set to the player.
        Assert.True(p.EstadoPersecucion.enabled && p.persiguiendo && casa.jugador.agitacion.activada);
        Assert.Equal(casa.jugador.transform.position, p.nav_mesh_agent.destination);
        Hasta(() => casa.jugador.muerto, 2);
        Assert.InRange(Vector3.Distance(p.transform.position, casa.jugador.transform.position), 1.5f, 2);
        Assert.True(p.atacando && p.nav_mesh_agent.isStopped && p.animator.GetInteger("Estado") == 2);
        Assert.Equal(1, Sonando("psicopata_grito"));
        Vector3 destino = p.nav_mesh_agent.destination;
        // A forced noise after the kill changes neither his destination nor his stop.
        p.nuevo_ruido(casa.martillo.transform, true);
        Assert.Equal(destino, p.nav_mesh_agent.destination);
        Assert.True(p.nav_mesh_agent.isStopped);
    }

    [Fact]
    public void a_wall_hides_the_player_and_leaving_a_blind_spot_unseen_drops_the_chase_to_alert()
    {
        Casa casa = Construir(null, 3.2f, 21);
        Psicopata p = casa.psicopata;
        Transform j = casa.jugador.transform;
        // The 0.2-thick wall at z 20 lies between him and the hiding spot at z 21; the trigger
        // zone at z 18 is a PuntoCiego.
        Zona(casa, new Vector3(2.8f, 1.5f, 20), new Vector3(2, 3, 0.2f), "Estatico");
        Zona(casa, new Vector3(2.8f, 1, 18), new Vector3(1.5f, 2, 1.5f)).AddComponent<PuntoCiego>();
        Vector3 escondido = j.position;
        casa.Activar();
        Esperar(0.2f);
        Assert.False(p.EstadoPersecucion.enabled);
        j.position = new Vector3(2.8f, 1, 18);
        Paso();
        Assert.True(p.EstadoPersecucion.enabled && p.persiguiendo);
        j.position = escondido;
        // Once the player is back behind the wall from the blind spot, the chase drops to alert
        // within 0.3 s, with agitation off and en_zona false.
        Esperar(0.3f);
        Assert.True(p.EstadoAlerta.enabled);
        Assert.False(casa.jugador.agitacion.activada || p.vista_psicopata.en_zona || casa.jugador.muerto);
    }

    [Fact]
    public void camera_zone_reports_the_player_with_a_beep_at_most_every_half_second_until_broken()
    {
        Casa casa = Construir(null, 0, -20);
        Psicopata p = casa.psicopata;
        CamaraDeVigilancia camara = Zona(casa, new Vector3(0, 3, -25), Vector3.one).AddComponent<CamaraDeVigilancia>();
        Zona(casa, new Vector3(0, 1, -25), new Vector3(4, 2, 2)).AddComponent<ZonaPeligrosa>();
        Transform j = casa.jugador.transform;
        casa.Activar();
        Esperar(1);
        // Entrar puts the player in the 4-wide zone at the given x for one step; Salir returns him
        // to z -20, outside it, and waits.
        void Entrar(float x) { j.position = new Vector3(x, 1, -25); Paso(); }
        void Salir(float segundos) { j.position = new Vector3(0, 1, -20); Esperar(segundos); }
        Entrar(-1);
        Assert.Equal(1, Sonando("camara_beep_beep"));
        Assert.Equal(j.position, p.destino_actual);
        Salir(0.1f);
        // Re-entering after 0.1 s moves his destination to x 1 but Sonando still reads 1; after
        // 0.5 s a second beep counts.
        Entrar(1);
        Assert.Equal(1, Sonando("camara_beep_beep"));
        Assert.Equal(j.position, p.destino_actual);
        Salir(0.5f);
        Entrar(-1);
        Assert.Equal(2, Sonando("camara_beep_beep"));
        // Once broken the camera neither beeps nor reports, so the destination stays at the last
        // report, x -1.
        camara.romper();
        Salir(1);
        Entrar(1);
        Assert.Equal(0, Sonando("camara_beep_beep"));
        Assert.Equal(new Vector3(-1, 1, -25), p.destino_actual);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void a_creaky_floor_makes_a_noise_only_with_the_option_on(bool crujen)
    {
        Casa casa = Construir(1, 0, 0, crujen);
        GameObject piso = Zona(casa, new Vector3(0, 1, 5), new Vector3(2, 2, 2));
        piso.AddComponent<PisoCrujiente>();
        casa.Activar();
        Paso();
        // With difficulty 1 and the player at the origin, a single step on the 2-unit floor zone
        // is enough for one creak.
        casa.jugador.transform.position = piso.transform.position;
        Paso();
        Assert.Equal(crujen ? 1 : 0, Sonando("piso_cruje_1") + Sonando("piso_cruje_2"));
        Assert.Equal(crujen ? piso.transform.position : Vector3.zero, casa.psicopata.destino_actual);
    }

    [Fact]
    public void the_dog_barks_while_the_player_is_in_its_zone_and_the_deadly_zone_electrocutes()
    {
        Casa casa = Construir(null, 0, 0);
        AudioSource perro = Punto(casa, new Vector3(0, 1, 5)).AddComponent<AudioSource>();
        perro.enabled = false;
        GameObject zona = Zona(casa, perro.transform.position, new Vector3(2, 2, 2));
        // Assigning transform.parent keeps the zone's world position, so it stays centred on the
        // dog.
        zona.transform.parent = perro.transform;
        zona.AddComponent<ZonaPerro>();
        Zona(casa, new Vector3(0, 1, -5), new Vector3(2, 2, 2)).AddComponent<ZonaMortal>();
        Transform j = casa.jugador.transform;
        casa.Activar();
        Paso();
        j.position = new Vector3(0, 1, 5);
        Paso();
        // Entering the dog zone enables the dog's audio source; moving into the deadly zone at z
        // -5 disables it again and kills the player.
        Assert.True(perro.enabled);
        j.position = new Vector3(0, 1, -5);
        Paso();
        Assert.False(perro.enabled);
        Assert.True(casa.jugador.muerto);
    }

    [Fact]
    public void knocked_out_his_bones_go_limp_a_bone_is_dragged_and_shot_and_he_gets_up_far_away()
    {
        Casa casa = Construir(null, 2.8f, 12);
        Psicopata p = casa.psicopata;
        Rigidbody hueso = casa.hueso.GetComponent<Rigidbody>();
        Zona(casa, new Vector3(2.8f, 1.5f, 20), new Vector3(4, 3, 0.2f), "Estatico");
        Transform cam = casa.camara.transform;
        casa.Activar();
        Mirar(casa, casa.hueso.transform.position);
        Paso();
        Paso("e");
        // While he is on his feet, E on the bone takes nothing.
        Assert.Null(Cartera.cartera.hueso_en_mano);
        p.ragdoll(true);
        Assert.False(p.animator.enabled || p.nav_mesh_agent.enabled || hueso.isKinematic);
        Esperar(1);
        Mirar(casa, casa.hueso.transform.position);
        Paso("e");
        Assert.True(Cartera.cartera.hueso_en_mano == casa.hueso && ObjetosEnMano.agarrar.activeSelf);
        Mirar(casa, new Vector3(2.8f, 1.65f, 20));
        casa.jugador.transform.position += new Vector3(0, 0, 0.1f);
        Esperar(0.2f);
        // The dragged bone follows a point 1.5 ahead of the camera, within 0.2; fuenteExtra plays
        // only after the second move.
        Assert.True(Vector3.Distance(hueso.transform.position, cam.position + cam.forward * 1.5f) < 0.2f);
        Assert.False(p.fuenteExtra.isPlaying);
        casa.jugador.transform.position += new Vector3(0, 0, 0.1f);
        Paso();
        Assert.True(p.fuenteExtra.isPlaying);
        // With the camera looking along +z at (2.8, 1.65, 20), this is one unit past the bone. For
        // example, a bone 1.5 away gives the camera's z plus 2.5.
        float z = cam.position.z + Vector3.Distance(cam.position, hueso.transform.position) + 1;
        Paso("r");
        // UnityEngine.Object is spelled out because the using System directive makes Object
        // ambiguous.
        SpringJoint joint = UnityEngine.Object.FindObjectOfType<SpringJoint>();
        Assert.Same(hueso, joint.connectedBody);
        Assert.Equal(z, joint.transform.position.z, 3);
        Assert.Null(Cartera.cartera.hueso_en_mano);
        Paso();
        Assert.Null(joint.connectedBody);
        Mirar(casa, casa.hueso.transform.position);
        Paso("e");
        Assert.NotNull(Cartera.cartera.hueso_en_mano);
        Esperar(9.5f);
        Assert.True(p.desmayado && p.psicopata_transparente.color.a < 0.5f);
        Assert.Same(p.psicopata_transparente, p.mesh_psicopata.material);
        Hasta(() => !p.desmayado, 1.5f);
        Paso();
        Assert.False(p.drag_rigidbody.enabled || p.fuenteExtra.isPlaying);
        // Getting up ends the drag and releases the bone. It also restores the agent, patrol and
        // diffuse material and puts him near (-8, 0, -8).
        Assert.True(hueso.isKinematic && p.nav_mesh_agent.enabled && p.EstadoPatrulla.enabled);
        Assert.Same(p.psicopata_difuso, p.mesh_psicopata.material);
        Assert.True(Vector3.Distance(new Vector3(-8, 0, -8), p.transform.position) < 0.5f);
        Assert.Null(Cartera.cartera.hueso_en_mano);
    }
}
