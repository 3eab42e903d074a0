/*
 * Tests the game and scene state scripts, the saved-data helpers of CentroDeDatos and the
 * sensitivity setting. Scene tests build objects under a fresh Casa.Raiz root kept in r, fill in
 * fields, turn the root on and step a frame with Paso. The saving tests first call Carpeta to
 * point rutaArchivo at a new empty temporary folder, so files from earlier runs are not read. The
 * clock tests reach the scene state through its static instead of the object they add.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static CentroDeDatos;
using static Escena;

public class EscenaTests
{
    static Transform r;

    static GameObject N(string n) => Casa.Nuevo(r, n, Vector3.zero);

    /// <summary>
    /// A negative difficulty skips EstablecerOpciones, leaving the options as the game state starts
    /// with them; the third argument, false, is pisosCrujen.
    /// </summary>
    static EstadoJuego Juego(int dif, bool bloqueos = false, string codigo = "")
    {
        var j = N("EstadoJuego").AddComponent<EstadoJuego>();
        if (dif >= 0) j.EstablecerOpciones(dif, bloqueos, false, codigo);
        return j;
    }

    /// <summary>
    /// Each item list gets three fresh objects and each lock one, all placed before the root turns
    /// on. Activation and the one frame after it are when the set-up can switch them.
    /// </summary>
    static EstadoEscena Preparar(int dif, bool bloqueos)
    {
        r = Casa.Raiz().transform;
        Juego(dif, bloqueos);
        var e = N("EstadoEscena").AddComponent<EstadoEscena>();
        GameObject U() => N("x");
        GameObject[] L() => new[] { U(), U(), U() };
        (e.pinzas, e.martillos, e.tenazas, e.codigos, e.llavesOxidadas) = (L(), L(), L(), L(), L());
        (e.soplete, e.llaveRoja, e.llaveAzul, e.cajaDeMadera, e.electricidad) = (U(), U(), U(), U(), U());
        (e.madera, e.candadoRojo, e.candadoAzul, e.soga, e.tubo) = (U(), U(), U(), U(), U());
        r.gameObject.SetActive(true);
        Paso();
        return e;
    }

    /// <summary>
    /// The EstadoEscena added here is reached through its static, read straight after AddComponent
    /// with no frame run, and each SumarHora adds one hour.
    /// </summary>
    static EstadoEscena Reloj(int horas)
    {
        Casa.Raiz();
        new GameObject().AddComponent<EstadoEscena>();
        for (int h = 0; h < horas; h++) EstadoEscena.estadoEscena.SumarHora();
        return EstadoEscena.estadoEscena;
    }

    /// <summary>
    /// Saves one value of each kind under the key plus a suffix. For n = 7 these are 7, 3.5, v7,
    /// {7} and a 7 × 1 texture whose last pixel, x = 6, is (1, 0, 0.2, 1).
    /// </summary>
    static void GuardarTodo(string k, int n)
    {
        GuardarInt(k + "i", n);
        GuardarFloat(k + "f", n / 2f);
        GuardarString(k + "s", "v" + n);
        GuardarArrayInt(k + "a", new[] { n });
        var textura = new Texture2D(n, 1);
        textura.SetPixel(n - 1, 0, new Color(1, 0, 0.2f, 1));
        GuardarTexture2D(k + "t", new[] { textura });
    }

    static void Carpeta() => rutaArchivo = Directory.CreateTempSubdirectory().FullName;

    [Fact]
    public void the_first_game_state_keeps_its_options_and_a_later_one_destroys_itself()
    {
        r = Casa.Raiz().transform;
        var primero = N("EstadoJuego").AddComponent<EstadoJuego>();
        // The first game state gets its options before activation. The second, given difficulty 0
        // after activation, is gone after one frame and did not replace the first's options, so
        // difficulty 3 still reads as Facil.
        primero.EstablecerOpciones(3, true, true, "ITOWN");
        r.gameObject.SetActive(true);
        var segundo = Juego(0);
        Paso();
        Assert.Same(primero, EstadoJuego.estadoJuego);
        Assert.True(primero && !segundo);
        Assert.Equal((EstadoJuego.Dificultad.Facil, true, true, "ITOWN"),
            (primero.dificultad, primero.bloqueosAdicionales, primero.pisosCrujen, primero.codigoEnEscena));
    }

    // Active counts in field order; -1: options never set.
    [Theory]
    [InlineData(3, false, "111100100111000")]
    [InlineData(3, true, "111110111111100")]
    [InlineData(2, false, "111110111111100")]
    [InlineData(2, true, "111110111111110")]
    [InlineData(1, false, "111110111111110")]
    [InlineData(1, true, "111111111111111")]
    [InlineData(0, false, "111111111111111")]
    [InlineData(-1, false, "111110111111110")]
    [InlineData(4, true, "000000000000000")]
    public void scene_setup_turns_on_only_the_items_and_locks_of_the_difficulty_and_option(int dif, bool bloqueos, string activos)
    {
        var e = Preparar(dif, bloqueos);
        var listas = new[] { e.pinzas, e.martillos, e.tenazas, e.codigos, e.llavesOxidadas };
        var trabas = new[] { e.soplete, e.llaveRoja, e.llaveAzul, e.cajaDeMadera, e.electricidad, e.madera, e.candadoRojo, e.candadoAzul, e.soga, e.tubo };
        // The string is five list counts followed by ten lock flags. For difficulty 3 without
        // extra locks, 111100100111000 means one each of pinzas, martillos, tenazas and codigos,
        // no llavesOxidadas, and among the locks only llaveRoja, electricidad, madera and
        // candadoRojo on. No case has more than one item of a list on, and unset options (-1) give
        // the same string as difficulty 2 with extra locks.
        Assert.Equal(activos, string.Concat(listas.Select(l => l.Count(o => o.activeSelf)).Concat(trabas.Select(o => o.activeSelf ? 1 : 0))));
    }

    [Fact]
    public void the_pick_of_an_item_list_can_be_any_of_its_items()
    {
        // Sixty fresh scenes are built at difficulty 0, where each list has one item on. Every
        // index 0, 1 and 2 must be chosen at least once, and a list with none on would add -1 and
        // fail the check.
        var elegidos = Enumerable.Range(0, 60).Select(_ => System.Array.FindIndex(Preparar(0, false).tenazas, o => o.activeSelf));
        Assert.Equal(new[] { 0, 1, 2 }, elegidos.Distinct().OrderBy(i => i));
    }

    [Fact]
    public void each_hour_added_shows_in_the_clock()
    {
        // Three hours show as 03:00 without using up the lives.
        var e = Reloj(3);
        Assert.Equal((3, "03:00", false), (e.ObtenerHora(), e.ObtenerHoraEnTexto(), e.SinVidas()));
    }

    [Fact]
    public void lives_run_out_only_past_the_fifth_hour()
    {
        // Five hours still leave lives, and six do not.
        Assert.False(Reloj(5).SinVidas());
        Assert.True(Reloj(6).SinVidas());
    }

    [Theory]
    [InlineData("ITOWN", false, true)]
    [InlineData("", true, false)]
    [InlineData("OTRO", true, true)]
    [InlineData("OTRO", false, false)]
    public void the_scene_code_switches_its_gameplay_on_or_off_or_leaves_it(string codigo, bool antes, bool despues)
    {
        // ITOWN switches the iTown gameplay object off, an empty code switches it on, and any
        // other code leaves it as it was.
        r = Casa.Raiz().transform;
        Juego(2, false, codigo);
        var itown = N("iTown");
        itown.SetActive(antes);
        N("Codigo").AddComponent<CodigoEnEscena>().iTownGamePlay = itown;
        r.gameObject.SetActive(true);
        Paso();
        Assert.Equal(despues, itown.activeSelf);
    }

    [Fact]
    public void saved_data_loads_back_by_key_from_one_file_a_key()
    {
        Carpeta();
        GuardarTodo("a", 7);
        GuardarTodo("b", 9);
        // Two keys of five values each make ten .dat files, one per key.
        Assert.Equal(10, Directory.GetFiles(rutaArchivo, "*.dat").Length);
        Assert.Equal((7, 3.5f, "v7", 7, 7), (CargarInt("ai"), CargarFloat("af"),
            CargarString("as"), CargarArrayInt("aa")[0], CargarTexture2D("at")[0].width));
        // The texture comes back pixel by pixel: x = 6 is the last column of the 7-wide texture
        // saved under a.
        Assert.Equal(new Color(1, 0, 0.2f, 1), CargarTexture2D("at")[0].GetPixel(6, 0));
    }

    [Fact]
    public void a_missing_key_loads_defaults_even_after_another_key_was_loaded()
    {
        Carpeta();
        GuardarTodo("a", 7);
        // After a saved texture loads, a missing key still gives null.
        Assert.Single(CargarTexture2D("at"));
        Assert.Null(CargarTexture2D("n"));
        GuardarTodo("a", 7);
        // Key a is saved again between the loads, and a missing key still reads as 0, 0, an empty
        // string and a null array.
        Assert.Equal((0, 0f, "", (int[])null), (CargarInt("n"), CargarFloat("n"),
            CargarString("n"), CargarArrayInt("n")));
    }

    [Fact]
    public void sensitivity_saves_the_cameras_value_then_applies_and_restores_the_sliders()
    {
        Carpeta();
        r = Casa.Raiz().transform;
        var look = N("Camara").AddComponent<FP_CameraLook>();
        var go = N("Sensibilidad");
        var slider = go.AddComponent<Slider>();
        var s = go.AddComponent<Sensibilidad>();
        // With no file in the fresh folder, activation gives the slider 2 and saves 2 under key s.
        r.gameObject.SetActive(true);
        Assert.Equal((2f, 2f), (slider.value, CargarFloat("s")));
        slider.value = 5;
        // AsignarValor copies the slider's value to the camera's sensitivity.
        s.AsignarValor();
        Assert.Equal(5f, look.LookSensitivity);
        (look.LookSensitivity, slider.value) = (1, 1);
        // After both are reset to 1, turning the object off and on brings back the last value, 5,
        // for both the slider and the camera.
        go.SetActive(false);
        go.SetActive(true);
        Assert.Equal((5f, 5f), (slider.value, look.LookSensitivity));
    }
}
