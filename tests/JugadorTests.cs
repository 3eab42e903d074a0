/*
 * Plays a whole house built by Casa.Construir. E with the hammer in view puts it in Cartera's hand
 * and hides the world copy, and E aimed at the mirror breaks it: its collider turns off, its first
 * glass rigidbody goes non-kinematic and one break sound plays.
 */
using UnityEngine;
using Xunit;
using static Escena;

public class JugadorTests
{
    [Fact]
    public void E_takes_the_hammer_in_view_and_breaks_the_mirror_with_it()
    {
        Casa casa = Casa.Construir();
        casa.Activar();
        Paso("e");
        Assert.Same(casa.martillo, Cartera.cartera.objeto_en_mano);
        Assert.False(casa.martillo.gameObject.activeSelf);
        Assert.True(ObjetosEnMano.martillo.activeSelf);

        Mirar(casa, casa.espejo.transform.position);
        Paso("e");
        Assert.True(casa.espejo.ya_esta_roto);
        Assert.False(casa.espejo.GetComponent<BoxCollider>().enabled);
        Assert.False(casa.espejo.vidrios[0].isKinematic);
        Assert.Equal(1, Sonando("romper_vidrio"));
    }
}
