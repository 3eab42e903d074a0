/*
 * Hammer pickup: a grab runs Objeto's pickup, then shows the held hammer model, starting at its
 * "E_Martillo" animation.
 */
using UnityEngine;

public class Martillo : Objeto
{
    public override void accion_general()
    {
        base.accion_general();
        ObjetosEnMano.activar_elemento(ObjetosEnMano.martillo, "E_Martillo");
    }
    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        base.accion_secundaria(expulsarHaciaAdelante);
    }
}
