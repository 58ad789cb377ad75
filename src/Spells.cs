using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The spell catalogue, from Resources/spells.
/// </summary>
public class Spells
{
    public static List<Spell> spells = CSVReader.Ler("spells").Skip(1).Select(l => new Spell(l[0], l[1])).ToList();

    /// <summary>
    /// null for an empty or unknown name: the card has no spell.
    /// </summary>
    public static Spell GetSpellByNome(string nome)
    {
        return spells.Find(s => s.Nome == nome);
    }
}
