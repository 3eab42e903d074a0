using UnityEngine;

/// <summary>
/// CLASE PADRE de las armas: un objeto que se agarra como los demás y además dispara.
/// </summary>
public abstract class Arma : Objeto
{
    // Si tiene munición para el próximo disparo.
    protected bool cargada;

    public abstract void disparar();
}
