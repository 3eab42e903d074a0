/// <summary>
/// When used, runs the base behaviour and then shows the in-hand pinza element "E_Pinza"; the
/// secondary action only defers to the base.
/// </summary>
public class Pinza : Objeto
{

    public override void accion_general()
    {
        base.accion_general();
        ObjetosEnMano.activar_elemento(ObjetosEnMano.pinza, "E_Pinza");
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        base.accion_secundaria(expulsarHaciaAdelante);
    }
}
