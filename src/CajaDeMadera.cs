using UnityEngine;

/// <summary>
/// La caja de madera que guarda la llave azul: se agarra como los demás objetos y se rompe en la
/// morza (ver Morza).
/// </summary>
public class CajaDeMadera : Objeto
{
    // Las tablas de la caja, que saltan al romperla.
    public Rigidbody[] tablas;

    private Rigidbody cuerpo;
    private Collider colisionador;

    protected override void Awake()
    {
        base.Awake();
        cuerpo = GetComponent<Rigidbody>();
        colisionador = GetComponent<Collider>();
    }

    public override void accion_general()
    {
        base.accion_general();
        ObjetosEnMano.activar_elemento(ObjetosEnMano.caja_de_madera);
    }

    /// <summary>
    /// Sin físicas: la caja se queda quieta donde se puso.
    /// </summary>
    public void inmovilizar()
    {
        cuerpo.isKinematic = true;
        cuerpo.useGravity = false;
        cuerpo.velocity = Vector3.zero;
        cuerpo.angularVelocity = Vector3.zero;
    }

    /// <summary>
    /// La caja queda entera en su lugar: las tablas sujetas a ella.
    /// </summary>
    public void colocar()
    {
        for (int i = 0; i < tablas.Length; i++)
        {
            tablas[i].isKinematic = true;
            tablas[i].useGravity = false;
        }
    }

    /// <summary>
    /// La caja se rompe: las tablas se sueltan y caen girando.
    /// </summary>
    public void explotar()
    {
        for (int i = 0; i < tablas.Length; i++)
        {
            tablas[i].transform.parent = null;
            tablas[i].isKinematic = false;
            tablas[i].useGravity = true;
            tablas[i].angularVelocity = new Vector3(Random.Range(-3f, 3f), Random.Range(-3f, 3f), Random.Range(-3f, 3f));
        }
    }

    /// <summary>
    /// true: el collider deja pasar; false: vuelve a ser sólido.
    /// </summary>
    public void trigger(bool estado)
    {
        colisionador.isTrigger = estado;
    }
}
