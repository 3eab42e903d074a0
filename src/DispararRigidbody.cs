using UnityEngine;

/// <summary>
/// Script asignado a los huesos del psicópata.
/// Este script dispara al esqueleto cuando recibe un disparo enviado por el escopeta al psicópata.
/// Ver la función "disparar" y el script "Escopeta".
/// </summary>
public class DispararRigidbody : MonoBehaviour
{
    // Referencia al psicópata.
    Psicopata psicopata;

    /// <summary>
    /// The joint lives on a separate object and is kept across shots, so later shots reuse it and
    /// only move its anchor.
    /// </summary>
    SpringJoint joint;
    Rigidbody body;

    private void Awake()
    {
        psicopata = FindObjectOfType<Psicopata>();
        body = GetComponent<Rigidbody>();
    }

    // Esta función dispara el hueso.
    // Parámetros:
    // - origen = origen del rayo o la posición de la cámara => el rayo se dispara desde la cámara, y el rayo servirá como "mira" para disparar hacia un lado determinado.
    // - direccion = la dirección del rayo.
    // - fuerza = una distancia extra que se suma cuando el hueso sea disparado.
    // - posicion_hueso = la posición de el propio hueso al cual se le esté disparando.
    public void disparar(Vector3 origen, Vector3 direccion, float fuerza, Vector3 posicion_hueso)
    {
        // Para disparar, tiramos un rayo.
        RaycastHit hit = new RaycastHit();
        // Only "Estatico" and "Techo" are tested, so the hit point is on a wall or ceiling and
        // never on a bone; with nothing within 100 units the shot does not move the bone.
        if (Physics.Raycast(origen, direccion, out hit, 100.0f, LayerMask.GetMask("Estatico", "Techo")))
        {
            // Si no hay una joint amarrada actualmente,
            if (!joint)
            {
                // creamos una rigidbody.
                GameObject obj = new GameObject("Rigidbody Arrastrador");
                Rigidbody rigidbody_arrastrador = obj.AddComponent<Rigidbody>();
                // Agregamos una joint (articulación); la joint servirá para jalar nuestro esqueleto.
                joint = obj.AddComponent<SpringJoint>();
                // Usando esta función podemos elegir algún punto del rigidbody para asignar como punto de anclaje de las joints.
                joint.autoConfigureConnectedAnchor = false;
                // Esta rigidbody específicamente no necesita de las leyes de la gravedad, por lo que podemos hacerla kinematica.
                rigidbody_arrastrador.isKinematic = true;
            }

            // Creamos un rayo que siempre tiene la dirección del rayo que se arrojó anteriormente.
            Ray ray = new Ray(origen, direccion);

            // La distancia entre la cámara y este hueso.
            float distancia_origen_hueso = Vector3.Distance(origen, posicion_hueso);
            // La distancia entre la cámara y la superficie en la que se disparó.
            float distancia_origen_superficie = Vector3.Distance(origen, hit.point);
            // La distancia entre este hueso y la superficie en la que se disparó.
            float distancia_hueso_superficie = Vector3.Distance(posicion_hueso, hit.point);

            // punto_distancia:
            // Estamos tomando algunas distancias y le vamos a dar un punto determinado en el cual tenemos que disparar,
            // esto con la finalidad de jalar al esqueleto con un poco de más fuerza al lugar en donde se disparó.
            // por esto necesitamos saber el origen de donde disparamos, un poco de fuerza extra, además de saber la distancia entre el hueso y la superficie.
            float punto_distancia =
                distancia_origen_hueso + fuerza <= distancia_origen_superficie ?
                distancia_origen_hueso + fuerza :
                distancia_origen_hueso + distancia_hueso_superficie;
            // Example: bone 4 from the origin, fuerza 1.5, surface 10 away gives 5.5; with the
            // surface 5 away, 5.5 exceeds it, so the bone-to-surface distance is added to 4
            // instead.
            Vector3 punto_ray = ray.GetPoint(punto_distancia);

            // The connected bone is pulled towards this point.
            joint.transform.position = punto_ray;
            joint.connectedBody = body;
            // The pull lasts 0.1 s; the method name in the string must match desenganchar.
            Invoke("desenganchar", 0.1f);
        }
    }

    /// <summary>
    /// Only the connection is cleared; the joint object stays for the next shot.
    /// </summary>
    private void desenganchar()
    {
        joint.connectedBody = null;
    }
}
