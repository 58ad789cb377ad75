/// <summary>
/// A card's spell, as the spells table lists it.
/// </summary>
public class Spell
{
    public string Nome;
    public string Descricao;

    public Spell(string nome, string descricao)
    {
        Nome = nome;
        Descricao = descricao;
    }
}
