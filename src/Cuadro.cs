/// <summary>
/// El cuadro que tapa la escopeta: se rompe con el martillo igual que un espejo.
/// </summary>
public class Cuadro : Espejo
{
}
