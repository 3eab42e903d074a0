/*
 * Follows the player's death and wake-up in a full house built by Casa.Construir. Electrocution
 * leaves the player dead and still for about three seconds. The player then wakes in the basement
 * an hour later, under a blink that hides the movement controls for over five seconds. The tests
 * check the psychopath's part, the hour count, and that a death past the fifth hour brings no
 * waking.
 */
using UnityEngine;
using Xunit;
using static Escena;

public class MuerteTests
{
    /// <summary>
    /// The player counts as still when both the movement controller and the camera look are off.
    /// </summary>
    static bool Quieto(Casa casa) => !casa.jugador.GetComponent<FP_Controller>().enabled && !casa.camara.GetComponent<FP_CameraLook>().enabled;

    [Fact]
    public void player_electrocuted_and_struck_wakes_once_an_hour_later_in_the_basement_with_the_blink_and_the_psychopath_patrolling()
    {
        Casa casa = Casa.Construir();
        Jugador j = casa.jugador;
        Psicopata p = casa.psicopata;
        GameObject parpado = casa.interfaz.parpado, controles = casa.interfaz.controles_de_movimiento;
        casa.Activar();
        // Six seconds let the opening blink end, which the last test places between 5.6 and 5.8 s
        // of frames after Activar.
        Esperar(6);
        j.transform.position = new Vector3(2.8f, 1, 19);
        j.electrocutar();
        // At 2.9 s the player is dead, the psychopath is attacking and the controls are hidden;
        // the next frame, at 3.0 s, wakes the player.
        Esperar(2.9f);
        Assert.True(j.muerto && p.atacando && Quieto(casa));
        Assert.False(controles.activeSelf);
        Paso();
        Assert.False(j.muerto || p.atacando || Quieto(casa));
        Assert.Equal(1, EstadoEscena.estadoEscena.ObtenerHora());
        // Waking moves the player to the psychopath's basement point one hour on, with Parpado2
        // playing and the psychopath walking to one of the house's points.
        Assert.Equal(p.punto_sotano.position, j.transform.position);
        Assert.True(parpado.activeSelf && parpado.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Parpado2"));
        Assert.True(p.EstadoPatrulla.enabled && !p.nav_mesh_agent.isStopped);
        Assert.Contains(p.nav_mesh_agent.destination, System.Array.ConvertAll(casa.puntos, t => t.position));
        // The wake-up blink ends between 5.2 and 5.4 s after the frame the player woke in.
        Esperar(5.2f);
        Assert.True(parpado.activeSelf && !controles.activeSelf);
        Esperar(0.2f);
        Assert.True(!parpado.activeSelf && controles.activeSelf);
    }

    [Fact]
    public void electrocuted_player_wakes_without_stirring_the_psychopath_and_stays_dead_past_the_last_hour()
    {
        Casa casa = Casa.Construir();
        Jugador j = casa.jugador;
        EstadoEscena escena = casa.estadoEscena;
        casa.Activar();
        Esperar(6);
        // A second electrocution right away still costs only one hour. Without the move to (2.8,
        // 1, 19) that the first test makes, the player wakes with the psychopath's patrol left
        // off.
        j.electrocutar();
        j.electrocutar();
        Esperar(3.1f);
        Assert.Equal(1, escena.ObtenerHora());
        Assert.False(j.muerto);
        Assert.Equal(casa.psicopata.punto_sotano.position, j.transform.position);
        Assert.False(casa.psicopata.EstadoPatrulla.enabled);
        // Four more hours make five, and the next electrocution brings the sixth, when lives run
        // out. Nine seconds later the player is still dead, still and not moved to the basement.
        for (int i = 0; i < 4; i++) escena.SumarHora();
        j.transform.position = Vector3.one;
        j.electrocutar();
        Esperar(9);
        Assert.Equal(6, escena.ObtenerHora());
        Assert.True(j.muerto && Quieto(casa));
        Assert.Equal(Vector3.one, j.transform.position);
    }

    [Fact]
    public void the_eyelid_covers_the_screen_and_hides_the_controls_until_the_blink_ends()
    {
        Casa casa = Casa.Construir();
        GameObject parpado = casa.interfaz.parpado, controles = casa.interfaz.controles_de_movimiento;
        casa.Activar();
        Paso();
        Assert.True(parpado.activeSelf && !controles.activeSelf);
        Esperar(5.5f);
        Assert.True(parpado.activeSelf && !controles.activeSelf);
        Esperar(0.2f);
        Assert.True(!parpado.activeSelf && controles.activeSelf);
    }
}
