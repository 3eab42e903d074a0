/*
 * Checks the camera, look, music, loader, floor and settings scripts, each in a small scene of its
 * own. Every test calls Casa.Raiz for a fresh root and keeps it in the static r, so that N hangs
 * new objects under it. It fills in the scripts' fields before turning the root on, then steps
 * frames through Escena. Activar turns the root on and runs one 0.1 s frame, while some tests use
 * SetActive alone and drive the script by calling its methods.
 */
using UnityEngine;
using Xunit;
using static Escena;

public class CamaraTests
{
    /// <summary>
    /// Escena's assembly attribute runs tests one at a time, so each test can overwrite this root
    /// before it calls N.
    /// </summary>
    static Transform r;

    static void Activar()
    {
        r.gameObject.SetActive(true);
        Paso();
    }

    static GameObject N(string n, Vector3 p = default) => Casa.Nuevo(r, n, p);

    static readonly Vector3 X = new Vector3(1, 0, 0);

    /// <summary>
    /// Passes when the vectors are within 0.01 of each other, so rounded figures such as 0.707 for
    /// a 45° turn are close enough; the message shows both vectors.
    /// </summary>
    static void Cerca(Vector3 e, Vector3 a) => Assert.True(Vector3.Distance(e, a) < 0.01f, $"{e} != {a}");

    /// <summary>
    /// Builds a camera carrying FP_CameraLook, a Mirar_A of type Suave on the given axis at the
    /// origin, and a target at the given point, then runs one frame.
    /// </summary>
    static Mirar_A Suave(Mirar_A.Eje eje, Vector3 objetivo)
    {
        r = Casa.Raiz().transform;
        N("Camara").AddComponent<Camera>().gameObject.AddComponent<FP_CameraLook>();
        var a = N("Psicopata").AddComponent<Mirar_A>();
        (a.tipo, a.eje, a.objetivo) = (Mirar_A.Tipo.Suave, eje, N("Objetivo", objetivo).transform);
        Activar();
        return a;
    }

    [Fact]
    public void only_the_active_floors_renderers_are_on()
    {
        r = Casa.Raiz().transform;
        var o = N("Optimizador").AddComponent<Optimizador>();
        var m = new MeshRenderer[3];
        // Each floor's array holds one object whose renderer sits on a grandchild, so switching a
        // floor has to reach renderers two levels down.
        GameObject[] Piso(int i)
        {
            GameObject p = N("Piso");
            m[i] = Casa.Nuevo(Casa.Nuevo(p.transform, "Hijo", default).transform, "Nieto", default).AddComponent<MeshRenderer>();
            return new[] { p };
        }
        (o.objetosPiso1, o.objetosPiso2, o.objetosPiso3) = (Piso(0), Piso(1), Piso(2));
        // Concatenating bools gives True or False for each of the three floors in order.
        string Encendidos() => $"{m[0].enabled}{m[1].enabled}{m[2].enabled}";
        Activar();
        Assert.Equal("TrueFalseFalse", Encendidos());
        o.ActivarPiso(3);
        Assert.Equal("FalseFalseTrue", Encendidos());
        // After floor 2 and then floor 4 the result is what floor 2 alone gives, so calling with 4
        // does not switch on another floor's renderers.
        o.ActivarPiso(2);
        o.ActivarPiso(4);
        Assert.Equal("FalseTrueFalse", Encendidos());
    }

    [Fact]
    public void fading_the_music_lowers_its_volume_by_half_a_second_to_zero()
    {
        r = Casa.Raiz().transform;
        var fuente = N("Fuente").AddComponent<AudioSource>();
        N("Musica").AddComponent<Musica>().fuente = fuente;
        // No frame runs before Musica.musica is read, so the static has to be set while the root
        // turns on.
        r.gameObject.SetActive(true);
        Musica.musica.DesvanecerMusica();
        // Ten 0.1 s frames take the volume to 0.5, to three decimals, and 1.1 s more leaves it at
        // exactly zero.
        Esperar(1);
        Assert.Equal(0.5f, fuente.volume, 3);
        Esperar(1.1f);
        Assert.Equal(0f, fuente.volume);
    }

    [Fact]
    public void the_exterior_shows_the_loader_and_goes_on_at_the_skip_click_or_after_11_seconds()
    {
        r = Casa.Raiz().transform;
        // Two loaders share the scene: solo is left to its timer and clic gets the skip click.
        // Both start with the loader object off, so the first check shows the script turning it
        // on.
        Exterior Nuevo()
        {
            var ex = N("Exterior").AddComponent<Exterior>();
            (ex.cargador, ex.botonSaltar) = (N("Cargador"), N("Saltar"));
            ex.cargador.AddComponent<Animator>();
            ex.cargador.SetActive(false);
            return ex;
        }
        bool Cargando(Exterior ex) => ex.cargador.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Cargar");
        Exterior solo = Nuevo(), clic = Nuevo();
        // Counting Activar's frame, the click comes at 2.0 s. Solo's skip button is still up at
        // 10.9 s and is gone, with Cargar playing, at 11.2 s, so the timeout falls between those
        // two times.
        Activar();
        Assert.True(solo.cargador.activeSelf);
        Esperar(1.9f);
        clic.Saltar();
        Assert.False(clic.botonSaltar.activeSelf);
        Assert.True(Cargando(clic));
        // After Rebind, the final check that clic is not in Cargar shows its own timer does not
        // start loading a second time.
        clic.cargador.GetComponent<Animator>().Rebind();
        Esperar(8.9f);
        Assert.True(solo.botonSaltar.activeSelf);
        Esperar(0.3f);
        Assert.False(solo.botonSaltar.activeSelf);
        Assert.True(Cargando(solo));
        Assert.False(Cargando(clic));
    }

    [Fact]
    public void look_helpers_turn_toward_the_target_every_frame()
    {
        r = Casa.Raiz().transform;
        // The target is 90° to the right of +z. Mirar at smoothness 0.5 ends the first frame at
        // 45°, (0.707, 0, 0.707), while Mirar_A at its default type faces the target exactly.
        var t = N("Objetivo", new Vector3(10, 0, 0)).transform;
        var mirar = N("Mirar").AddComponent<Mirar>();
        (mirar.objetivo, mirar.suavidad) = (t, 0.5f);
        var estatico = N("Mirar_A").AddComponent<Mirar_A>();
        estatico.objetivo = t;
        Activar();
        Cerca(new Vector3(0.707f, 0, 0.707f), mirar.transform.forward);
        Cerca(X, estatico.transform.forward);
        t.position = new Vector3(0, 0, 10);
        // With the target moved to +z, Mirar turns from 45° to 22.5°, (0.383, 0, 0.924), half the
        // remaining angle again, while Mirar_A snaps to +z.
        Paso();
        Cerca(new Vector3(0.383f, 0, 0.924f), mirar.transform.forward);
        Cerca(Vector3.forward, estatico.transform.forward);
    }

    [Fact]
    public void smooth_look_turns_once_when_activated_with_a_zoom_to_25_and_back_to_60()
    {
        // The target is 90° to the right, yet after the set-up frame the smooth look still faces
        // +z because it waits for activado.
        var a = Suave(Mirar_A.Eje.Todos, new Vector3(10, 0, 0));
        var camara = Object.FindObjectOfType<Camera>();
        Cerca(Vector3.forward, a.transform.forward);
        a.activado = true;
        float menor = 60;
        // Twenty frames, two seconds, track the lowest field of view from 60. It reaches 25 during
        // the turn and is back at 60 at the end, the camera's own look stays off and activado has
        // cleared itself.
        for (int i = 0; i < 20; i++)
        {
            Paso();
            menor = System.Math.Min(menor, camara.fieldOfView);
        }
        Cerca(X, a.transform.forward);
        Assert.Equal((25f, 60f, false, false), (menor, camara.fieldOfView, camara.GetComponent<FP_CameraLook>().enabled, a.activado));
        // A later target move brings no turn, so one activation gives one turn.
        a.objetivo.position = new Vector3(0, 0, 10);
        Paso();
        Cerca(X, a.transform.forward);
    }

    [Fact]
    public void smooth_look_on_one_axis_turns_only_that_angle_the_short_way_to_the_exact_end_without_zoom()
    {
        // The target is yawed 30° and sits above the object, at (5, 10, 8.66). Starting from pitch
        // 20 and yaw 330, the short way to yaw 30 is 60° through 0, not 300° the other way. Every
        // frame's yaw must therefore lie in 330–360 or 0–30, with the pitch kept at 20.
        var a = Suave(Mirar_A.Eje.Y, Quaternion.Euler(0, 30, 0) * new Vector3(0, 10, 10));
        a.transform.eulerAngles = new Vector3(20, 330, 0);
        a.activado = true;
        for (int i = 0; i < 5; i++)
        {
            Paso();
            Vector3 e = a.transform.eulerAngles;
            Assert.True(System.Math.Abs(e.x - 20) < 0.01f && (e.y > 329.99f || e.y < 30.01f), e.ToString());
        }
        // After five frames the yaw is exactly 30, and the field of view never moved from 60.
        Cerca(new Vector3(20, 30, 0), a.transform.eulerAngles);
        Assert.Equal(60f, Object.FindObjectOfType<Camera>().fieldOfView);
    }

    [Fact]
    public void positioning_copies_only_what_its_flags_say()
    {
        r = Casa.Raiz().transform;
        var t = N("Objetivo", new Vector3(1, 2, 3)).transform;
        // Yaw 90 makes the target face +x, so a copied rotation shows as forward becoming X.
        t.rotation = Quaternion.Euler(0, 90, 0);
        var p = N("Copia").AddComponent<Posicionar>();
        (p.objetivo, p.copiarPosicion) = (t, true);
        r.gameObject.SetActive(true);
        // Copiar is called directly with no frame. With only position copied, the object moves to
        // (1, 2, 3) but keeps facing +z.
        p.Copiar();
        Cerca(t.position, p.transform.position);
        Cerca(Vector3.forward, p.transform.forward);
        (p.copiarPosicion, p.copiarRotacion, p.transform.position) = (false, true, Vector3.zero);
        // With only rotation copied, the zeroed position stays put and forward turns to +x.
        p.Copiar();
        Cerca(Vector3.zero, p.transform.position);
        Cerca(X, p.transform.forward);
    }

    [Fact]
    public void the_head_eases_down_when_crouching_and_back_up_when_standing()
    {
        r = Casa.Raiz().transform;
        // The player stands at height 1 with the head 1.65 above it in local terms, and the
        // heights checked below are local.
        var jugador = N("Jugador", Vector3.up);
        var fp = jugador.AddComponent<FP_Controller>();
        var cabeza = Casa.Nuevo(jugador.transform, "Cabeza", new Vector3(0, 1.65f, 0)).transform;
        cabeza.gameObject.AddComponent<SeguirCharacter>();
        r.gameObject.SetActive(true);
        fp.crouch = true;
        // One 0.02 s step, shorter than Escena's frame, already takes the local height to 0.52. A
        // second later it is 0, and a second after standing it is 0.65, not the 1.65 the head was
        // placed at.
        Engine.Step(0.02f);
        Assert.Equal(0.52f, cabeza.localPosition.y, 3);
        Esperar(1);
        Assert.Equal(0f, cabeza.localPosition.y, 3);
        fp.crouch = false;
        Esperar(1);
        Assert.Equal(0.65f, cabeza.localPosition.y, 3);
    }

    [Fact]
    public void each_vhs_slider_reaches_its_effect_value()
    {
        r = Casa.Raiz().transform;
        var c = N("Canvas").AddComponent<VHSCanvasControl>();
        var v = c._vhs = N("Efecto").AddComponent<VHS_Effect>();
        r.gameObject.SetActive(true);
        // Four distinct values show that each slider method writes its own field of the effect and
        // none of the others.
        c.NoiseTexture(0.1f);
        c.VerticalOffset(0.2f);
        c.OffsetColor(0.3f);
        c.OffsetDistortion(0.4f);
        Assert.Equal((0.1f, 0.2f, 0.3f, 0.4f), (v._textureIntensity, v._verticalOffset, v.offsetColor, v._OffsetDistortion));
    }
}
