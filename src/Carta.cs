using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A card: a catalogue template in Lista_Cartas.cartas (level 1, base stats) or a copy of one.
/// Descricao is the card's code (e.g. "Fire21"), which fusions and item keys use.
/// </summary>
public class Carta
{
    public int ID;
    public string Nome;
    public string Descricao;
    public Elemento Elemento;
    public int Estrelas;
    public int Nivel;
    public int Xp;
    public int Upgrades;
    public int Vida;
    public int Dano;
    public Spell Spell;
    public Sprite Sprite;
    public bool deck;
    public Jogador jogador;

    public Carta(int id, string nome, string descricao, Elemento elemento, int estrelas, int vida, int dano, Spell spell)
    {
        ID = id;
        Nome = nome;
        Descricao = descricao;
        Elemento = elemento;
        Estrelas = estrelas;
        Nivel = 1;
        Vida = vida;
        Dano = dano;
        Spell = spell;
    }

    public Carta(Carta carta)
    {
        ID = carta.ID;
        Nome = carta.Nome;
        Descricao = carta.Descricao;
        Elemento = carta.Elemento;
        Estrelas = carta.Estrelas;
        Nivel = carta.Nivel;
        Xp = carta.Xp;
        Upgrades = carta.Upgrades;
        Vida = carta.Vida;
        Dano = carta.Dano;
        Spell = carta.Spell;
        Sprite = carta.Sprite;
        deck = carta.deck;
        jogador = carta.jogador;
    }

    /// <summary>
    /// A card of jogador's, in the deck when deck is true; its boost comes from jogador's traits.
    /// </summary>
    public Carta(Carta carta, bool deck, Jogador jogador) : this(carta)
    {
        this.deck = deck;
        this.jogador = jogador;
    }

    public void LoadSprite()
    {
        Sprite = Resources.Load<Sprite>("Cartas/" + Descricao);
    }

    /// <summary>
    /// Power is life plus damage.
    /// </summary>
    public int CalcularForcaCarta(Carta carta)
    {
        return carta.Vida + carta.Dano;
    }

    public int CalcularForcaBoost(Carta carta)
    {
        return CalcularBoost(carta, carta.Vida, "card_life_boost") + CalcularBoost(carta, carta.Dano, "card_damage_boost");
    }

    /// <summary>
    /// The owner's trait adds its percentage of the stat, rounded up as in Jogador.GetVidaTrait.
    /// </summary>
    internal static int CalcularBoost(Carta carta, int valor, string id)
    {
        Trait t = carta.jogador == null || carta.jogador.traits == null ? null : carta.jogador.traits.Find(x => x.Id == id);
        return t == null ? 0 : (valor * t.GetValorTrait() + 99) / 100;
    }

    /// <summary>
    /// A card sells for 10 gold per star per level.
    /// </summary>
    public int CalcularGoldCarta(Carta carta)
    {
        return 10 * carta.Estrelas * carta.Nivel;
    }

    public static List<Carta> DuplicarCartas(List<Carta> cartas)
    {
        return cartas.ConvertAll(c => new Carta(c));
    }

    /// <summary>
    /// Level n takes 100 x n XP to finish.
    /// </summary>
    public static int CalcularXpMax(Carta carta)
    {
        return 100 * carta.Nivel;
    }

    /// <summary>
    /// Five levels per star.
    /// </summary>
    public static int CalcularNivelMax(int estrelas)
    {
        return 5 * estrelas;
    }

    /// <summary>
    /// Xp holds the total XP the server keeps; this turns it into Nivel and the XP inside it.
    /// </summary>
    public static Carta CalcularNivelXpCarta(Carta carta)
    {
        int xp = carta.Xp;
        carta.Nivel = 1;
        carta.Xp = 0;
        return CalcularNivelXpCartaTemp(carta, xp);
    }

    /// <summary>
    /// The inverse of CalcularNivelXpCarta: the XP of the finished levels plus Xp.
    /// </summary>
    public static int CalcularXpTotal(Carta carta)
    {
        Carta c = new Carta(carta);
        int xp = carta.Xp;
        for (c.Nivel = 1; c.Nivel < carta.Nivel; c.Nivel++)
        {
            xp += CalcularXpMax(c);
        }
        return xp;
    }

    /// <summary>
    /// Each finished level carries its overflow into the next; XP left at the level cap is dropped.
    /// </summary>
    public static Carta CalcularNivelXpCartaTemp(Carta carta, int xp)
    {
        carta.Xp += xp;
        while (carta.Nivel < CalcularNivelMax(carta.Estrelas) && carta.Xp >= CalcularXpMax(carta))
        {
            carta.Xp -= CalcularXpMax(carta);
            carta.Nivel++;
        }
        if (carta.Nivel >= CalcularNivelMax(carta.Estrelas))
        {
            carta.Xp = 0;
        }
        return carta;
    }

    /// <summary>
    /// Each level above 1 adds 10% of the catalogue card's base stats, and each enhancement 20%,
    /// rounded down.
    /// </summary>
    public static Carta CalcularStatsCarta(Carta carta)
    {
        Carta b = Lista_Cartas.cartas[carta.ID];
        int pct = 100 + 10 * (carta.Nivel - 1) + 20 * carta.Upgrades;
        carta.Vida = b.Vida * pct / 100;
        carta.Dano = b.Dano * pct / 100;
        return carta;
    }

    /// <summary>
    /// A consumed card gives 100 XP per star plus 20 per level above 1.
    /// </summary>
    public static int CalcularUpgradeXP(Carta carta)
    {
        return 100 * carta.Estrelas + 20 * (carta.Nivel - 1);
    }

    /// <summary>
    /// Consuming a card costs 50 gold per star of that card.
    /// </summary>
    public static int CalcularCustoUpgrade(Carta carta)
    {
        return 50 * carta.Estrelas;
    }

    /// <summary>
    /// The next enhancement costs 200 gold per star and 5 stones, both times the enhancement's
    /// number (Upgrades + 1).
    /// </summary>
    public static int CalcularCustoEnchant(Carta carta)
    {
        return 200 * carta.Estrelas * (carta.Upgrades + 1);
    }

    public static int CalcularCustoPedras(Carta carta)
    {
        return 5 * (carta.Upgrades + 1);
    }
}
