/// <summary>
/// A fusion recipe seen from its first card: Nome1 and Nome2 are the two cards' Descricao,
/// Resultado the Descricao of the card they make.
/// </summary>
public class Fusion
{
    public string Nome1;
    public string Nome2;
    public string Resultado;

    public Fusion(string nome1, string nome2, string resultado)
    {
        Nome1 = nome1;
        Nome2 = nome2;
        Resultado = resultado;
    }
}
