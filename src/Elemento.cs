/// <summary>
/// Card element. Fire to Dark (0 to 3) index Conta.Pedras, Elementos.cor_elementos and the element
/// filters; Neutral is no card's element.
/// </summary>
public enum Elemento
{
    Fire,
    Water,
    Nature,
    Dark,
    Neutral
}
