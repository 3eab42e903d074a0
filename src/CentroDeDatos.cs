/*
 * Stores one value per key as JSON in a file named after the key under the persistent data path.
 * Each typed Guardar/Cargar pair passes its value through a shared static field. GuardarDatos
 * copies that field into a Datos record, and CargarDatos copies the record back into the field,
 * picking the field by the type tag string. Loading returns the field after the call, so a load
 * can change only the field its tag selects. A missing file resets every field instead.
 */
using UnityEngine;
using System.IO;
using System.Linq;
public static class CentroDeDatos {

    public static int datosInt;
    public static float datosFloat;
    public static string datosString;
    public static int[] datosArrayInt;
    public static Texture2D[] datosTexture2D;

    /// <summary>
    /// Every key maps to rutaArchivo + "/" + key + ".dat", so key "puntos" becomes
    /// ".../puntos.dat". Saving again overwrites the whole file.
    /// </summary>
    public static string rutaArchivo = Application.persistentDataPath;

    [System.Serializable]
    private class Datos {
        public int datosInt;
        public float datosFloat;
        public string datosString;
        public int[] datosArrayInt;
        // Each texture as its PNG in Base64: JsonUtility writes a Texture2D only as a reference to
        // its instance, which a later session cannot load back.
        public string[] datosTexture2D;
    }

    public static void GuardarInt(string key, int valor) {
        datosInt = valor;
        GuardarDatos("Int", key);
    }

    public static int CargarInt(string key) {
        CargarDatos("Int", key);
        return datosInt;
    }

    public static void GuardarFloat(string key, float valor) {
        datosFloat = valor;
        GuardarDatos("Float", key);
    }

    public static float CargarFloat(string key) {
        CargarDatos("Float", key);
        return datosFloat;
    }

    public static void GuardarString(string key, string valor) {
        datosString = valor;
        GuardarDatos("String", key);
    }

    public static string CargarString(string key) {
        CargarDatos("String", key);
        return datosString;
    }

    public static void GuardarArrayInt(string key, int[] valor) {
        datosArrayInt = valor;
        GuardarDatos("ArrayInt", key);
    }

    public static int[] CargarArrayInt(string key) {
        CargarDatos("ArrayInt", key);
        return datosArrayInt;
    }

    public static void GuardarTexture2D(string key, Texture2D[] valor) {
        datosTexture2D = valor;
        GuardarDatos("Texture2D", key);
    }

    public static Texture2D[] CargarTexture2D(string key) {
        CargarDatos("Texture2D", key);
        return datosTexture2D;
    }

    /// <summary>
    /// Only the field named by tipo is copied, and the others stay at their Datos defaults. A key
    /// saved as "Float" and then loaded as "Int" therefore yields the default datosInt. An
    /// unmatched tag writes an all-default record.
    /// </summary>
    public static void GuardarDatos(string tipo, string key) {
        FileStream archivo = File.Create(rutaArchivo + "/" + key + ".dat");
        Datos datos = new Datos();

        switch (tipo) {
            case "Int":
                datos.datosInt = datosInt;
                break;
            case "Float":
                datos.datosFloat = datosFloat;
                break;
            case "String":
                datos.datosString = datosString;
                break;
            case "ArrayInt":
                datos.datosArrayInt = datosArrayInt;
                break;
            case "Texture2D":
                // A null array stays null. Otherwise each texture becomes Base64 text of its PNG
                // bytes, in the same order.
                datos.datosTexture2D = datosTexture2D?.Select(textura => System.Convert.ToBase64String(textura.EncodeToPNG())).ToArray();
                break;
        }

        StreamWriter escritor = new StreamWriter(archivo);
        escritor.Write(JsonUtility.ToJson(datos));
        escritor.Close();
    }

    public static void CargarDatos(string tipo, string key) {
        if (File.Exists(rutaArchivo + "/" + key + ".dat")) {
            FileStream archivo = File.Open(rutaArchivo + "/" + key + ".dat", FileMode.Open);
            StreamReader lector = new StreamReader(archivo);
            // The fallback keeps the switch below from reading a null record when the text
            // deserializes to nothing.
            Datos datos = JsonUtility.FromJson<Datos>(lector.ReadToEnd()) ?? new Datos();

            switch (tipo) {
                case "Int":
                    datosInt = datos.datosInt;
                    break;
                case "Float":
                    datosFloat = datos.datosFloat;
                    break;
                case "String":
                    datosString = datos.datosString;
                    break;
                case "ArrayInt":
                    datosArrayInt = datos.datosArrayInt;
                    break;
                case "Texture2D":
                    datosTexture2D = datos.datosTexture2D?.Select(png => {
                        // The 2x2 size only allocates the texture. LoadImage replaces it with the
                        // PNG's own size.
                        Texture2D textura = new Texture2D(2, 2);
                        textura.LoadImage(System.Convert.FromBase64String(png));
                        return textura;
                    }).ToArray();
                    break;
            }

            lector.Close();
        }
        else {
            datosInt = 0;
            datosFloat = 0.0f;
            datosString = string.Empty;
            datosArrayInt = null;
            datosTexture2D = null;
        }
    }
}
