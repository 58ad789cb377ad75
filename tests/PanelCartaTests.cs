/*
 * Exercises the card panel through the scene: selling cards from the inventory and the deck, the
 * spell and fusion views, and the collection screen. Abrir opens the panel straight from
 * UI_Manager, while Vender goes through the three clicks a player makes. Results are read from the
 * changed texts and, after a relaunch against the same server URL, from the account the server
 * returns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The card panel, selling a card, and the collection.
/// </summary>
public class PanelCartaTests
{
    /// <summary>
    /// Opens the panel for a new Carta built from the list entry and runs the engine until idle, so
    /// the panel is filled before it is returned.
    /// </summary>
    static Panel_Carta_UI Abrir(string descricao)
    {
        UI_Manager.ui_manager.AbrirPanelCarta(new Carta(Lista_Cartas.GetCartaPorNome(descricao)), "panel");
        Engine.RunUntilIdle();
        return UI_Manager.ui_manager.panel_carta;
    }

    /// <summary>
    /// Clicks the card's visual, then the sell button on the card panel, then the confirm button.
    /// </summary>
    static void Vender(string carta)
    {
        Jogo.Tocar("click " + carta + "/Visual Clicar");
        Jogo.Tocar("click Panel_Carta VenderCarta");
        Jogo.Tocar("click Panel_ConfirmSell Sell");
    }

    [Fact]
    public void VenderDaOGoldETiraACartaDaContaEDoServidorMenosAUltimaDoDeck()
    {
        string url = Teste.Iniciar();
        Teste.Registrar("Ana");
        Jogo.Tocar("load Deck_Novo");
        Jogo.TextosMudados();

        // Fire12 sells for 10, which shows on the sell button and in the confirm dialog; gold goes
        // from 1000 to 1010 and the panel closes.
        Vender("scroll_inventory/pos_cartas/Fire12");
        string[] t = Jogo.TextosMudados().ToArray();
        Assert.Contains("Gerentes/UI/Panel_Carta/panel_spells/panel_botoes/txt_Sell: 10", t);
        Assert.Contains("Gerentes/UI/Panel_ConfirmSell/txt_valor: 10", t);
        Assert.Contains("Deck_Novo/Panel_Conta/txt_gold: 1010", t);
        Assert.False(UI_Manager.ui_manager.panel_carta.gameObject.activeSelf);
        // Two Fire11 and two Fire12 leave the deck, so only Fire13 remains.
        foreach (string d in new[] { "Fire11", "Fire11", "Fire12", "Fire12" }) Vender("scroll_deck/pos_cartas/" + d);

        // The last card in the deck opens without the buttons panel, so it offers no sell button.
        Jogo.Tocar("click scroll_deck/pos_cartas/Fire13/Visual Clicar");
        Assert.False(UI_Manager.ui_manager.panel_carta.panel_botoes.activeSelf);
        Assert.Single(Deck_Menu2.deck_menu.scroll_deck.cartas_ui);
        Assert.Empty(Engine.Errors);
        // The relaunch reads the account back: 1050 is the starting 1000 plus the 50 brought by
        // the five sales, and the deck and inventory hold only the unsold cards.
        Jogo.Iniciar(url);
        Assert.Equal(1050, Conta.conta.Gold);
        Assert.Equal("Fire13", Assert.Single(Conta.conta.Jogador.deck.deck).Descricao);
        Assert.Equal("Fire11", Assert.Single(Conta.conta.Inventory).Descricao);
    }

    [Fact]
    public void PainelMostraFeiticoEFusoesOuQueNaoHa()
    {
        Teste.Iniciar();
        Teste.Registrar("Ana");
        Jogo.TextosMudados();

        // Fire22 shows the spell Burn, and its fusion row pairs Lava Golem with the result
        // Phoenix.
        Panel_Carta_UI p = Abrir("Fire22");
        Assert.False(p.panel_botoes.activeSelf);
        Jogo.Tocar("click Panel_Carta Fusions");
        string[] t = Jogo.TextosMudados().ToArray();
        Assert.Contains("Gerentes/UI/Panel_Carta/panel_spells/Spell/txt_nome: Burn", t);
        Assert.Contains("Gerentes/UI/Panel_Carta/panel_fusions/scroll_fusion_content/fusion_pos/Panel_Fusao(Clone)/txt_carta: Lava Golem", t);
        Assert.Contains("Gerentes/UI/Panel_Carta/panel_fusions/scroll_fusion_content/fusion_pos/Panel_Fusao(Clone)/txt_resultado: Phoenix", t);

        // Closing from the fusions goes back to the spells; a card without recipes says so.
        Jogo.Tocar("click Panel_Carta Fechar");
        Assert.True(p.panel_spells.activeSelf);
        // The same panel object p is reused for Fire13, so the hidden first fusion row is checked
        // on p.
        Abrir("Fire13");
        Jogo.Tocar("click Panel_Carta Fusions");
        Assert.Contains("Gerentes/UI/Panel_Carta/panel_fusions/txt_NoFusions: This card doesn't have Fusions.", Jogo.TextosMudados());
        Assert.False(p.fusions_Panel[0].gameObject.activeInHierarchy);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ColecaoContaAsCartasDaConta()
    {
        Teste.Iniciar();
        // Element 0 starts with three fire cards, so the collection lists 24 cards: 3 owned and 21
        // shown as CartaVazia placeholders.
        Teste.Registrar("Ana", 0);

        Jogo.Tocar("click Panel_Collection SetPainel");

        Assert.Contains("Menu/Panel_Collection/txt_cards: 3 / 24 cards", Jogo.TextosMudados());
        Panel_Collection p = Object.FindObjectOfType<Panel_Collection>();
        Assert.Equal(24, p.cartas.Count);
        // Fire first, weakest first: the three owned fire cards lead.
        Assert.All(p.cartas.Take(3), g => Assert.NotNull(g.GetComponentInChildren<Carta_UI_Visual>()));
        Assert.Equal(21, p.cartas.Count(g => g.GetComponent<CartaVazia>() != null));
        Assert.Empty(Engine.Errors);

        // Opened again before it was filled, it still holds each card once.
        p.SetPainel();
        p.SetPainel();
        Engine.RunUntilIdle();
        Assert.Equal(24, p.cartas.Count);
    }
}
