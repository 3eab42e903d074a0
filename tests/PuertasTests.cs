/*
 * Tests for doors, the painting and shotgun chain, the final door's lock count and the passage,
 * each on a fresh house driven by key presses through Escena's steps. Poner and Anima come from
 * ObjetosTests by static import, so objects placed here get the same cube, collider and body.
 */
using UnityEngine;
using Xunit;
using static Escena;
using static ObjetosTests;

public class PuertasTests
{
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void E_opens_and_closes_a_door_that_turns_solid_once_the_player_is_out(bool iniciarPsicopata)
    {
        Casa casa = Casa.Construir();
        casa.puerta.iniciarPsicopata = iniciarPsicopata;
        Transform jugador = casa.jugador.transform;
        jugador.position = new Vector3(-4, 1, 4);
        casa.Activar();
        BoxCollider caja = casa.puerta.GetComponent<BoxCollider>();
        Animator animador = casa.puerta.GetComponentInParent<Animator>();
        Paso("e");
        Assert.True(casa.puerta.esta_abierta && caja.isTrigger && animador.GetInteger("Estado") == 1);
        Assert.Equal(1, Sonando("abrir_puerta_1") + Sonando("abrir_puerta_2"));
        // Only a door flagged iniciarPsicopata wakes him into patrol.
        Assert.Equal(iniciarPsicopata, casa.psicopata.EstadoPatrulla.enabled);
        Paso("e");
        // Closing leaves the collider a trigger until desactivar_trigger makes it solid.
        Assert.True(!casa.puerta.esta_abierta && caja.isTrigger && animador.GetInteger("Estado") == 0);
        Assert.Equal(1, Sonando("cerrar_puerta"));
        casa.puerta.desactivar_trigger();
        Assert.False(caja.isTrigger);

        // Second round: when the door closes with the player at z 5.8, desactivar_trigger keeps
        // the trigger. One step after he returns to z 4 it turns solid.
        Paso("e");
        jugador.position = new Vector3(-4, 1, 5.8f);
        Paso();
        Paso();
        Paso("e");
        casa.puerta.desactivar_trigger();
        Assert.True(!casa.puerta.esta_abierta && caja.isTrigger);
        jugador.position = new Vector3(-4, 1, 4);
        Paso();
        Assert.False(caja.isTrigger);
    }

    [Fact]
    public void a_door_set_to_start_open_is_animated_open_so_E_closes_it_on_screen()
    {
        Casa casa = Casa.Construir();
        // Set before Activar, the open state shows in the animator after one step, so the first E
        // closes it.
        casa.puerta.estado = Puerta.Estado.Abierta;
        casa.jugador.transform.position = new Vector3(-4, 1, 4);
        casa.Activar();
        Paso();
        Animator animador = casa.puerta.GetComponentInParent<Animator>();
        Assert.True(casa.puerta.esta_abierta && animador.GetInteger("Estado") == 1);
        Paso("e");
        Assert.True(!casa.puerta.esta_abierta && animador.GetInteger("Estado") == 0);
    }

    [Fact]
    public void the_shotgun_taken_once_the_painting_breaks_fires_a_cartridge_at_bone_hook_and_camera()
    {
        Casa casa = Casa.Construir();
        Transform r = casa.raiz.transform;
        Cuadro cuadro = Casa.Espejo<Cuadro>(r, new Vector3(0, 1.65f, -2));
        Escopeta escopeta = Poner<Escopeta>(casa, new Vector3(-2, 1.65f, 0));
        escopeta.cuadro = cuadro;
        Gancho gancho = Poner<Gancho>(casa, new Vector3(-2, 2.5f, 3), "RealTimeLight", "Gancho");
        CamaraDeVigilancia vigilancia = Poner<CamaraDeVigilancia>(casa, new Vector3(2, 2.5f, 3), "RealTimeLight", "CamaraDeVigilancia");
        Casa.Caja(Casa.Nuevo(r, "Pared", new Vector3(0, 1, 20), "Estatico"), new Vector3(60, 10, 1));
        casa.Activar();
        // After the first two presses nothing is held and the painting is whole. The hammer is
        // then taken and breaks the painting on the next E, and only the final E takes the
        // shotgun.
        Component[] vistos = { escopeta, cuadro, casa.martillo, cuadro, escopeta };
        for (int i = 0; i < vistos.Length; i++)
        {
            Mirar(casa, vistos[i].transform.position);
            Paso("e");
            if (i == 1) Assert.False(cuadro.ya_esta_roto || Cartera.cartera.objeto_en_mano);
        }
        Assert.Same(escopeta, Cartera.cartera.arma_en_mano);
        Assert.True(Anima(ObjetosEnMano.escopeta.transform, "E_Escopeta"));

        Esperar(1);
        Component[] blancos = { casa.hueso, gancho, gancho, vigilancia };
        for (int i = 0; i < blancos.Length; i++)
        {
            // A cartridge goes in before every shot except the second, so four presses fire three
            // times.
            if (i != 1) escopeta.asignar_cartucho();
            Mirar(casa, blancos[i].transform.position);
            Paso("space");
            if (i == 1) Assert.Equal(0, casa.puertaFinal.trabas_desbloqueadas); // no cartridge left
        }
        AudioSource disparo = casa.camara.GetComponent<AudioSource>();
        // Results per target: the bone shot knocks him out with the wake warning and a
        // SpringJoint, the hook falls and unlocks one lock, and the camera breaks.
        Assert.True(casa.psicopata.desmayado && disparo.isPlaying && disparo.clip.name == "escopeta_disparo");
        Assert.True(Object.FindObjectOfType<AvisoPsicopataDespierte>().aviso.activeSelf && Object.FindObjectOfType<SpringJoint>());
        Assert.True(Anima(ObjetosEnMano.escopeta.transform, "D_Escopeta"));
        Assert.False(gancho.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1, casa.puertaFinal.trabas_desbloqueadas);
        Assert.True(vigilancia.rota);
        Paso("r");
        Assert.Null(Cartera.cartera.arma_en_mano);
    }

    [Theory]
    [InlineData(3, false, 3)]
    [InlineData(3, true, 4)]
    [InlineData(2, false, 4)]
    [InlineData(2, true, 5)]
    [InlineData(1, false, 5)]
    [InlineData(1, true, 6)]
    [InlineData(0, false, 6)]
    [InlineData(0, true, 6)]
    public void the_final_door_opens_once_at_the_locks_its_difficulty_needs_and_starts_the_ending(int dificultad, bool bloqueos, int trabas)
    {
        // Worked rows: difficulty 3 needs 3 locks and each lower level needs one more, with
        // bloqueos adding one. Difficulty 1 with bloqueos thus needs 6, and difficulty 0 needs 6
        // either way.
        Casa casa = Casa.Construir(dificultad, bloqueos);
        casa.jugador.transform.position = new Vector3(-4, 1, -4);
        casa.Activar();
        PuertaFinal puerta = casa.puertaFinal;
        Mirar(casa, puerta.transform.position);
        // One lock short, E leaves the door shut and obtener_elemento gives -1.
        puerta.trabas_desbloqueadas = trabas - 1;
        Paso();
        Paso("e");
        Assert.False(puerta.abierta);
        Assert.Equal(-1, Vista.vista.obtener_elemento());
        puerta.trabas_desbloqueadas = trabas;
        Paso();
        Paso("e");
        Paso("e");
        Assert.True(puerta.abierta && Anima(puerta, "Abrir"));
        // The product is 1 only if each sound count is 1.
        Assert.Equal(1, Sonando("abrir_puerta_de_metal") * Sonando("suspenso_3"));
        // The ending hands over to the final psychopath and camera, turns off the player's camera,
        // controller and movement UI, and lowers the music.
        Assert.True(puerta.psicopataFinal.activeSelf && Object.FindObjectOfType<CamaraFinal>().camara.activeSelf);
        Assert.False(casa.camara.GetComponent<Camera>().enabled || casa.jugador.GetComponent<FP_Controller>().enabled);
        Assert.False(casa.interfaz.controles_de_movimiento.activeSelf || casa.interfaz.punto.activeSelf);
        Assert.True(Musica.musica.fuente.volume < 1);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void the_passage_within_reach_takes_the_player_through_and_a_chasing_psychopath_after_him(bool persiguiendo)
    {
        Casa casa = Casa.Construir();
        Transform r = casa.raiz.transform, jugador = casa.jugador.transform;
        Pasadiso pasadiso = Poner<Pasadiso>(casa, new Vector3(0, 1.6f, 1.5f));
        pasadiso.camara = casa.camara.gameObject;
        Animator animador = pasadiso.camara.AddComponent<Animator>();
        pasadiso.punto_1 = Casa.Nuevo(r, "Punto1", new Vector3(0, 1, 0.5f)).transform;
        pasadiso.punto_2 = Casa.Nuevo(r, "Punto2", new Vector3(0, 1, -4)).transform;
        // At z -1 the passage is out of reach; at the origin, one unit closer, it is in reach.
        jugador.position = new Vector3(0, 1, -1);
        casa.Activar();
        Paso();
        Assert.Equal(-1, Vista.vista.obtener_elemento());
        jugador.position = Vector3.up;
        Paso();
        // Chasing is set by pointing him at the player; the passage must then send him to punto_1
        // and keep the chase on.
        if (persiguiendo) casa.psicopata.actualizar_destino(jugador.position, Psicopata.PersiguiendoA.Jugador);
        Paso("e");
        AudioSource fuente = casa.camara.GetComponent<AudioSource>();
        Assert.True(Anima(animador, "Pasar") && fuente.isPlaying && fuente.clip.name == "atravesar_agujero");
        Assert.Equal(persiguiendo, casa.psicopata.EstadoPersecucion.enabled);
        Assert.Equal(persiguiendo, casa.psicopata.destino_actual.Equals(pasadiso.punto_1.position));
        Esperar(1.6f);
        // After 1.6 s the player stands at punto_2 and the camera animator is off.
        Assert.Equal(pasadiso.punto_2.position, jugador.position);
        Assert.False(animador.enabled);
    }
}
