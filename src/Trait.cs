/// <summary>
/// A player's passive trait at a level.
/// </summary>
public class Trait
{
    public string Id;
    public int Nivel;
    public int NivelMax;
    public int Valor;

    public Trait(string id, int nivelMax, int valor)
    {
        Id = id;
        NivelMax = nivelMax;
        Valor = valor;
    }

    public Trait(Trait trait, int nivel)
    {
        Id = trait.Id;
        NivelMax = trait.NivelMax;
        Valor = trait.Valor;
        Nivel = nivel;
    }

    /// <summary>
    /// A percentage: Valor per level, so life_boost (2 per level) at level 5 gives 10.
    /// </summary>
    public int GetValorTrait()
    {
        return Valor * Nivel;
    }
}
