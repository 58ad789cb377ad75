/*
 * Holds the player's account in one object that other scripts reach through the static conta, set
 * in Awake. A new player is built by SetDefault and a returning one by ReceberConta, which parses
 * the server's reply of name and value rows. Later changes go through AdicionarItem and
 * VenderCarta. Salvar sends the account fields and the card lists as two forms: arrays are joined
 * with commas, traits as Id:Nivel and cards as id:xp:upgrades. The Ler helpers read these formats
 * back. After a change, the header panel is refreshed when one has registered itself.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's account. The server keeps it: SetContaServer and SetDeckInventoryServer send it,
/// and GetContaServer brings it back for a returning player.
/// </summary>
public class Conta : MonoBehaviour
{
    public static Conta conta;

    public string Nome;
    public Jogador Jogador;
    public List<Carta> Inventory;
    public int CartasDeckMax = 10;
    public int InventoryMax = 40;
    public int Gold, Gems;
    public int[] Pedras;
    // Empty until the account arrives, for the menu that reads it before.
    public int[] social = new int[0];
    public int facebookLike;
    public int[] colection;
    public int[] Stages;
    public Sprite AvatarDefault;
    public bool primeira;
    public Panel_Conta_UI panel_conta_ui;

    void Awake()
    {
        conta = this;
        AvatarDefault = Resources.Load<Sprite>("Avatares/AvatarDefault");
    }

    /// <summary>
    /// A new player named after the login, with the starting cards of the element picked there.
    /// </summary>
    public void SetDefault()
    {
        Nome = PlayerPrefs.GetString("username");
        // The element comes from the selection on the IntroLogin object found in the scene, so the
        // login screen must still be present when this runs.
        Elemento elemento = (Elemento)FindObjectOfType<IntroLogin>().selec;
        Jogador = new Jogador(Nome, elemento);
        Jogador.SetNivel(1);
        Jogador.deck = new Deck("Deck", Lista_Cartas.GetDeckInicial(elemento));
        Inventory = Lista_Cartas.GetInventoryInicial(elemento);
        Gold = 1000;
        Gems = 50;
        Pedras = new int[] { 5, 5, 5, 5 };
        // Two entries, the same length that ReceberConta pads social to.
        social = new int[2];
        facebookLike = 0;
        // One entry per stage enemy, all 0, which Combate.Ganhar reads as never cleared.
        Stages = new int[Lista_Stages.lista_stages.inimigos.Count];
        colection = new int[Lista_Cartas.cartas.Count];
        foreach (Carta c in Jogador.deck.deck)
        {
            c.deck = true;
            TesteAdicionarColection(c.ID);
        }
        foreach (Carta c in Inventory)
        {
            TesteAdicionarColection(c.ID);
        }
        Salvar();
    }

    public void TesteAdicionarColection(int id)
    {
        // The collection is indexed by catalogue ID and only flags ownership, so a duplicate card
        // sets the same entry to 1 again.
        colection[id] = 1;
    }

    /// <summary>
    /// Gems, gold, the stones of the item's element, or copies of the card into the inventory and
    /// the collection.
    /// </summary>
    public void AdicionarItem(ItemQuantidade item)
    {
        switch (item.item.Tipo)
        {
            case "gems": Gems += item.quantidade; break;
            case "gold": Gold += item.quantidade; break;
            case "pedra":
                // The item key without its six-character prefix names the element, for example
                // pedra_Water gives Water, which parses to 1 and adds to Pedras[1].
                Pedras[(int)System.Enum.Parse<Elemento>(Lista_Itens_Script.GetNomeChave(item.item))] += item.quantidade;
                break;
            case "carta":
                // Each copy is a new card built from the catalogue entry; a quantity of 0 adds
                // nothing.
                for (int i = 0; i < item.quantidade; i++)
                {
                    Carta c = Lista_Itens_Script.GetItemCarta(item.item);
                    Inventory.Add(c);
                    TesteAdicionarColection(c.ID);
                }
                break;
        }
        // The header panel registers itself in its Awake and may not exist in the current scene.
        if (panel_conta_ui != null)
        {
            panel_conta_ui.AtualizarTextos();
        }
    }

    public void SetContaServer()
    {
        WWWForm form = new WWWForm();
        form.AddField("username", Nome);
        form.AddField("elemento", (int)Jogador.elemento);
        form.AddField("nivel", Jogador.Nivel);
        form.AddField("xp", Jogador.Xp);
        form.AddField("trofeus", Jogador.TrofeusPvp);
        form.AddField("wins", Jogador.WinsPvp);
        form.AddField("jogos", Jogador.JogosPvp);
        form.AddField("gold", Gold);
        form.AddField("gems", Gems);
        // Arrays go out as comma-joined text, which LerInts splits back.
        form.AddField("pedras", string.Join(",", Pedras));
        form.AddField("social", string.Join(",", social));
        form.AddField("facebookLike", facebookLike);
        form.AddField("colection", string.Join(",", colection));
        form.AddField("stages", string.Join(",", Stages));
        List<string> traits = new List<string>();
        foreach (Trait t in Jogador.traits)
        {
            traits.Add(t.Id + ":" + t.Nivel);
        }
        form.AddField("traits", string.Join(",", traits));
        Server_Script.server.SetDados(new Pedido(Server_Script.SetContaURL, form, this, "", "", false));
    }

    public void Salvar()
    {
        // Both requests go to the same URL, one for the account fields and one for the card lists.
        SetContaServer();
        SetDeckInventoryServer();
    }

    public void SetDeckInventoryServer()
    {
        WWWForm form = new WWWForm();
        form.AddField("username", Nome);
        form.AddField("deck", CartasServer(Jogador.deck.deck));
        form.AddField("inventory", CartasServer(Inventory));
        Server_Script.server.SetDados(new Pedido(Server_Script.SetContaURL, form, this, "", "", false));
    }

    // Each card as catalogue id, total xp and upgrades, as the server keeps them.
    string CartasServer(List<Carta> cartas)
    {
        List<string> lista = new List<string>();
        foreach (Carta c in cartas)
        {
            // For example, card ID 12 with 350 total xp and 2 upgrades is sent as 12:350:2;
            // LerCartas puts the middle number back into Xp.
            lista.Add(c.ID + ":" + Carta.CalcularXpTotal(c) + ":" + c.Upgrades);
        }
        return string.Join(",", lista);
    }

    public void GetContaServer()
    {
        WWWForm form = new WWWForm();
        form.AddField("username", Server_Script.server.username);
        // The reply is routed by method name to ReceberConta below.
        Server_Script.server.SetDados(new Pedido(Server_Script.GetContaURL, form, this, "ReceberConta", "", true));
    }

    public void ReceberConta(Dados d)
    {
        Dictionary<string, string> campos = new Dictionary<string, string>();
        for (int i = 0; i < d.x_size; i++)
        {
            // A row without a second column, or with a null value, counts as empty; a repeated
            // name keeps its last row.
            campos[d.dados[i, 0]] = d.y_size > 1 ? d.dados[i, 1] ?? "" : "";
        }
        Nome = Server_Script.server.username;
        Jogador = new Jogador(Nome, (Elemento)LerInt(campos, "elemento"));
        // A missing or zero level still starts the player at level 1.
        Jogador.SetNivel(Mathf.Max(1, LerInt(campos, "nivel")));
        Jogador.Xp = LerInt(campos, "xp");
        Jogador.TrofeusPvp = LerInt(campos, "trofeus");
        Jogador.WinsPvp = LerInt(campos, "wins");
        Jogador.JogosPvp = LerInt(campos, "jogos");
        // Traits are loaded before the cards, because LerCartas builds each card with this
        // Jogador, whose traits give the card boosts.
        foreach (string t in LerLista(campos, "traits"))
        {
            string[] par = t.Split(':');
            Jogador.traits.Add(new Trait(Lista_Traits.GetTraitPorId(par[0]), int.Parse(par[1])));
        }
        Gold = LerInt(campos, "gold");
        Gems = LerInt(campos, "gems");
        // Padded to at least four so the stones of every element can be indexed.
        Pedras = LerInts(campos, "pedras", 4);
        social = LerInts(campos, "social", 2);
        facebookLike = LerInt(campos, "facebookLike");
        // At least one entry per catalogue card, so TesteAdicionarColection(id) stays in range for
        // every card ID.
        colection = LerInts(campos, "colection", Lista_Cartas.cartas.Count);
        Stages = LerInts(campos, "stages", Lista_Stages.lista_stages.inimigos.Count);
        Jogador.deck = new Deck("Deck", LerCartas(campos, "deck"));
        Inventory = LerCartas(campos, "inventory");
        if (panel_conta_ui != null)
        {
            panel_conta_ui.AtualizarTextos();
        }
        // The like checker may not exist in the current scene.
        if (LikeFacebook.like != null)
        {
            LikeFacebook.like.TestarFacebook();
        }
    }

    static int LerInt(Dictionary<string, string> campos, string nome)
    {
        string valor;
        // A missing or empty field reads as 0; text that is not a whole number makes int.Parse
        // throw.
        return campos.TryGetValue(nome, out valor) && valor != "" ? int.Parse(valor) : 0;
    }

    static string[] LerLista(Dictionary<string, string> campos, string nome)
    {
        string valor;
        // An empty value gives no items, where Split would give one empty string.
        return campos.TryGetValue(nome, out valor) && valor != "" ? valor.Split(',') : new string[0];
    }

    // A list shorter than n (or missing) is padded with zeros.
    static int[] LerInts(Dictionary<string, string> campos, string nome, int n)
    {
        string[] lista = LerLista(campos, nome);
        // For example, "3,7" with n 4 gives [3, 7, 0, 0]; a list longer than n is kept whole.
        int[] valores = new int[Mathf.Max(n, lista.Length)];
        for (int i = 0; i < lista.Length; i++)
        {
            valores[i] = int.Parse(lista[i]);
        }
        return valores;
    }

    // The player's own cards, whose boost comes from the player's traits.
    List<Carta> LerCartas(Dictionary<string, string> campos, string nome)
    {
        List<Carta> cartas = new List<Carta>();
        foreach (string s in LerLista(campos, nome))
        {
            string[] c = s.Split(':');
            // Only the deck field marks its cards as in the deck.
            Carta carta = new Carta(Lista_Cartas.cartas[int.Parse(c[0])], nome == "deck", Jogador);
            carta.Xp = int.Parse(c[1]);
            carta.Upgrades = int.Parse(c[2]);
            cartas.Add(Carta.CalcularStatsCarta(Carta.CalcularNivelXpCarta(carta)));
        }
        return cartas;
    }

    /// <summary>
    /// The sale goes through the deck menu, whose lists then become the account's, and is saved.
    /// </summary>
    public void VenderCarta(Carta_UI_Visual carta)
    {
        // The price is added before the deck menu removes the card.
        Gold += carta.carta.CalcularGoldCarta(carta.carta);
        Deck_Menu2.deck_menu.RemoverCarta(carta);
        Deck_Menu2.deck_menu.Confirmar();
        SetContaServer();
        if (panel_conta_ui != null)
        {
            panel_conta_ui.AtualizarTextos();
        }
    }
}
