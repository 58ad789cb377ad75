using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The trait catalogue, from Resources/traits. life_boost raises the player's life;
/// card_life_boost and card_damage_boost raise the life and damage of that player's cards.
/// </summary>
public class Lista_Traits
{
    public static List<Trait> traits = CSVReader.Ler("traits").Skip(1).Select(l => new Trait(l[0], int.Parse(l[1]), int.Parse(l[2]))).ToList();

    public static Trait GetTraitPorId(string id)
    {
        return traits.Find(t => t.Id == id);
    }
}
