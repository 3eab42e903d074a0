/*
 * Tests for taking, holding, throwing and using objects. Each test builds a scene with
 * Casa.Construir, adjusts it, starts it with Activar and then advances it through Escena's
 * statically imported Paso, Esperar and Mirar. Results are read from shared singletons such as
 * Cartera.cartera and Vista.vista. Setup changes therefore come before Activar, and a Paso usually
 * follows any move before the view or the hand is checked. Poner and Anima are also used by
 * PuertasTests.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Escena;

public class ObjetosTests
{
    class Botella : Objeto
    {
        /// <summary>
        /// liviano is set after base.Awake, so it overrides whatever the base assigns there. The
        /// throwing theory uses this as its light object.
        /// </summary>
        protected override void Awake() { base.Awake(); liviano = true; }
    }

    /// <summary>
    /// Builds a 0.3 cube under the house root, named after T, with a box collider and a body from
    /// the Casa helpers, and attaches T last, once both exist.
    /// </summary>
    internal static T Poner<T>(Casa casa, Vector3 p, string capa = "Elemento", string etiqueta = "Untagged") where T : Component
    {
        GameObject go = Casa.Nuevo(casa.raiz.transform, typeof(T).Name, p, capa, etiqueta);
        Casa.Caja(go, new Vector3(0.3f, 0.3f, 0.3f));
        Casa.Cuerpo(go);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Checks only the current state on layer 0, so an Animator still in a transition toward estado
    /// reads false.
    /// </summary>
    internal static bool Anima(Component c, string estado) =>
        c.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(estado);

    [Theory]
    [InlineData("Elemento", 2f, 1)]
    [InlineData("ElementoConColision", 2f, 1)]
    [InlineData("Default", 2f, -1)]
    [InlineData("Elemento", 3.5f, -1)]
    public void Vista_finds_the_element_ahead_on_its_layers_within_range(string capa, float z, int accion)
    {
        Casa casa = Casa.Construir();
        casa.martillo.gameObject.layer = LayerMask.NameToLayer(capa);
        casa.martillo.transform.position = new Vector3(0, 1.6f, z);
        casa.Activar();
        Paso();
        // Worked cases: at z 2 either element layer gives 1, while the Default layer at z 2 or the
        // Elemento layer at z 3.5 gives -1.
        Assert.Equal(accion, Vista.vista.obtener_elemento());
    }

    [Fact]
    public void a_held_bone_hides_the_action_in_view_until_R_lets_it_go()
    {
        Casa casa = Casa.Construir();
        casa.jugador.transform.position = new Vector3(2.8f, 1, 12);
        casa.Activar();
        Paso();
        // Before the ragdoll the bone cannot be taken, as the knockout test checks, so he is
        // knocked down first and given a step.
        casa.psicopata.ragdoll(true);
        Paso();
        Mirar(casa, casa.hueso.transform.position);
        Paso("e");
        Paso();
        Assert.Same(casa.hueso, Cartera.cartera.hueso_en_mano);
        // The bone stays the element in view with Agarrar, yet obtener_elemento gives -1 and only
        // the lower icon shows.
        Assert.Equal(Elemento.Accion.Agarrar, Vista.vista.elemento_en_vista.accion);
        Assert.Equal(-1, Vista.vista.obtener_elemento());
        Assert.True(!casa.controlador.imagenPrincipal.enabled && casa.controlador.imagenInferior.enabled);
        Paso("r");
        Assert.Null(Cartera.cartera.hueso_en_mano);
    }

    [Fact]
    public void a_click_takes_what_is_in_view_Soltar_throws_it_and_the_icons_follow()
    {
        Casa casa = Casa.Construir();
        casa.Activar();
        Image icono = casa.controlador.imagenPrincipal, enMano = casa.controlador.imagenInferior;
        Esperar(6); // the blink hides the Soltar button
        Assert.True(icono.enabled && !enMano.enabled);
        Assert.Equal("Agarrar", icono.sprite.name);
        casa.controlador.OnPointerDown(null);
        // The controller click took the hammer; looking at the mirror then turns the main icon to
        // Romper after two steps.
        Mirar(casa, casa.espejo.transform.position);
        Paso();
        Paso();
        Assert.Same(casa.martillo, Cartera.cartera.objeto_en_mano);
        Assert.True(icono.enabled && enMano.enabled);
        Assert.Equal("Romper", icono.sprite.name);
        // Soltar throws rather than drops: one step later the hammer moves faster than 4 along x.
        Object.FindObjectOfType<Soltar>().OnPointerDown(null);
        Paso();
        Assert.True(casa.martillo.GetComponent<Rigidbody>().velocity.x > 4);
        Assert.False(enMano.enabled);
    }

    [Fact]
    public void C_crouches_and_stands_only_without_a_ceiling_above()
    {
        Casa casa = Casa.Construir();
        // A thin ceiling at height 2.5 blocks standing, so the second C keeps the crouch until the
        // ceiling is deactivated.
        GameObject techo = Casa.Nuevo(casa.raiz.transform, "Techo", new Vector3(0, 2.5f, 0), "Techo");
        Casa.Caja(techo, new Vector3(2, 0.1f, 2));
        casa.Activar();
        FP_Controller fp = casa.jugador.GetComponent<FP_Controller>();
        Paso("c");
        Assert.True(fp.crouch);
        Paso("c");
        Assert.True(fp.crouch);
        techo.SetActive(false);
        Paso("c");
        Assert.False(fp.crouch);
    }

    [Fact]
    public void taking_another_object_drops_the_held_one_and_shows_its_hand_model()
    {
        Casa casa = Casa.Construir();
        // The array order is the order in which successive E presses must take them; the Casa
        // hammer is third.
        Objeto[] objetos = { Poner<Pinza>(casa, new Vector3(0, 1.6f, 1)), Poner<LlaveOxidada>(casa, new Vector3(0, 1.6f, 1.5f)),
            casa.martillo, Poner<LlaveAzul>(casa, new Vector3(0, 1.6f, 2.5f)) };
        casa.Activar();
        GameObject[] modelos = { ObjetosEnMano.pinza, ObjetosEnMano.llaveOxidada, ObjetosEnMano.martillo, ObjetosEnMano.llaveAzul };
        string[] animaciones = { "E_Pinza", "E_Llave", "E_Martillo", "E_Llave" };
        for (int i = 0; i < objetos.Length; i++)
        {
            Paso("e");
            Assert.Same(objetos[i], Cartera.cartera.objeto_en_mano);
            Assert.True(Anima(modelos[i].transform, animaciones[i]));
            // From the second pickup on, the previous hand model hides and the previous object is
            // back in the world, active and non-kinematic.
            if (i == 0) continue;
            Assert.False(modelos[i - 1].activeSelf);
            Assert.True(objetos[i - 1].gameObject.activeSelf && !objetos[i - 1].GetComponent<Rigidbody>().isKinematic);
        }
    }

    [Theory]
    [InlineData("Piso", false, false)]
    [InlineData("Escalera", false, true)]
    [InlineData("Untagged", false, false)]
    [InlineData("Piso", true, false)]
    public void R_throws_the_object_off_a_balcony_and_a_heavy_one_landing_on_floor_or_stairs_calls_the_psychopath(string suelo, bool liviano, bool vidrio)
    {
        Casa casa = Casa.Construir();
        // In the untagged case a 20 by 20 carpet covers the floor, so the object lands on an
        // untagged collider; otherwise the floor itself gets the tag.
        if (suelo == "Untagged") Casa.Caja(Casa.Nuevo(casa.raiz.transform, "Alfombra", new Vector3(0, 0.025f, 5)), new Vector3(20, 0.05f, 20));
        else casa.piso.tag = suelo;
        Objeto objeto = liviano ? Poner<Botella>(casa, new Vector3(0, 1.6f, 1.5f)) : casa.martillo;
        objeto.sonidoAlCaer = vidrio ? Objeto.SonidoAlCaer.Vidrio : Objeto.SonidoAlCaer.Solido;
        casa.Activar();
        Paso("e");
        casa.jugador.transform.position += new Vector3(0, 2.6f, 0);
        Paso("r");
        Assert.True(objeto.gameObject.activeSelf && objeto.GetComponent<Rigidbody>().velocity.z > 4);
        Esperar(1.5f);
        Assert.True(objeto.transform.position.y > 0);
        // Noise needs a tagged floor and a heavy object. For example, Escalera, heavy and glass
        // gives one caida_botella, no caida_objeto, and a chase to within 0.5 of the landed
        // object.
        bool ruido = suelo != "Untagged" && !liviano;
        Assert.Equal(ruido && !vidrio ? 1 : 0, Sonando("caida_objeto_1") + Sonando("caida_objeto_2"));
        Assert.Equal(ruido && vidrio ? 1 : 0, Sonando("caida_botella"));
        Assert.Equal(ruido, casa.psicopata.EstadoPersecucion.enabled);
        Assert.Equal(ruido, Vector3.Distance(objeto.transform.position, casa.psicopata.destino_actual) < 0.5f);
    }

    [Fact]
    public void an_object_thrown_into_water_floats_up_to_its_level()
    {
        Casa casa = Casa.Construir();
        // The box is 20 high with its center moved down 10, so it spans y -20 to 0 and its top
        // sits at ground level.
        Casa.Caja(Casa.Nuevo(casa.raiz.transform, "Agua", new Vector3(40, 0, 3), etiqueta: "Agua"), new Vector3(10, 20, 10), true).center = new Vector3(0, -10, 0);
        casa.Activar();
        Paso("e");
        casa.jugador.transform.position = new Vector3(40, 1, 0);
        Paso("r");
        Esperar(2);
        Rigidbody rb = casa.martillo.GetComponent<Rigidbody>();
        float y = casa.martillo.transform.position.y;
        // After 2 s in the water the body is kinematic and without gravity, yet it keeps rising
        // over the next 2 s.
        Assert.True(rb.isKinematic && !rb.useGravity);
        Esperar(2);
        Assert.True(casa.martillo.transform.position.y > y);
    }

    [Fact]
    public void the_red_key_is_offered_and_taken_only_once_the_safe_is_open()
    {
        Casa casa = Casa.Construir();
        LlaveRoja llave = Poner<LlaveRoja>(casa, new Vector3(0, 1.6f, 1.5f));
        llave.caja_fuerte = Casa.Nuevo(casa.raiz.transform, "CajaFuerte", Vector3.zero).AddComponent<CajaFuerte>();
        casa.Activar();
        Paso("e");
        Assert.Null(Cartera.cartera.objeto_en_mano);
        Assert.Equal(-1, Vista.vista.obtener_elemento());
        llave.caja_fuerte.abierta = true;
        Paso();
        Paso("e");
        Assert.Same(llave, Cartera.cartera.objeto_en_mano);
        Assert.True(Anima(ObjetosEnMano.llaveRoja.transform, "E_Llave"));
    }

    [Fact]
    public void E_takes_the_clothing_with_a_sound_and_hides_it()
    {
        Casa casa = Casa.Construir();
        Vestimenta ropa = Poner<Vestimenta>(casa, new Vector3(0, 1.6f, 1.5f));
        ropa.accion = Elemento.Accion.Agarrar; // as the scene sets it
        casa.Activar();
        Paso("e");
        Assert.False(ropa.gameObject.activeSelf);
        Assert.Equal(1, Sonando("agarrar_objeto"));
    }

    [Fact]
    public void the_vise_takes_the_held_crate_and_crushing_it_shows_the_blue_key_with_a_noise()
    {
        Casa casa = Casa.Construir();
        CajaDeMadera caja = Poner<CajaDeMadera>(casa, new Vector3(0, 1.6f, 1.5f));
        // One plank with its own body; crushing must leave it non-kinematic.
        caja.tablas = new[] { Casa.Cuerpo(Casa.Nuevo(caja.transform, "Tabla", caja.transform.position)) };
        caja.GetComponent<Rigidbody>().isKinematic = false;
        Morza morza = Poner<Morza>(casa, new Vector3(-2, 1.65f, 0));
        GameObject llave = Casa.Nuevo(morza.transform, "LlaveAzul", morza.transform.position);
        morza.gameObject.AddComponent<Animator>();
        morza.caja_de_madera = caja;
        morza.caja_posicion = Vector3.up;
        casa.Activar();
        Paso("e");
        // Taking the crate shows its hand model while the blue key under the vise stays hidden.
        Assert.True(ObjetosEnMano.caja_de_madera.activeSelf && !llave.activeSelf);
        Mirar(casa, morza.transform.position);
        Paso("e");
        Assert.False(Cartera.cartera.objeto_en_mano || ObjetosEnMano.caja_de_madera.activeSelf);
        Assert.True(caja.gameObject.activeSelf && caja.GetComponent<BoxCollider>().isTrigger && caja.GetComponent<Rigidbody>().isKinematic);
        Assert.Same(morza.transform, caja.transform.parent);
        Assert.Equal(Elemento.Accion.SinAccion, caja.accion);
        // A second E on the vise crushes the crate: the key appears, Cerrar plays, the crate is
        // solid again and the chase heads to the player.
        Paso("e");
        Assert.True(llave.activeSelf && Anima(morza, "Cerrar"));
        Assert.False(caja.GetComponent<BoxCollider>().isTrigger || caja.tablas[0].isKinematic);
        Assert.True(casa.psicopata.EstadoPersecucion.enabled);
        Assert.Equal(casa.jugador.transform.position, casa.psicopata.destino_actual);
    }
}
