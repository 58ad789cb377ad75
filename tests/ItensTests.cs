/*
 * Drives the item screens through clicks and direct calls on a newly registered account, and
 * checks both the visible panels and the account totals. Each test starts a new game with Iniciar.
 * Tests that care about what was saved call Recarregar, which pulls the account back from the
 * server so that only stored values survive. Purchases go through the Purchaser found in the
 * scene, and UnityPurchasing.SetPaid decides whether a buy completes. One test reaches the store's
 * private controller by reflection to hand it a receipt of its own.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The new-item panel, item info, the like-us reward and the gem shop.
/// </summary>
public class ItensTests
{
    /// <summary>
    /// Read by reflection because the store controller is a private static; through it the test
    /// reaches the products the store registered.
    /// </summary>
    static readonly FieldInfo loja = typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static);
    static UI_Manager ui => UI_Manager.ui_manager;
    static Conta conta => Conta.conta;

    /// <summary>
    /// Pairs the item listed under that key in Lista_Itens_Script.itens with a quantity, the form
    /// the new-item panel takes.
    /// </summary>
    static ItemQuantidade Item(string chave, int n) => new ItemQuantidade(Lista_Itens_Script.itens[chave], n);

    /// <summary>
    /// Starts the game with optional server data as JSON and registers Ana with the default
    /// element, then returns the Purchaser in the scene.
    /// </summary>
    static Purchaser Iniciar(string dados = null)
    {
        Teste.Iniciar(dados);
        Teste.Registrar("Ana");
        return Object.FindObjectOfType<Purchaser>();
    }

    /// <summary>
    /// Gems are zeroed first, so an assertion on gems after the reload can only pass if the
    /// server's value was loaded over the zero.
    /// </summary>
    static void Recarregar()
    {
        conta.Gems = 0;
        conta.GetContaServer();
        Engine.RunUntilIdle();
    }

    [Fact]
    public void PainelNewItemDaCadaTipoMostraInfoEChamaOCallback()
    {
        Iniciar();
        int cartas = conta.Inventory.Count;
        bool fechou = false;
        // The four items fill slots 0 to 3. From the starting 50 gems and 1000 gold (see
        // CompraNaoPagaNaoDaNada) they bring gems to 60 and gold to 1300, and the 3 dark stones
        // bring Pedras[3] to 8. Both copies of Fire21 join the inventory, but the collection
        // counts the card once.
        ui.SetPainelNewItem(new[] { Item("gems", 10), Item("gold", 300), Item("pedra_Dark", 3), Item("carta_Fire21", 2) }, true, false, 0, () => fechou = true);
        Engine.RunUntilIdle();

        Assert.True(ui.panel_new_item.activeSelf);
        Assert.False(ui.slots_new_item[4].gameObject.activeSelf);
        Assert.Equal((60, 1300, 8, cartas + 2), (conta.Gems, conta.Gold, conta.Pedras[3], conta.Inventory.Count));
        Assert.Equal(1, conta.colection[Lista_Cartas.GetCartaPorNome("Fire21").ID]);

        Jogo.TextosMudados();
        // Slot 2 holds the dark stones, so its popup reports the 8 now owned; slot 3 holds the
        // card, so clicking it opens the card panel instead.
        Jogo.Tocar("click new_item2 MostrarInfo");
        Assert.Contains("Gerentes/UI/panel_new_item/new_item2/fundo_desc/txt_owned: Owned: 8", Jogo.TextosMudados());
        // The popup hides itself after 2 seconds.
        Assert.False(ui.slots_new_item[2].fundo_desc.gameObject.activeSelf);
        Jogo.Tocar("click new_item3 MostrarInfo");
        Assert.True(ui.panel_carta.gameObject.activeSelf);
        Assert.Equal("Fire21", ui.panel_carta.carta.Descricao);

        // Closing the panel runs the callback given to SetPainelNewItem.
        Jogo.Tocar("click UI FecharPainelNewItem");
        Assert.True(fechou);
        Assert.False(ui.panel_new_item.activeSelf);
        Assert.Empty(Engine.Errors);

        // An item built with its own sprite keeps it.
        Sprite icone = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
        ui.slots_new_item[0].SetItem(new Item("Chest", "A chest", icone, Color.white, "chest"), 1, false);
        Assert.Same(icone, ui.slots_new_item[0].icone.sprite);
    }

    [Fact]
    public void CurtirDa50GemsUmaVezEGuardaAConta()
    {
        Iniciar();
        // The reward shows +50 before any click. The second link click, after the panel is closed,
        // opens nothing, so gems end at the starting 50 plus one reward: 100.
        Assert.Equal("+50", Jogo.Achar("like_us/txt_gems").GetComponent<Text>().text);
        Jogo.Tocar("click LikeFacebook LinkFacebook");
        Jogo.Tocar("click UI FecharPainelNewItem");
        Jogo.Tocar("click LikeFacebook LinkFacebook");
        Assert.False(ui.panel_new_item.activeSelf);
        Assert.Equal(100, conta.Gems);

        // After the reload, both the gems and facebookLike come from the server, so the reward was
        // stored.
        Recarregar();
        Assert.Equal((100, 1), (conta.Gems, conta.facebookLike));
        // With conta.social set to { 1, 1 }, TestarFacebook hides the like-us prompt.
        conta.social = new[] { 1, 1 };
        LikeFacebook.like.TestarFacebook();
        Assert.False(LikeFacebook.like.like_us.activeSelf);
    }

    [Fact]
    public void CompraNaoPagaNaoDaNada()
    {
        Iniciar();
        // Product 6 bought without SetPaid(true) opens no panel and leaves the starting 50 gems
        // and 1000 gold unchanged.
        Jogo.Tocar("click Purchaser BuyConsumable 6");
        Assert.False(ui.panel_new_item.activeSelf);
        Assert.Equal((50, 1000), (conta.Gems, conta.Gold));
    }

    [Fact]
    public void ReciboQueALojaNaoEmitiuERecusado()
    {
        Purchaser p = Iniciar();
        UnityPurchasing.SetPaid(true);
        // The receipt is set by reflection on the product the store registered as gems5, so
        // ProcessPurchase gets a real product carrying a receipt the store did not issue.
        Product gems = ((IStoreController)loja.GetValue(null)).products.WithID("gems5");
        typeof(Product).GetProperty("receipt").SetValue(gems, "{\"Store\":\"GooglePlay\",\"ProductID\":\"gems5\"}");
        p.ProcessPurchase(new PurchaseEventArgs(gems));
        Engine.RunUntilIdle();
        Assert.False(ui.panel_new_item.activeSelf);
        Assert.Equal(50, conta.Gems);
    }

    [Fact]
    public void CompraPagaDaAsGemsComMultiGemsEOPack1EGuarda()
    {
        // With multi_gems in the server data, the first slot for product 0 shows 300.
        Iniciar("{\"multi_gems\":150}");
        int cartas = conta.Inventory.Count;
        UnityPurchasing.SetPaid(true);
        Jogo.Tocar("click Purchaser BuyConsumable 0");
        Assert.Equal("300", ui.slots_new_item[0].txt_quantidade.text);
        Jogo.Tocar("click UI FecharPainelNewItem");
        // Product 5 is a pack that fills ten slots of the new-item panel.
        Jogo.Tocar("click Purchaser BuyConsumable 5");
        Assert.Equal(10, ui.slots_new_item.Count(s => s.gameObject.activeSelf));
        Jogo.Tocar("click UI FecharPainelNewItem");

        // The server's answer to the purchase saves the account.
        conta.Inventory.Clear();
        // The inventory was cleared just before this, so the cartas + 4 checked next can only come
        // from the server's copy.
        Recarregar();
        // 550 gems are the starting 50, the 300 of the first purchase and 200 from the pack; gold
        // goes from 1000 to 6000.
        Assert.Equal((550, 6000, 15, cartas + 4), (conta.Gems, conta.Gold, conta.Pedras[0], conta.Inventory.Count));
        Assert.Equal(1, conta.colection[Lista_Cartas.GetCartaPorNome("Dark23").ID]);
        Assert.Empty(Engine.Errors);
    }
}
