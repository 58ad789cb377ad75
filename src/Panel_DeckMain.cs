using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The deck scene's main view: the account's deck in ten slots. Starting it starts the deck menu.
/// </summary>
public class Panel_DeckMain : MonoBehaviour
{
    public static Panel_DeckMain deckMain;
    public Scroll_Cartas scroll_deck_main;

    void Awake()
    {
        deckMain = this;
    }

    void Start()
    {
        scroll_deck_main.SetCartas(Conta.conta.Jogador.deck.deck, "Deck_Main");
        Deck_Menu2.deck_menu.Iniciar();
    }

    /// <summary>
    /// Shows the account's deck as it is now: once the menu's scrolls are first built, and after the
    /// deck was saved. The slots are built again only when other cards fill them.
    /// </summary>
    public void DeckMain()
    {
        List<Carta> deck = Conta.conta.Jogador.deck.deck;
        if (!scroll_deck_main.cartas_ui.Select(c => c.carta).SequenceEqual(deck))
        {
            scroll_deck_main.SetCartas(deck, "Deck_Main");
        }
        foreach (Carta_UI_Visual c in scroll_deck_main.cartas_ui)
        {
            c.AtualizarTextos();
        }
    }
}
