/*
 * Runs the deck scene through scripted commands ("load", "click", "drag", "tap", "toggle") sent to
 * Jogo.Tocar. It checks either component fields or Jogo.TextosMudados, which gives "path: text"
 * lines for texts that changed. Abrir lets a test change the account before the scene loads, then
 * reads TextosMudados once and throws the result away. Later asserts therefore see only texts
 * changed by the test's own steps. A restart with Jogo.Iniciar from the saved url checks that the
 * deck reached the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The deck scene from the start: a Fire player (deck Fire11 x2, Fire12 x2, Fire13; inventory
/// Fire11, Fire12; 1000 gold, 5 stones each) builds the deck, trains, fuses and enhances.
/// </summary>
public class DeckTests
{
    /// <summary>
    /// Inv is the path of card slots in the inventory, D is the prefix of deck menu text paths, and
    /// Falta is the start of the not-enough warning line, to which the missing resource is
    /// appended.
    /// </summary>
    const string Inv = "scroll_inventory/pos_cartas/", D = "Deck_Novo/Deck_Menu2/", Falta = "Gerentes/UI/panel_not_enough/txt_not_enough: Not enough ";

    static Deck_Menu2 Abrir(Action<Conta> conta = null)
    {
        Teste.Iniciar();
        Teste.Registrar("Ana");
        // Runs before the scene loads, so any cards added here are already shown when the scene
        // opens.
        conta?.Invoke(Conta.conta);
        Jogo.Tocar("load Deck_Novo");
        Jogo.TextosMudados();
        return Deck_Menu2.deck_menu;
    }

    /// <summary>
    /// Builds a card by name at level 5 with its stats worked out; a Water11 built this way can't
    /// be trained, as a later test shows.
    /// </summary>
    static Carta Nivel5(string d) => Carta.CalcularStatsCarta(new Carta(Lista_Cartas.GetCartaPorNome(d)) { Nivel = 5 });

    static void Menu(string chamada) => Jogo.Tocar("click Deck_Menu2 " + chamada);
    /// <summary>
    /// The drag starts from the card's Visual child and ends on the target object.
    /// </summary>
    static void Drag(string carta, string alvo) => Jogo.Tocar("drag " + carta + "/Visual " + alvo);
    static int Quantas(List<Carta> cartas, string d) => cartas.Count(c => c.Descricao == d);

    [Fact]
    public void MontarODeckGuardaNaContaENoServidor()
    {
        string url = Teste.Iniciar();
        Teste.Registrar("Ana");
        Jogo.Tocar("load Deck_Novo");
        Jogo.TextosMudados();
        Drag(Inv + "Fire12", "scroll_deck");
        Drag("scroll_deck/pos_cartas/Fire13", "scroll_inventory");
        // Dropped anywhere else, a card goes back to its place.
        Drag("scroll_deck/pos_cartas/Fire11", "Panel_Conta");
        string[] t = Jogo.TextosMudados().ToArray();
        Assert.Contains(D + "panel_deck/txt_Forca: 345", t);
        Assert.Contains(D + "panel_deck/txt_Forca: 294", t);
        Assert.Contains(D + "panel_inventory/txt_Inventory: Inventory: (7) 1/40", t);

        // A tap opens the card panel for that card.
        Jogo.Tocar("click " + Inv + "Fire13/Visual Clicar");
        Assert.Equal("Fire13", UI_Manager.ui_manager.panel_carta.carta_UI_original.carta.Descricao);

        Menu("Confirmar");
        Jogo.Tocar("click Panel_DeckMain DeckMain");
        Assert.Contains("Deck_Novo/Panel_DeckMain/scroll_deck_main/pos_cartas/CartaVazia(Clone)/txt_numero: Empty 6", Jogo.TextosMudados());
        Assert.Empty(Engine.Errors);

        // After the restart, the deck still holds three Fire12: the two from the start plus the
        // one moved in. Fire13 now sits only in the inventory.
        Jogo.Iniciar(url);
        Assert.Equal(3, Quantas(Conta.conta.Jogador.deck.deck, "Fire12"));
        Assert.Equal(0, Quantas(Conta.conta.Jogador.deck.deck, "Fire13"));
        Assert.Equal(1, Quantas(Conta.conta.Inventory, "Fire13"));
    }

    [Fact]
    public void TreinoPedeAntesDeConsumirCartaDoDeckEDepoisSobeONivel()
    {
        Deck_Menu2 m = Abrir();
        Menu("Upgrade");
        Drag(Inv + "Fire12", "scroll_upgrade_carta");
        Drag(Inv + "Fire11", "scroll_upgrade_monte");
        Drag(Inv + "Fire13", "scroll_upgrade_monte");
        string[] t = Jogo.TextosMudados().ToArray();
        Assert.Contains(D + "panel_upgrade/txt_Xp_Extra: +200 XP<color=#48ff41ff> (+132)</color>", t);
        // Fire12 is the card being trained, and Fire11 and Fire13 are consumed; the panel shows
        // 200 XP plus a 132 bonus, for a cost of 100.
        Assert.Contains(D + "panel_upgrade/txt_custo_upgrade: 100", t);

        Menu("Train false");
        // Fire13 comes from the deck, so a confirmation panel opens before it can be consumed.
        Assert.True(UI_Manager.ui_manager.panel_cartas_deck_train.gameObject.activeSelf);
        Jogo.Tocar("click Panel_CartasDeckTrain Yes");
        // After Yes, the result waits for a tap before the level is applied.
        Assert.True(m.esperar_tapTrain);
        Jogo.Tocar("tap");

        Carta treinada = m.carta_upgrade.carta;
        Assert.Equal(3, treinada.Nivel);
        Assert.Equal(32, treinada.Xp);
        Assert.Equal(900, Conta.conta.Gold);
        // The two consumed cards leave 5 of the 7 cards, and the gold is 1000 - 100 = 900.
        Assert.Equal(5, Conta.conta.Inventory.Count + Conta.conta.Jogador.deck.deck.Count);
        Assert.Equal(0, Quantas(Conta.conta.Jogador.deck.deck, "Fire13"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FusaoDeDuasCartasNoNivelMaximoDaANovaCarta()
    {
        Deck_Menu2 m = Abrir(c => c.Inventory.AddRange(new[] { Nivel5("Fire11"), Nivel5("Fire12") }));
        Menu("Fusion");
        Drag(Inv + "Fire11", "scroll_fusion1");
        Drag(Inv + "Fire12", "scroll_fusion2");
        string[] t = Jogo.TextosMudados().ToArray();
        Assert.Contains(D + "panel_fusion/scroll_fusion3/pos_cartas/Fire22/Visual/txt_nome: Blaze Wolf", t);
        // Fusing two level-5 cards shows Fire22 as the result and costs 322, which leaves 1000 -
        // 322 = 678 gold.
        Assert.Contains(D + "panel_fusion/txt_custo_fusion: 322", t);

        Menu("Fuse");
        Jogo.Tocar("tap");

        Assert.Equal(678, Conta.conta.Gold);
        Assert.Equal(1, Quantas(Conta.conta.Inventory, "Fire22"));
        // Both level-5 cards used in the fusion are gone.
        Assert.DoesNotContain(Conta.conta.Inventory, c => c.Nivel == 5);
        Assert.Equal(1, Conta.conta.colection[Lista_Cartas.GetCartaPorNome("Fire22").ID]);
        // The new card is listed as coming from the inventory.
        Assert.Equal("inventory", m.scroll_inventory.cartas_ui.Find(c => c.carta.Descricao == "Fire22").origem);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EnhanceGastaPedrasEOuroOuAvisaQueFaltam()
    {
        Abrir();
        Menu("Enchant");
        Drag(Inv + "Fire13", "scroll_enchant");
        Assert.Contains(D + "panel_enchant/txt_custo_enchant: 200", Jogo.TextosMudados());
        Menu("EnchantCard");
        Jogo.Tocar("tap");

        Carta c = Conta.conta.Jogador.deck.deck.Find(x => x.Descricao == "Fire13");
        // One enhance uses all five Fire stones and 200 gold, which takes the gold from 1000 to
        // 800, and it raises Fire13's life to 42.
        Assert.Equal(1, c.Upgrades);
        Assert.Equal(42, c.Vida);
        Assert.Equal(800, Conta.conta.Gold);
        Assert.Equal(0, Conta.conta.Pedras[0]);

        Drag(Inv + "Fire11", "scroll_enchant");
        Menu("EnchantCard");
        // With the Fire stones at 0, a second enhance only shows the warning and the gold stays at
        // 800.
        Assert.Contains(Falta + "Fire stones", Jogo.TextosMudados());
        Assert.Equal(800, Conta.conta.Gold);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FiltrosEscondemEOrdemSegueOTipo()
    {
        Deck_Menu2 m = Abrir(c => c.Inventory.Add(Carta.CalcularStatsCarta(new Carta(Lista_Cartas.GetCartaPorNome("Water22")))));
        Menu("Clear");
        Jogo.Tocar("toggle toggle_elementos0");
        Menu("ConfirmarFilter");
        // Water22 brings the total to 8 cards.
        Assert.Contains(D + "panel_inventory/txt_Inventory: Inventory: (8) 7/40", Jogo.TextosMudados());
        Jogo.Tocar("toggle toggle_estrelas1");
        Menu("ConfirmarFilter");
        // With the star filter added, all 8 cards are filtered out, so the notice that no cards
        // are shown appears.
        Assert.Equal(8, m.scroll_inventory.n_filtradas);
        Assert.True(m.txt_noCards_inv.gameObject.activeSelf);

        Menu("LimparFilter");
        Menu("EscolherTipoFiltro vida");
        Menu("EscolherAscendente true");
        Menu("ConfirmarFilter");
        Assert.Equal(0, m.scroll_inventory.n_filtradas);
        // With the filters cleared and the sort set to life ascending, nothing is hidden and the
        // cards run from 35 to 88.
        Assert.Equal(new[] { 35, 40, 40, 40, 50, 50, 50, 88 }, m.scroll_inventory.cartas_ui.Select(c => c.carta.Vida));
        Assert.Empty(Engine.Errors);

        // Laid out again before the last layout ended, the inventory still shows each card once.
        m.GuardarInvTemp();
        m.ResetInventory();
        m.ResetInventory();
        Engine.RunUntilIdle();
        Assert.Equal(8, m.scroll_inventory.cartas_ui.Count);
    }

    [Fact]
    public void XpDoTreinoCustoFaltaDeOuroEFusaoSemPar()
    {
        Deck_Menu2 m = Abrir(c => c.Inventory.AddRange(new[] { Nivel5("Fire21"), Nivel5("Fire11"), Nivel5("Water11") }));
        Menu("Upgrade");
        // A card at its max level can't be trained.
        Drag(Inv + "Water11", "scroll_upgrade_carta");
        // The level-5 Water11 is refused, so no card is set for training.
        Assert.Null(m.carta_upgrade);
        Drag(Inv + "Fire21", "scroll_upgrade_carta");
        Drag(Inv + "Fire13", "scroll_upgrade_monte");
        // 100 xp into a 2-star card: 100 / 1.1 = 90, and two thirds of it for the same element.
        Assert.Equal(new[] { 90, 60, 50 }, new[] { m.xp_temp, m.xp_bonus_temp, m.custo_upgrade });
        Conta.conta.Gold = 0;
        Menu("Train false");
        // With no gold, training only shows the warning.
        Assert.Contains(Falta + "gold", Jogo.TextosMudados());
        Drag("scroll_upgrade_monte/pos_cartas/Fire13", "scroll_inventory");
        // Taking the consumed card back out sets the XP, the bonus and the cost back to 0.
        Assert.Equal(new[] { 0, 0, 0 }, new[] { m.xp_temp, m.xp_bonus_temp, m.custo_upgrade });

        // A pair that is no recipe gives no result.
        Menu("Fusion");
        Drag(Inv + "Fire11", "scroll_fusion1");
        Carta_UI_Visual golem = m.scroll_inventory.cartas_ui.Find(c => c.carta.Descricao == "Fire21");
        // MudarCarta is called directly to move Fire21 from the inventory into the second fusion
        // slot.
        m.MudarCarta(m.scroll_inventory, m.scroll_fusion2, "fusion2", golem, true);
        Assert.Empty(m.scroll_fusion3.cartas_ui);
        // Fire11 with Fire21 gives no result card, and the fuse button stays hidden.
        Assert.False(m.btn_fuse.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
