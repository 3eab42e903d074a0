/*
 * Red key that can be taken only once the safe is open. Each frame it offers the grab action only
 * while caja_fuerte.abierta holds, and a grab attempt while the safe is closed does nothing.
 */
using UnityEngine;

public class LlaveRoja : Objeto
{
    public CajaFuerte caja_fuerte;
    public override void accion_general()
    {
        if (caja_fuerte.abierta)
        {
            base.accion_general();
            ObjetosEnMano.activar_elemento(ObjetosEnMano.llaveRoja, "E_Llave");
        }               
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        base.accion_secundaria(expulsarHaciaAdelante);
    }

    private void Update()
    {
        if (caja_fuerte.abierta)        
            asignar_accion(Accion.Agarrar, true);        
        else        
            asignar_accion(Accion.SinAccion, true);   
    }
}
