/*
 * Groups a list of cards under a name and sums their strength, life and damage, or the parts of
 * those that come from boosts. The list passed to the constructor is kept as it is, not copied.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A named list of cards with its totals; the boosts are the parts of them that the owner's
/// traits add.
/// </summary>
public class Deck
{
    public string Nome;
    public List<Carta> deck;
    public int Forca;
    public int Vida;
    public int Dano;

    public Deck()
    {
        deck = new List<Carta>();
    }

    /// <summary>
    /// Adding or removing through this deck also changes the caller's list, since both refer to the
    /// same object.
    /// </summary>
    public Deck(string nome, List<Carta> deck)
    {
        Nome = nome;
        this.deck = deck;
    }

    public static List<Carta> DuplicarDeck(List<Carta> deck)
    {
        return Carta.DuplicarCartas(deck);
    }

    public void AdicionarCarta(Carta carta)
    {
        deck.Add(carta);
    }

    public void RemoverCarta(Carta carta)
    {
        deck.Remove(carta);
    }

    public int CalcularForcaDeck()
    {
        return deck.Sum(c => c.CalcularForcaCarta(c));
    }

    /// <summary>
    /// The life, damage and boost sums that take a list add up that list, not this deck's own.
    /// </summary>
    public int CalcularVidaDeck(List<Carta> deck)
    {
        return deck.Sum(c => c.Vida);
    }

    public int CalcularDanoDeck(List<Carta> deck)
    {
        return deck.Sum(c => c.Dano);
    }

    /// <summary>
    /// Each card computes its own boost, and this sums them.
    /// </summary>
    public int CalcularForcaBoostDeck()
    {
        return deck.Sum(c => c.CalcularForcaBoost(c));
    }

    public int CalcularVidaBoostDeck(List<Carta> deck)
    {
        return deck.Sum(c => Carta.CalcularBoost(c, c.Vida, "card_life_boost"));
    }

    public int CalcularDanoBoostDeck(List<Carta> deck)
    {
        return deck.Sum(c => Carta.CalcularBoost(c, c.Dano, "card_damage_boost"));
    }
}
