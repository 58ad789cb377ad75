/*
 * Runs one combatant's side of a fight from a Jogador. SetJogador takes its life, builds
 * deck_combate from its deck, fills name, level, photo and portrait, then calls
 * SetPersonagemCombate. Cards move from deck_combate to mao through DrawCard, and from mao to
 * campo through JogarCard or JogarCardRandom; JogarCard also moves the matching Carta_UI between
 * mao_ui and campo_ui. The deck counter shows the remaining deck for the player but deck plus hand
 * for the enemy, so an enemy draw leaves that number unchanged. Morrer ends the combat once and,
 * half a second later, reports a loss or a win.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class JogadorCombate : PersonagemCombate {
   
    public Jogador jogador;

    public List<Carta> deck_combate;
    public List<Carta> mao;
    public List<Carta> campo;

    public List<Carta_UI> mao_ui;
    public List<Carta_UI> campo_ui;

    public bool IsJogador;

    public Text txt_Nome;
    public Text txt_CartasDeck;
    public Text txt_Nivel ;
    
    public Image img_Sprite;
    public Image img_FundoCartasDeck;
    public Image img_Portrait;

    public Animator anim_deck;

    // Use this for initialization
    void Awake () {

        // The hand and field lists are created before any SetJogador call; deck_combate is only
        // assigned in SetJogador.
        mao = new List<Carta>();
        campo = new List<Carta>();

        mao_ui = new List<Carta_UI>();
        campo_ui = new List<Carta_UI>();
    }
	

    public void SetJogador(Jogador jogador, bool IsJogador)
    {
        this.jogador = jogador;
        this.IsJogador = IsJogador;

        this.Vida = jogador.Vida;
        this.deck_combate = Carta.DuplicarCartas(jogador.deck.deck);
        this.Spell = null;

        txt_Nome.text = jogador.Nome;
        txt_Nivel.text = jogador.Nivel + "";

        // Outside PvP the enemy's photo is replaced by its element's profile sprite, with the
        // Trials variant in trials mode. The player keeps their own Foto.
        if (!Lista_Stages.lista_stages.pvp)
        {
            
            if (!IsJogador)
            {
                if (!Lista_Stages.lista_stages.trials)
                {
                    jogador.Foto = jogador.LoadSpriteInimigo();
                    
                }
                else
                {
                    jogador.Foto = jogador.LoadSpriteInimigoTrials();
                }
            }
        }

        // Resources.Load returns null for a missing path, so this fallback also covers enemy
        // sprites that do not exist.
        if(jogador.Foto == null)
        {
            jogador.Foto = Conta.conta.AvatarDefault;
        }

        img_Sprite.sprite = jogador.Foto;
        img_Portrait.sprite = jogador.LoadPortrait();

        // IsInimigo must be set before the counter below, which picks its formula from it.
        IsInimigo = !IsJogador;

        SetPersonagemCombate(jogador.Vida, false, 0, jogador.elemento);

        if (!IsInimigo)
        {
            txt_CartasDeck.text = deck_combate.Count + "";
        }
        else
        {
            txt_CartasDeck.text = (deck_combate.Count + mao.Count) + "";
        }
    }

    /// <summary>
    /// Because ties use &gt;=, the later element index wins. Counts 3, 5, 5 return the third
    /// element, and an empty deck returns the last element rather than Neutral.
    /// </summary>
    public Elemento TestarTiposCartaDeck()
    {
        int mais_total = 0;
        int total = 0;
        Elemento mais_elemento = Elemento.Neutral;

        for (int i = 0; i < Elementos.n_elementos; i++)
        {
            total = ContarCartasTipo(deck_combate, Elementos.GetElementoPorNumero(i));
            if (total >= mais_total)
            {
                mais_total = total;
                mais_elemento = Elementos.GetElementoPorNumero(i);
            }
        }

        return mais_elemento;

    }

    public int ContarCartasTipo(List<Carta> lista, Elemento elemento)
    {
        return lista.FindAll(delegate (Carta Carta) { return Carta.Elemento == elemento; }).Count;
    }

    public Carta DrawCard()
    {
        Carta carta = null;

        if (deck_combate.Count > 0)
        {
            // The integer Random.Range excludes its maximum, so any card in the deck can be drawn.
            // An empty deck returns null without animating.
            carta = deck_combate[UnityEngine.Random.Range(0, deck_combate.Count)];
            mao.Add(carta);
            deck_combate.Remove(carta);
            anim_deck.Play("deck_draw");
            anim_deck.SetTime(0);
            if (!IsInimigo)
            {
                txt_CartasDeck.text = deck_combate.Count + "";
            }
            else
            {
                txt_CartasDeck.text = (deck_combate.Count + mao.Count) + "";
            }
        }

        return carta;
    }
    public void JogarCard(Carta_UI carta_ui)
    {
        mao.Remove(carta_ui.carta);
        campo.Add(carta_ui.carta);

        mao_ui.Remove(carta_ui);
        campo_ui.Add(carta_ui);

        if (!IsInimigo)
        {
            txt_CartasDeck.text = deck_combate.Count + "";
        }
        else
        {
            txt_CartasDeck.text = (deck_combate.Count + mao.Count) + "";
        }

    }
    public Carta JogarCardRandom()
    {
        // Needs a non-empty hand: the card is picked at random and moved to the field without
        // touching mao_ui.
        int id = UnityEngine.Random.Range(0, mao.Count);

        Carta carta = mao[id];

        mao.Remove(carta);
        campo.Add(carta);

        anim_deck.Play("deck_draw");
        anim_deck.SetTime(0);

        if (!IsInimigo)
        {
            txt_CartasDeck.text = deck_combate.Count + "";
        }
        else
        {
            txt_CartasDeck.text = (deck_combate.Count + mao.Count) + "";
        }

        return carta;

    }

    public override void Morrer()
    {
        FadeSpells();
        FadeBuffs();

        // acabou makes only the first death end the fight; a second death before TestarFim runs
        // changes nothing.
        if (!Combate.combate.acabou)
        {
            Combate.combate.acabou = true;
            Combate.combate.esperarMorta = true;
            Invoke("TestarFim", 0.5f);
        }

    }

    public void TestarFim()
    {
        // The player's own side dying means a loss; the other side dying means a win.
        if (IsJogador)
        {
            Combate.combate.Perder();
        }
        else
        {
            Combate.combate.Ganhar();
        }
    }


}
