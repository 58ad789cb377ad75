/*
 * Holds a player's or opponent's profile and combat setup: deck, spell, traits, element, level,
 * photo and PvP stats. Base life comes from level through GetVidaNivel. Constructors that receive
 * traits use GetVidaTrait instead, so a "life_boost" trait adds a percentage. The copy constructor
 * assigns references, so the copy shares its deck and traits list with the source. LoadPortrait
 * and the enemy sprite loaders build Resources paths from level and element.
 */
using UnityEngine;
using System.Collections.Generic;


public class Jogador {

    public Deck deck;
    public string Nome;
    public string facebook_id;
    public int Vida;
    public int Nivel;
    public int Xp;
    public int TrofeusPvp;
    public int Rank;
    public int WinsPvp;
    public int JogosPvp;
    public int Estrelas;
    public int avatarId;
    public Sprite Sprite;
    public Sprite Foto;

    public Sprite Portrait;

    public Spell spell;
    public List<Trait> traits;

    public Elemento elemento;

    public Jogador()
    {
        this.deck = new Deck();
        this.traits = new List<Trait>();
    }

    public Jogador(string Nome, int Nivel, int Xp, Sprite sprite, Deck deck, Spell spell, List<Trait> traits)
    {
        this.Nome = Nome;
        this.Nivel = Nivel;
        this.Xp = Xp;
        this.Sprite = sprite;

        this.deck = deck;
        this.spell = spell;
        this.traits = traits;

        Vida = GetVidaTrait(false);
        
    }
    /// <summary>
    /// Builds an opponent from names: the sprite comes from "Treinadores/", the spell is looked up
    /// by name and the cards are added one by one. traits stays null, which GetVidaTrait treats as
    /// no boost.
    /// </summary>
    public Jogador(string Nome, int Nivel, string sprite, Carta[] cartas, string spell, Elemento elemento)
    {
        this.Nome = Nome;
        this.Nivel = Nivel;
        this.Vida = GetVidaNivel(Nivel);
        this.Xp = 0;
        this.Sprite = Resources.Load<Sprite>("Treinadores/" + sprite);
        this.elemento = elemento;

        this.deck = new Deck();
        this.spell = Spells.GetSpellByNome(spell);

        foreach (Carta c in cartas)
        {
            deck.AdicionarCarta(c);
        }
    }

    /// <summary>
    /// Nivel and Vida stay 0 here until SetNivel is called; the photo starts as the account's
    /// default avatar.
    /// </summary>
    public Jogador(string Nome, Elemento elemento)
    {

        this.Nome = Nome;
        this.Xp = 0;
        this.Foto = Conta.conta.AvatarDefault;
        this.elemento = elemento;

        this.deck = new Deck();
        this.traits = new List<Trait>();
    }

    public Jogador(string Nome, int Nivel, Sprite sprite, Deck deck, Spell spells, List<Trait> traits)
    {
        this.Nome = Nome;
        this.Nivel = Nivel;
        this.Sprite = sprite;

        this.deck = deck;
        this.spell = spells;
        this.traits = traits;

        Vida = GetVidaTrait(false);

    }

    public Jogador(string Nome, int Nivel, Deck deck, Spell spell, List<Trait> traits)
    {
        this.Nome = Nome;
        this.Nivel = Nivel;

        this.deck = deck;
        this.spell = spell;
        this.traits = traits;

        Vida = GetVidaTrait(false);
    }

    public Jogador(Jogador jogador)
    {
        Nome = jogador.Nome;
        Nivel = jogador.Nivel;
        Xp = jogador.Xp;
        deck = jogador.deck;
        Sprite = jogador.Sprite;
        spell = jogador.spell;
        traits = jogador.traits;
        elemento = jogador.elemento;

        // Life is recomputed from the copied level and traits rather than taken from the source's
        // current Vida.
        Vida = GetVidaTrait(false);
        Foto = jogador.Foto;
        Estrelas = jogador.Estrelas;
        avatarId = jogador.avatarId;
        facebook_id = jogador.facebook_id;
        JogosPvp = jogador.JogosPvp;
        WinsPvp = jogador.WinsPvp;
        TrofeusPvp = jogador.TrofeusPvp;
        Rank = jogador.Rank;
    }

    public void SetNivel(int nivel)
    {
        Nivel = nivel;
        // Uses the plain level formula, so a life_boost trait is not applied here.
        Vida = GetVidaNivel(nivel);
    }

    /// <summary>
    /// Level 1 or below gives 500. Each further level adds 50 plus 15 for every step already taken:
    /// level 2 is 550, level 3 is 615 (550+50+15) and level 4 is 695.
    /// </summary>
    public static int GetVidaNivel(int nivel)
    {
        int incremento = 15;
        int boost = 50;
        int vidaBasica = 500;
        int vida = vidaBasica;
        for(int i = 0; i < nivel - 1; i++)
        {
            vida = vida + boost + (incremento*i);
        }

        return vida;
    }

    /// <summary>
    /// With boost true only the extra life is returned, otherwise base plus extra. Example: level 3
    /// (615) with a trait value of 10 gives ceil(61.5) = 62, so 62 or 677.
    /// </summary>
    public int GetVidaTrait(bool boost)
    {
        int total = GetVidaNivel(Nivel);

        Trait t = null;

        if(traits != null)
            t = traits.Find(x => x.Id == "life_boost");

        if (t != null)
        {
            int x = Mathf.CeilToInt(total * (t.GetValorTrait() * 0.01f));
            if (boost) { return x; }
            return x + total;
        }
        else
        {
            if (boost) { return 0; }
            return total;
        }
    }

    public Sprite LoadPortrait()
    {
        int maxLevel = 20;
        // The border tier is floor(level / 5) + 1, capped at 20: level 12 loads PortraitBorder3,
        // and level 100 would give 21, so it loads PortraitBorder20.
        float level = Mathf.Floor(Nivel / 5f) + 1;
        if (level > maxLevel)
        {
            level = maxLevel;
        }
        return Resources.Load<Sprite>("Portraits/PortraitBorder" + level);
    }

    public Sprite LoadSpriteInimigo()
    {
        // The element's enum value indexes Elementos.nomes_elementos to form the profile sprite
        // name.
        return Resources.Load<Sprite>("Inimigos/Perfil"+ Elementos.nomes_elementos[(int)elemento]);
    }
    public Sprite LoadSpriteInimigoTrials()
    {
        return Resources.Load<Sprite>("Inimigos/Perfil" + Elementos.nomes_elementos[(int)elemento] + "Trials");
    }
}
