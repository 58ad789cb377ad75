/*
 * Runs a card-management screen with deck, upgrade, fusion and enhance tabs that share one
 * inventory scroll, working on deck and inventory lists built from the account's until an action
 * writes them back through Confirmar. Card moves between scrolls go through MudarCarta or the
 * MudarCartaParaDeck/MudarCartaParaInventory pair, which update the scroll lists, reparent the
 * visual and then call Atualizar. Atualizar is the single refresh: it sorts, sets the filtered
 * flags, repositions the scrolls and redraws the tab texts. Train, Fuse and EnchantCard charge
 * gold or stones up front and play an animation, then wait for a mouse press polled in Update. The
 * matching Continue method then applies the result, deletes consumed cards and saves through
 * Conta.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class Deck_Menu2 : MonoBehaviour {

    //deck e inv
    public string Filtro_tipo = "power";
    /// <summary>
    /// Name of the active tab, set by the tab methods; Atualizar reads it to decide whether the
    /// deck scroll is sorted and which tab-specific filter is laid over the inventory.
    /// </summary>
    public string tipo = "deck";

    public Text txt_Deck, txt_Forca, txt_Vida, txt_Dano;
    public Scroll_Cartas scroll_deck;
    public Text txt_Inventory;
    public Scroll_Cartas scroll_inventory;

    //upgrade
    public Text txt_Nivel_Carta, txt_Xp, txt_Xp_Extra, txt_Vida_Carta, txt_Dano_Carta, txt_Vida_Carta_Nova, txt_Dano_Carta_Nova, txt_custo_upgrade;
    public Scroll_Cartas scroll_upgrade_carta;
    public Scroll_Cartas scroll_upgrade_monte;
    public Image barra_xp;
    /// <summary>
    /// xp_temp and custo_upgrade are running totals over the cards in the consume pile, raised and
    /// lowered by MudarCarta as cards enter or leave it; xp_bonus_temp is the extra share from pile
    /// cards of the upgrade card's element.
    /// </summary>
    public int xp_temp, custo_upgrade, xp_bonus_temp;

    //fusion
    public Scroll_Cartas scroll_fusion1;
    public Scroll_Cartas scroll_fusion2;
    public Scroll_Cartas scroll_fusion3;
    public Text txt_custo_fusion;
    /// <summary>
    /// Gold price of the pending fusion, set by SetFusion3; Fuse does nothing while it is zero, and
    /// ContinueFusion sets it back to zero.
    /// </summary>
    public int custo_fusion;

    //Enchant
    public Scroll_Cartas scroll_enchant;
    public Scroll_Cartas scroll_enchantFinal;
    public Text txt_custo_pedras, txt_custo_enchant;
    public Text txt_Vida_Enchant, txt_Dano_Enchant, txt_Valor_Enchant;
    public Text txt_Vida_Enchant_Novo, txt_Dano_Enchant_Novo, txt_Valor_Enchant_Novo;
    public Image img_Pedra;
    /// <summary>
    /// Read from the card in the enhance slot by AtualizarTextosEnchant; EnchantCard charges
    /// exactly these values, so they must be refreshed after the slot changes and before the button
    /// is used.
    /// </summary>
    public int custo_pedras, custo_enchant, i_elemento_enchant;

    //internal
    public Deck deck;
    public List<Carta> inventory;
    /// <summary>
    /// Visual currently in the upgrade slot, or null when the slot is empty; MudarCarta sets and
    /// clears it, and the upgrade preview and training read it.
    /// </summary>
    public Carta_UI_Visual carta_upgrade;
    /// <summary>
    /// Static handle set in Awake so that other scripts can reach this menu.
    /// </summary>
    public static Deck_Menu2 deck_menu;
    public GameObject panel_deck, panel_inventory, panel_upgrade, panel_fusion, panel_enchant, panel_filters, panel_ativo;
    public bool Filtro_ascendente;
    /// <summary>
    /// One flag per element and one per star count, where index i stands for i + 1 stars; once any
    /// flag in an array is true, only cards whose own flag is true stay visible.
    /// </summary>
    public bool[] Filtro_elementos, Filtro_estrelas;
    public Toggle[] toggle_elementos, toggle_estrelas;
    /// <summary>
    /// Fusions available to the card in the first fusion slot; FiltrarFusao and MudarCarta fill it
    /// and LimparFiltroFusao empties it.
    /// </summary>
    public List<Fusion> fusoes;

    public bool spells;
    public bool iniciado;
    /// <summary>
    /// Scratch Carta holding the previewed level, XP and stats of the upgrade card; LerpXP reads
    /// its Xp when it finishes.
    /// </summary>
    public Carta carta_temp;

    public Button btn_train, btn_clearTrain,btn_fuse,btn_enchant;
    /// <summary>
    /// Drop hints, each shown only while its matching slot is empty.
    /// </summary>
    public GameObject drag_cards_upgrade, drag_cards_upgradeMonte,drag_cards_fusion1, drag_cards_fusion2, drag_cards_enchant;
    public Image carta_fusion1_anim, carta_fusion2_anim, carta_fusion3_anim;
    public GameObject fusion_anim;
    public GameObject train_anim;
    public Animator anim_train;
    public Animator anim_enhance;
    public Image carta_enhance;
    public GameObject pos_Carta_Train_anim,pos_Carta_Enhance_anim;
    public SpriteRenderer[] pedras_enhance;
    public ParticleSystem[] parts_enhance;
    /// <summary>
    /// Stone sprites indexed by the element number of the enhanced card.
    /// </summary>
    public Sprite[] pedras;
    public Image barra_xp_train_anim;
    public Text txt_xp_train_anim;
    /// <summary>
    /// Set once an animation has finished, so the next mouse press in Update runs the matching
    /// Continue method.
    /// </summary>
    public bool esperar_tapFusion, esperar_tapTrain, esperar_tapEnhance;
    /// <summary>
    /// Carta objects shown in the inventory scroll, captured by GuardarInvTemp and restored by
    /// ResetInventory.
    /// </summary>
    public List<Carta> inv_temp;
    public bool ready_deck, ready_deck_main, ready_inventory;
    public Text txt_noCards_inv;
    public Text txt_info;
    /// <summary>
    /// Animation-only card objects created by TrainAnim and EnchantAnim and destroyed by
    /// ContinueTrain and ContinueEnhance.
    /// </summary>
    public GameObject carta_train;
    public GameObject carta_enhanceAnim;

    /// <summary>
    /// Publishes this instance as deck_menu; if several instances exist, the last one to wake wins.
    /// </summary>
    void Awake () {
        deck_menu = this;
        txt_info.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets the filters to power, descending, with no element or star flags, and opens the deck
    /// tab. It then builds the working deck and inventory from the account's lists through
    /// Deck.DuplicarDeck, starts every slot scroll empty, and lays out the inventory instantly
    /// between two full refreshes.
    /// </summary>
    public void Iniciar()
    {
        iniciado = true;

        Filtro_elementos = new bool[Elementos.n_elementos];
        Filtro_estrelas = new bool[5];
        Filtro_tipo = "power";
        Filtro_ascendente = false;
        tipo = "deck";

        panel_ativo = panel_deck;
        // With true, DeckMenu only switches panels and rewinds the scrolls, so it does not touch
        // the card lists, which are built just below.
        DeckMenu(true);

        deck = new Deck(Conta.conta.Jogador.deck.Nome, Deck.DuplicarDeck(Conta.conta.Jogador.deck.deck));
        inventory = Deck.DuplicarDeck(Conta.conta.Inventory);

        scroll_deck.SetCartas(deck.deck, "deck");
        scroll_inventory.SetCartas(inventory, "inventory");

        scroll_upgrade_carta.SetCartas(new List<Carta>(), "upgrade");
        scroll_upgrade_monte.SetCartas(new List<Carta>(), "upgradeMonte");
        scroll_fusion1.SetCartas(new List<Carta>(), "fusion1");
        scroll_fusion2.SetCartas(new List<Carta>(), "fusion2");
        scroll_fusion3.SetCartas(new List<Carta>(), "fusion3");
        scroll_enchant.SetCartas(new List<Carta>(), "enchant");
        scroll_enchantFinal.SetCartas(new List<Carta>(), "enchant_Final");

        Atualizar(true);

        scroll_inventory.AtualizarPosicoes(true);

        Atualizar(true);

        // All four action buttons start hidden; the refresh methods show them once the slot
        // contents allow the action.
        btn_clearTrain.gameObject.SetActive(false);
        btn_train.gameObject.SetActive(false);
        btn_fuse.gameObject.SetActive(false);
        btn_enchant.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores the Carta behind each inventory visual in the current scroll order, including visuals
    /// flagged as filtered.
    /// </summary>
    public void GuardarInvTemp()
    {
        inv_temp = new List<Carta>();

        foreach (Carta_UI_Visual carta in scroll_inventory.cartas_ui)
        {
            inv_temp.Add(carta.carta);
        }
    }

    /// <summary>
    /// Rebuilds the inventory scroll from the stored list, so GuardarInvTemp must run first.
    /// </summary>
    public void ResetInventory()
    {
        scroll_inventory.SetCartas(inv_temp, "inventory");
        Atualizar(true);
    }

    // Update is called once per frame
    void Update () {

        if (esperar_tapFusion == true && Input.GetMouseButton(0) == true)
        {
            ContinueFusion();
        }

        if (esperar_tapTrain == true && Input.GetMouseButton(0) == true)
        {
            ContinueTrain();
        }

        if (esperar_tapEnhance == true && Input.GetMouseButton(0) == true)
        {
            ContinueEnhance();
        }
    }

    public void Back()
    {
        SairMenu(panel_ativo);
    }

#region //MENUS
    //tab
    public void DeckMenu(bool primeira)
    {
        if (primeira == false)
        {
            SairMenu(panel_deck);
            Som.som.popup.Play();
        }
        {
            panel_inventory.gameObject.SetActive(true);
            // When called from Iniciar, panel_ativo is panel_deck itself, so the panel is hidden
            // and then shown again on the next line.
            panel_ativo.SetActive(false);
            panel_deck.SetActive(true);
            panel_ativo = panel_deck;
            tipo = "deck";
            scroll_deck.scroll.horizontalNormalizedPosition = 0;
            scroll_inventory.scroll.horizontalNormalizedPosition = 0;
            if (primeira == false)
            {
                MostrarDeckDoInventory();
            }
        }
    }

    /// <summary>
    /// Opens the upgrade tab. Unlike Fusion and Enchant, it does not call MostrarDeckNoInventory
    /// directly, because leaving the deck tab through SairMenu already puts the deck cards into the
    /// inventory scroll.
    /// </summary>
    public void Upgrade()
    {
        Som.som.popup.Play();
        SairMenu(panel_upgrade);
        panel_inventory.gameObject.SetActive(true);
        panel_ativo.SetActive(false);
        panel_upgrade.SetActive(true);
        panel_ativo = panel_upgrade;
        tipo = "upgrade";
        scroll_inventory.scroll.horizontalNormalizedPosition = 0;
        Atualizar(true);
    }

    public void Fusion()
    {
       Som.som.popup.Play();
       panel_inventory.gameObject.SetActive(true);
       SairMenu(panel_fusion);
       // Deck cards join the inventory scroll so they can also be picked as fusion cards; when
       // they are already there, the loop finds an empty deck scroll and does nothing.
       MostrarDeckNoInventory();
       panel_ativo.SetActive(false);
       panel_fusion.SetActive(true);
       panel_ativo = panel_fusion;
       tipo = "fusion";
       scroll_inventory.scroll.horizontalNormalizedPosition = 0;
       Atualizar(true);
    }

    public void Enchant()
    {
        Som.som.popup.Play();
        panel_inventory.gameObject.SetActive(true);
        SairMenu(panel_enchant);
        // Deck cards are shown among the inventory so that they can be enhanced as well.
        MostrarDeckNoInventory();
        panel_ativo.SetActive(false);
        panel_enchant.SetActive(true);
        panel_ativo = panel_enchant;
        tipo = "enchant";
        scroll_inventory.scroll.horizontalNormalizedPosition = 0;
        Atualizar(true);
    }

    /// <summary>
    /// Runs the leave handler of the current tab only when the target panel differs, so asking for
    /// the tab that is already open does nothing. Leaving the deck moves deck visuals into the
    /// inventory scroll without changing membership. Leaving upgrade, fusion or enhance returns the
    /// slotted card, and MudarCarta's slot rules bring the consume pile or the second fusion card
    /// back with it.
    /// </summary>
    public void SairMenu(GameObject panel)
    {
        if (panel != panel_ativo)
        {
            
            if (panel_ativo == panel_deck)
            {
                MostrarDeckNoInventory();
            }
            if (panel_ativo == panel_upgrade)
            {
                SairUpgrade();
            }
            if (panel_ativo == panel_fusion)
            {
                SairFusion();
            }
            if (panel_ativo == panel_enchant)
            {
                SairEnchant();
            }
        }
    }
#endregion

#region SairMenus
    /// <summary>
    /// Moving the upgrade card out also empties the consume pile, because MudarCarta clears the
    /// pile whenever a card leaves the upgrade slot.
    /// </summary>
    public void SairUpgrade()
    {
        if (carta_upgrade != null)
        {
            MudarCarta(scroll_upgrade_carta, scroll_inventory, "inventory", carta_upgrade, true);
        }
    }

    /// <summary>
    /// Only slot one is moved here; MudarCarta then returns the slot-two card as well and empties
    /// the result slot.
    /// </summary>
    public void SairFusion()
    {
        if (scroll_fusion1.cartas_ui.Count > 0)
        {
            MudarCarta(scroll_fusion1, scroll_inventory, "inventory",  scroll_fusion1.cartas_ui[0], true);
        }
    }

    public void SairEnchant()
    {
        if (scroll_enchant.cartas_ui.Count > 0)
        {
            MudarCarta(scroll_enchant, scroll_inventory, "inventory", scroll_enchant.cartas_ui[0], true);
        }
    }
#endregion

#region Filter

    public void AbrirPanelFilter()
    {
        Som.som.popup.Play();
        panel_filters.SetActive(true);
    }

    /// <summary>
    /// Switches every element and star toggle off in the UI, but no Filtro flag is changed directly
    /// here. The loops index the toggle arrays by the lengths of the Filtro arrays, so each toggle
    /// array needs at least that many entries.
    /// </summary>
    public void LimparFilter()
    {
        Som.som.cancel.Play();
        for (int i = 0; i < Filtro_elementos.Length; i++)
        {
            toggle_elementos[i].isOn = false;
        }
        for (int i = 0; i < Filtro_estrelas.Length; i++)
        {
            toggle_estrelas[i].isOn = false;
        }
    }

    /// <summary>
    /// The chosen sort and filter take effect only here, with animated moves.
    /// </summary>
    public void ConfirmarFilter()
    {
        panel_filters.SetActive(false);
        Atualizar(false);
        Som.som.confirm.Play();
    }

    public void AdicionarFilterElemento(int i)
    {
        // Flips the flag rather than setting it, so each call must match exactly one change of its
        // toggle for the flag and the toggle to stay in step.
        Filtro_elementos[i] = !Filtro_elementos[i];

        Som.som.clique.Play();
    }

    public void AdicionarFilterEstrela(int i)
    {
        Filtro_estrelas[i] = !Filtro_estrelas[i];
        Som.som.clique.Play();
    }

    public void EscolherTipoFiltro(string tipo)
    {
        Filtro_tipo = tipo;
        Som.som.clique.Play();
    }

    public void EscolherAscendente(bool asc)
    {
        Filtro_ascendente = asc;
        Som.som.clique.Play();
    }
#endregion

#region Textos
    /// <summary>
    /// Deck totals are recomputed and stored on deck only while the deck panel is visible, and each
    /// boost is shown in parentheses only when it is above zero. The inventory line is updated on
    /// every call.
    /// </summary>
    public void AtualizarTextos()
    {
        if (panel_deck.activeSelf == true)
        {
            // Shows the current count against the account's limit, for example "12/20".
            txt_Deck.text = deck.deck.Count + "/" + Conta.conta.CartasDeckMax;
            deck.Forca = deck.CalcularForcaDeck();
            deck.Vida = deck.CalcularVidaDeck(deck.deck);
            deck.Dano = deck.CalcularDanoDeck(deck.deck);
            if(deck.CalcularForcaBoostDeck() > 0)
            {
                txt_Forca.text = deck.Forca.ToString() + "<color=#00ff00> (+" + deck.CalcularForcaBoostDeck() + ")</color>"; 
            }
            else{
                txt_Forca.text = deck.Forca.ToString();
            }
            if (deck.CalcularVidaBoostDeck(deck.deck) > 0)
            {
                txt_Vida.text = deck.Vida.ToString() + "<color=#00ff00> (+" + deck.CalcularVidaBoostDeck(deck.deck) + ")</color>";
            }
            else
            {
                txt_Vida.text = deck.Vida.ToString();
            }
            if (deck.CalcularDanoBoostDeck(deck.deck) > 0)
            {
                txt_Dano.text = deck.Dano.ToString() + "<color=#00ff00> (+" + deck.CalcularDanoBoostDeck(deck.deck) + ")</color>";
            }
            else
            {
                txt_Dano.text = deck.Dano.ToString();
            }
        }

        string txt_temp = string.Empty;
        // A bracketed grand total of deck plus inventory is added when filters hide some cards or
        // the scroll holds a different number of cards than the two lists. For example, an
        // inventory of 40 and a deck of 10 with only the 40 inventory cards shown gives "(50)
        // 40/max".
        if (scroll_inventory.n_filtradas > 0 || inventory.Count + deck.deck.Count != scroll_inventory.cartas_ui.Count)
        {
            txt_temp = "(" + (inventory.Count + deck.deck.Count) + ") ";
        }

        // The visible count is the scroll size minus the filtered cards, for example 30 - 5 = 25.
        // Once it reaches InventoryMax, the number is wrapped in a warning colour.
        if (scroll_inventory.cartas_ui.Count - scroll_inventory.n_filtradas < Conta.conta.InventoryMax)
        {
            txt_Inventory.text = Lingua.lingua.GetString("inventory", "Inventory") + ": " + txt_temp + (scroll_inventory.cartas_ui.Count - scroll_inventory.n_filtradas) + "/" + Conta.conta.InventoryMax;
        }
        else
        {
            txt_Inventory.text = Lingua.lingua.GetString("inventory", "Inventory") + ": " + txt_temp + "<color=#FF7676FF>" + (scroll_inventory.cartas_ui.Count - scroll_inventory.n_filtradas) + "</color>/" + Conta.conta.InventoryMax;
        }
    }

    /// <summary>
    /// Acts only while the upgrade panel is visible. With a card in the slot, it previews the
    /// result on carta_temp, a new Carta made from the slotted card and given the pending XP
    /// (xp_temp + xp_bonus_temp), while the slotted card itself changes only in ContinueTrain.
    /// Without a card, every field returns to its empty default.
    /// </summary>
    public void AtualizarTextosUpgrade()
    {
        if (panel_upgrade.activeSelf == true)
        {
            txt_info.gameObject.SetActive(true);

            //upgrade
            if (carta_upgrade != null)
            {
                drag_cards_upgrade.SetActive(false);
                txt_Vida_Carta.text = carta_upgrade.carta.Vida + "";
                txt_Dano_Carta.text = carta_upgrade.carta.Dano + "";
                carta_temp = new Carta(carta_upgrade.carta);
                // Turns the pending XP into a level and leftover Xp on carta_temp; the bar is the
                // leftover over the new level's maximum, so 30 of 120 fills 0.25.
                carta_temp = Carta.CalcularNivelXpCartaTemp(carta_temp, xp_temp + xp_bonus_temp);
                txt_Nivel_Carta.text = "" + carta_temp.Nivel;
                txt_Xp.text = carta_temp.Xp + "/" + Carta.CalcularXpMax(carta_temp);
                barra_xp.fillAmount = (float)carta_temp.Xp / Carta.CalcularXpMax(carta_temp);

                // At the level cap for the card's star count, the XP text and bar are forced to
                // MAX and full.
                if (carta_temp.Nivel >= Carta.CalcularNivelMax(carta_temp.Estrelas))
                {
                    txt_Xp.text = "MAX";
                    barra_xp.fillAmount = 1;
                }

                // The train and clear buttons appear only when the pile gives some XP; otherwise
                // the pile drop hint and its instruction text come back.
                if (xp_temp > 0)
                {
                    drag_cards_upgradeMonte.SetActive(false);
                    txt_Xp_Extra.text = "+" + xp_temp + " XP";
                    if (xp_bonus_temp > 0)
                    {
                        txt_Xp_Extra.text += "<color=#48ff41ff> (+" + xp_bonus_temp + ")</color>";
                    }
                    btn_train.gameObject.SetActive(true);
                    btn_clearTrain.gameObject.SetActive(true);
                    txt_info.text = string.Empty;
                    txt_info.gameObject.SetActive(false);
                }
                else { 
                    txt_Xp_Extra.text = string.Empty;
                    btn_train.gameObject.SetActive(false);
                    btn_clearTrain.gameObject.SetActive(false);
                    drag_cards_upgradeMonte.SetActive(true);
                    txt_info.text = Lingua.lingua.GetString("dragCardsWantConsume", "Drag the cards you want to consume. Consumed cards will give XP but will be destroyed.");
                }

                //calcular custo
                txt_custo_upgrade.text = custo_upgrade + "";

                // cor_elementos[0] is used as the cannot-afford colour here and for the fusion and
                // enhance costs.
                if(Conta.conta.Gold < custo_upgrade)
                {
                    txt_custo_upgrade.color = Elementos.elem.cor_elementos[0];
                }
                else
                {
                    txt_custo_upgrade.color = Color.white;
                }

                // Stats are recomputed on carta_temp after its level changed, so the new values
                // differ from the current ones only when the preview gains levels.
                carta_temp = Carta.CalcularStatsCarta(carta_temp);

                //calcular valores temp upgrade
                txt_Vida_Carta_Nova.text = carta_temp.Vida + "";
                txt_Dano_Carta_Nova.text = carta_temp.Dano + "";

                // A higher previewed value takes cor_elementos[2], while an equal value stays
                // white.
                if (carta_temp.Vida > carta_upgrade.carta.Vida)
                {
                    txt_Vida_Carta_Nova.color = Elementos.elem.cor_elementos[2];
                }
                else { txt_Vida_Carta_Nova.color = Color.white; }
                if (carta_temp.Dano > carta_upgrade.carta.Dano)
                {
                    txt_Dano_Carta_Nova.color = Elementos.elem.cor_elementos[2];
                }
                else { txt_Dano_Carta_Nova.color = Color.white; }
            }
            else {
                drag_cards_upgrade.SetActive(true);
                drag_cards_upgradeMonte.SetActive(false);
                btn_train.gameObject.SetActive(false);
                btn_clearTrain.gameObject.SetActive(false);
                txt_Vida_Carta.text = "0";
                txt_Dano_Carta.text = "0";
                txt_Nivel_Carta.text = "1";
                txt_Xp.text = "0"+"/"+"100";
                barra_xp.fillAmount = 0;
                txt_Xp_Extra.text = string.Empty;
                custo_upgrade = 0;
                txt_custo_upgrade.text = "0";
                txt_custo_upgrade.color = Color.white;
                txt_Vida_Carta_Nova.text = "0";
                txt_Dano_Carta_Nova.text = "0";
                txt_Vida_Carta_Nova.color = Color.white;
                txt_Dano_Carta_Nova.color = Color.white;

                txt_info.text = Lingua.lingua.GetString("dragCardWantUpgrade", "Drag the card you want to upgrade.");
            }
        }
    }

    /// <summary>
    /// Acts only while the enhance panel is visible. With a card in the slot, it builds a new Carta
    /// with Upgrades one higher and shows it in the final scroll. It also reads the gold cost, the
    /// stone cost and the element index from the current card, which are the values EnchantCard
    /// will charge.
    /// </summary>
    public void AtualizarTextosEnchant()
    {
        if (panel_enchant.activeSelf == true)
        {
            txt_info.gameObject.SetActive(true);

            if (scroll_enchant.cartas_ui.Count > 0)
            {
                drag_cards_enchant.SetActive(false);
                btn_enchant.gameObject.SetActive(true);
                Carta card1 = scroll_enchant.cartas_ui[0].carta;
                Carta card_final = new Carta(card1);
                card_final.Upgrades++;
                card_final = Carta.CalcularStatsCarta(card_final);
                custo_enchant = Carta.CalcularCustoEnchant(card1);
                custo_pedras = Carta.CalcularCustoPedras(card1);
                i_elemento_enchant = (int)card1.Elemento;

                List<Carta> card_UI = new List<Carta>();
                card_UI.Add(card_final);
                scroll_enchantFinal.SetCartas(card_UI, "enchant_Final");

                //texto custo
                if( Conta.conta.Pedras[i_elemento_enchant] >= custo_pedras)
                {
                    txt_custo_pedras.text = "<color=#ffffffff>" + Conta.conta.Pedras[i_elemento_enchant] + "/" + custo_pedras + "</color>";
                }
                else
                {
                    txt_custo_pedras.text = "<color=#ff3838ff>" + Conta.conta.Pedras[i_elemento_enchant]+ "</color>/" + custo_pedras;
                }

                txt_custo_enchant.text = custo_enchant + "";
                if (Conta.conta.Gold < custo_enchant)
                {
                    txt_custo_enchant.color = Elementos.elem.cor_elementos[0];
                }
                else
                {
                    txt_custo_enchant.color = Color.white;
                }

                img_Pedra.enabled = true;
                img_Pedra.sprite = Elementos.elem.LoadPedra((int)card1.Elemento);

                txt_info.text = string.Empty;
                txt_info.gameObject.SetActive(false);
            }
            else
            {
                // Empty slot: the preview is cleared, the costs are reset and the stone icon is
                // hidden.
                txt_info.text = Lingua.lingua.GetString("dragCardWantEnhance", "Drag the card you want to enhance. Enhance boosts the card stats.");
                scroll_enchantFinal.LimparCartas();
                drag_cards_enchant.SetActive(true);
                btn_enchant.gameObject.SetActive(false);
                custo_enchant = 0;
                txt_custo_enchant.text = "0";
                txt_custo_pedras.text = string.Empty;
                txt_custo_enchant.color = Color.white;
                img_Pedra.enabled = false;
            }
        }
    }
#endregion

#region Botoes
    /// <summary>
    /// Returns every deck card to the inventory as a real move (temp false), which clears each
    /// card's deck flag and removes it from the working deck, with animated placement.
    /// </summary>
    public void Clear()
    {
        Som.som.cancel.Play();
        // Each call removes the first card from scroll_deck.cartas_ui, so the loop runs until the
        // deck scroll is empty.
        while (scroll_deck.cartas_ui.Count > 0)
        {
            MudarCartaParaInventory(scroll_deck.cartas_ui[0], false, false);
        }
    }

    /// <summary>
    /// Each MudarCarta removes the first consumed card until the pile is empty.
    /// </summary>
    public void ClearUpgradeMonte(bool instant)
    {
        while (scroll_upgrade_monte.cartas_ui.Count > 0)
        {
            // Each card leaving the pile through MudarCarta subtracts its XP and cost, so the
            // totals fall back as the pile empties.
            MudarCarta(scroll_upgrade_monte, scroll_inventory, "inventory", scroll_upgrade_monte.cartas_ui[0], instant);
        }
    }
#endregion

#region //TROCAR CARTAS + ATUALIZAR
    /// <summary>
    /// Scales a card's XP worth by the upgrade card's stars using integer division: 100 XP gives
    /// 100 * 10 / 10 = 100 for a 1-star target and 1000 / 14 = 71 for a 5-star target.
    /// </summary>
    public int GetXPCarta(int xp_carta, int estrelas)
    {
        return xp_carta * 10 / (estrelas + 9);
    }

    /// <summary>
    /// Used when opening fusion or enhance and when leaving the deck tab, so that deck cards appear
    /// among the inventory candidates.
    /// </summary>
    public void MostrarDeckNoInventory()
    {
        // Each call removes the head of the deck scroll. temp = true moves only the visuals, so
        // deck membership is kept.
        while (scroll_deck.cartas_ui.Count > 0)
        {
            MudarCartaParaInventory(scroll_deck.cartas_ui[0], true, true);
        }
    }

    /// <summary>
    /// Moves every visual whose card has deck = true from the inventory scroll back to the deck
    /// scroll as a visual-only move.
    /// </summary>
    public void MostrarDeckDoInventory()
    {
        for (int i = 0; i < scroll_inventory.cartas_ui.Count; i ++)
        {
            if (scroll_inventory.cartas_ui[i].carta.deck == true)
            {
                MudarCartaParaDeck(scroll_inventory.cartas_ui[i], true, true);
                // The move removes the card from the inventory list and shifts the later entries
                // down one, so the index steps back to inspect the entry that now sits at i.
                i--;
            }
        }
    }

    /// <summary>
    /// Returns a new list ordered by Filtro_tipo in the direction given by Filtro_ascendente.
    /// OrderBy and OrderByDescending are stable, so cards with equal keys keep their previous
    /// relative order. An unrecognised Filtro_tipo returns the same list untouched.
    /// </summary>
    public List<Carta_UI_Visual> OrdenarListaCartas(List<Carta_UI_Visual> lista)
    {
        //DESC
        if (Filtro_ascendente == false)
        {
            if (Filtro_tipo == "power")
            {
                return lista.OrderByDescending(c => c.carta.CalcularForcaCarta(c.carta)).ToList();
                
            }
            if (Filtro_tipo == "vida")
            {
                return lista.OrderByDescending(c => c.carta.Vida).ToList();
            }
            if (Filtro_tipo == "dano")
            {
                return lista.OrderByDescending(c => c.carta.Dano).ToList();
            }
            if (Filtro_tipo == "estrelas")
            {
                return lista.OrderByDescending(c => c.carta.Estrelas).ToList();
            }
            if (Filtro_tipo == "nivel")
            {
                return lista.OrderByDescending(c => c.carta.Nivel).ToList();
            }
            if (Filtro_tipo == "enchant")
            {
                return lista.OrderByDescending(c => c.carta.Upgrades).ToList();
            }
            if(Filtro_tipo == "nome")
            {
                // Names are compared with the default string comparer.
                return lista.OrderByDescending(c => c.carta.Nome).ToList();
            }
        }

        //ASC

        if (Filtro_ascendente == true)
        {
            if (Filtro_tipo == "power")
            {
                return lista.OrderBy(c => c.carta.CalcularForcaCarta(c.carta)).ToList();

            }
            if (Filtro_tipo == "vida")
            {
                return lista.OrderBy(c => c.carta.Vida).ToList();
            }
            if (Filtro_tipo == "dano")
            {
                return lista.OrderBy(c => c.carta.Dano).ToList();
            }
            if (Filtro_tipo == "estrelas")
            {
                return lista.OrderBy(c => c.carta.Estrelas).ToList();
            }
            if (Filtro_tipo == "nivel")
            {
                return lista.OrderBy(c => c.carta.Nivel).ToList();
            }
            if (Filtro_tipo == "enchant")
            {
                return lista.OrderBy(c => c.carta.Upgrades).ToList();
            }
            if (Filtro_tipo == "nome")
            {
                return lista.OrderBy(c => c.carta.Nome).ToList();
            }
        }
        return lista;
    }

    /// <summary>
    /// Sets each visual's filtrada flag from the element and star flags and returns the same list.
    /// When any element flag is on, a card is hidden if its element's flag is off, so flags {true,
    /// false} keep element 0 and hide element 1. Only cards that pass the element check go on to
    /// the star check, where index i matches Estrelas == i + 1. Every card is reassigned here, so
    /// flags set by tab filters are reset on each refresh.
    /// </summary>
    public List<Carta_UI_Visual> FiltrarCartas(List<Carta_UI_Visual> lista)
    {
        foreach(Carta_UI_Visual carta in lista)
        {
                if (Filtro_elementos.Contains(true))
                {
                    for (int i = 0; i < Filtro_elementos.Length; i++)
                    {
                        if (Filtro_elementos[i] == false && (int)carta.carta.Elemento == i)
                        {
                            carta.filtrada = true;
                            break;
                        }
                        else
                        {
                            carta.filtrada = false;
                        }
                    }
                }
                else {
                    carta.filtrada = false;
                }

                if (carta.filtrada == false)
                {
                    if (Filtro_estrelas.Contains(true))
                    {
                        for (int i = 0; i < Filtro_estrelas.Length; i++)
                        {
                            if (Filtro_estrelas[i] == false && carta.carta.Estrelas == i + 1)
                            {
                                carta.filtrada = true;
                                break;
                            }
                            else
                            {
                                carta.filtrada = false;
                            }
                        }
                    }
                    else {
                        carta.filtrada = false;
                    }
                }
            
        }

        return lista;

    }

    /// <summary>
    /// Sets filtrada to filtrar for cards at or past the level cap for their star count; every
    /// other card keeps its flag.
    /// </summary>
    public List<Carta_UI_Visual> FiltrarCartasMaxLvl(List<Carta_UI_Visual> lista, bool filtrar)
    {
        foreach (Carta_UI_Visual carta in lista)
        {
            if(carta.carta.Nivel >= Carta.CalcularNivelMax(carta.carta.Estrelas))
            {
                carta.filtrada = filtrar;
            }
        }
        return lista;
    }
    /// <summary>
    /// With filtrar true, hides cards that have no fusion or are below their level cap, so only
    /// max-level cards that have a fusion stay visible in the fusion tab.
    /// </summary>
    public List<Carta_UI_Visual> FiltrarCartasFusao(List<Carta_UI_Visual> lista, bool filtrar)
    {
        foreach (Carta_UI_Visual carta in lista)
        {
            if (Lista_Cartas.GetFusoes(carta.carta).Count <= 0 || carta.carta.Nivel < Carta.CalcularNivelMax(carta.carta.Estrelas))
            {
                carta.filtrada = filtrar;
            }
        }
        return lista;
    }
    /// <summary>
    /// Hides cards whose Upgrades already reach their star count, the same cap at which
    /// ContinueEnhance sends a card out of the enhance slot.
    /// </summary>
    public List<Carta_UI_Visual> FiltrarCartasEnhance(List<Carta_UI_Visual> lista, bool filtrar)
    {
        foreach (Carta_UI_Visual carta in lista)
        {
            if (carta.carta.Upgrades >= carta.carta.Estrelas)
            {
                carta.filtrada = filtrar;
            }
        }
        return lista;
    }

    /// <summary>
    /// With temp false, the card moves from the working deck to the working inventory, gets origin
    /// "inventory" and deck = false. With temp true, only the visual changes scroll and the card
    /// remains a deck member. Both cases reparent the visual and refresh.
    /// </summary>
    public void MudarCartaParaInventory(Carta_UI_Visual carta, bool instant, bool temp)
    {
        if (temp == false)
        {
            deck.RemoverCarta(carta.carta);
            inventory.Add(carta.carta);
            carta.SetOrigem("inventory");
            carta.carta.deck = false;
            carta.AtualizarTextos();
        }

        scroll_deck.cartas_ui.Remove(carta);
        scroll_inventory.cartas_ui.Add(carta);

        CartaSetParent(carta, scroll_inventory, "inventory");
        Atualizar(instant);
    }

    public void MudarCartaParaDeck(Carta_UI_Visual carta, bool instant, bool temp)
    {
        if (temp == false)
        {
            inventory.Remove(carta.carta);
            deck.AdicionarCarta(carta.carta);
            carta.SetOrigem("deck");
            carta.carta.deck = true;
            carta.AtualizarTextos();
        }
        // Deck visuals are always unhidden, whatever filter flag they carried in the inventory
        // scroll.
        carta.filtrada = false;
        scroll_inventory.cartas_ui.Remove(carta);
        scroll_deck.cartas_ui.Add(carta);

        CartaSetParent(carta, scroll_deck, "deck");
        Atualizar(instant);
    }

    //passsar cartas de um scroll pro outro mexendo nas listas do scrol
    public void MudarCarta(Scroll_Cartas scroll_origem, Scroll_Cartas scroll_destino, string tipo, Carta_UI_Visual carta, bool instant)
    {
        //Upgrades: ganhar com base no valor delas

        //ADICIONAR
        if (tipo == "upgradeMonte")
        {
            // Adding to the pile credits XP scaled by the upgrade card's stars, so a card must
            // already sit in the upgrade slot. A card of the same element adds a further two
            // thirds, truncated: 71 XP gives (int)(71 / 1.5f) = 47 bonus.
            xp_temp += GetXPCarta(Carta.CalcularUpgradeXP(carta.carta), scroll_upgrade_carta.cartas_ui[0].carta.Estrelas);
            if(carta_upgrade.carta.Elemento == carta.carta.Elemento)
            {
                xp_bonus_temp += (int)(GetXPCarta(Carta.CalcularUpgradeXP(carta.carta), scroll_upgrade_carta.cartas_ui[0].carta.Estrelas)/1.5f);
            }
            custo_upgrade += Carta.CalcularCustoUpgrade(carta.carta);
        }
        //REMOVER
        if (scroll_origem == scroll_upgrade_monte)
        {
            // The same amounts are taken off when a card leaves the pile. When the upgrade card
            // itself is leaving, carta_upgrade is already null, so the bonus part is skipped here.
            xp_temp -= GetXPCarta(Carta.CalcularUpgradeXP(carta.carta), scroll_upgrade_carta.cartas_ui[0].carta.Estrelas);
            if(carta_upgrade != null)
            {
                if (carta_upgrade.carta.Elemento == carta.carta.Elemento)
                {
                    xp_bonus_temp -= (int)(GetXPCarta(Carta.CalcularUpgradeXP(carta.carta), scroll_upgrade_carta.cartas_ui[0].carta.Estrelas) / 1.5f);
                }
            }
            custo_upgrade -= Carta.CalcularCustoUpgrade(carta.carta);
        }

        if (tipo == "upgrade")
        {
            // An occupied upgrade slot is emptied first, which also sends its consume pile back.
            if (carta_upgrade != null)
            {
                MudarCarta(scroll_upgrade_carta, scroll_inventory, "inventory", carta_upgrade,false);
            }
            carta_upgrade = carta;
            xp_bonus_temp = 0;
        }
        // carta_upgrade is cleared before the pile is emptied, but the pile cards still take the
        // star count from scroll_upgrade_carta.cartas_ui[0], which holds this card until the
        // Remove further down.
        if (scroll_origem == scroll_upgrade_carta)
        {
            carta_upgrade = null;
            if (scroll_upgrade_monte.cartas_ui.Count > 0)
            {
                ClearUpgradeMonte(instant);
            }
        }

        //fusion1
        if (tipo == "fusion1")
        {
            if (scroll_fusion1.cartas_ui.Count > 0)
            {
                MudarCarta(scroll_fusion1, scroll_inventory, "inventory", scroll_fusion1.cartas_ui[0], instant);
            }
            if (scroll_fusion2.cartas_ui.Count > 0)
            {
                MudarCarta(scroll_fusion2, scroll_inventory, "inventory", scroll_fusion2.cartas_ui[0], instant);
                LimparFusion3();
            }
            LimparFiltroFusao();
        }
        if (tipo == "fusion2")
        {
            if (scroll_fusion2.cartas_ui.Count > 0)
            {
                MudarCarta(scroll_fusion2, scroll_inventory, "inventory", scroll_fusion2.cartas_ui[0], instant);
            }
        }
        // Any card leaving slot one or slot two invalidates the result slot; a card leaving slot
        // one for the inventory also returns the slot-two card and lifts the partner filter.
        if (scroll_origem == scroll_fusion1 || scroll_origem == scroll_fusion2)
        {
            if (scroll_origem == scroll_fusion1 && tipo == "inventory")
            {
                if (scroll_fusion2.cartas_ui.Count > 0)
                {
                    MudarCarta(scroll_fusion2, scroll_inventory, "inventory", scroll_fusion2.cartas_ui[0], instant);
                }
                LimparFiltroFusao();
            }
            LimparFusion3();
        }

        // The enhance slot holds a single card, so any occupant is sent back first.
        if (tipo == "enchant")
        {
            if (scroll_enchant.cartas_ui.Count > 0)
            {
                MudarCarta(scroll_enchant, scroll_inventory, "inventory", scroll_enchant.cartas_ui[0], instant);
            }
        }

        scroll_destino.cartas_ui.Add(carta);
        scroll_origem.cartas_ui.Remove(carta);
        CartaSetParent(carta, scroll_destino, tipo);

        //ver fusao
        if (tipo == "fusion1" || tipo == "fusion2")
        {
            if (scroll_fusion1.cartas_ui.Count > 0 && scroll_fusion2.cartas_ui.Count > 0)
            {
                SetFusion3();
            }
            else if (scroll_fusion1.cartas_ui.Count > 0 || scroll_fusion2.cartas_ui.Count > 0 )
            {
                fusoes = Lista_Cartas.GetFusoes(scroll_fusion1.cartas_ui[0].carta);
            }
        }

        Atualizar(instant);
    }

    /// <summary>
    /// Asks Lista_Cartas for the fusion of the two slotted cards; an empty or null name leaves the
    /// result slot empty and the fuse button hidden. Otherwise it makes a new card from that name
    /// and shows it in slot three. The price is the two source powers summed times the result's
    /// stars, so powers 120 and 80 with a 3-star result cost (120 + 80) * 3 = 600 gold.
    /// </summary>
    public void SetFusion3()
    {
        LimparFusion3();
        List<Carta> cartas_temp = new List<Carta>();
        string newDesc = Lista_Cartas.GetResultadoFusao(scroll_fusion1.cartas_ui[0].carta, scroll_fusion2.cartas_ui[0].carta);
        if (!string.IsNullOrEmpty(newDesc))
        {
            Carta new_card = new Carta(Lista_Cartas.GetCartaPorNome(newDesc));
            new_card.deck = false;
            cartas_temp.Add(new_card);
            custo_fusion = (scroll_fusion1.cartas_ui[0].carta.CalcularForcaCarta(scroll_fusion1.cartas_ui[0].carta) + scroll_fusion2.cartas_ui[0].carta.CalcularForcaCarta(scroll_fusion2.cartas_ui[0].carta)) * new_card.Estrelas;
            txt_custo_fusion.text = custo_fusion + "";
            if (Conta.conta.Gold < custo_fusion)
            {
                txt_custo_fusion.color = Elementos.elem.cor_elementos[0];
            }
            else
            {
                txt_custo_fusion.color = Color.white;
            }
            scroll_fusion3.SetCartas(cartas_temp, "fusion3" );
            btn_fuse.gameObject.SetActive(true);
        }
    }

    //filtrar cartas para fusao
    public List<Carta_UI_Visual> FiltrarFusao(List<Carta_UI_Visual> cartas)
    {

        if (scroll_fusion1.cartas_ui.Count > 0)
        {
            if (scroll_fusion1.cartas_ui[0] != null)
            {
                fusoes = Lista_Cartas.GetFusoes(scroll_fusion1.cartas_ui[0].carta);
            }
            else { fusoes = null; }
        }
        else { fusoes = null; }
        if (fusoes != null && fusoes.Count > 0)
        {
            foreach (Carta_UI_Visual card in cartas)
            {
                bool filtro_temp = card.filtrada;
                bool filter_passou = false;
                foreach (Fusion f in fusoes)
                {
                    if (card.carta.Descricao == f.Nome2)
                    {
                        filter_passou = true;
                        card.filtrada = filtro_temp;
                    }
                    else if (filter_passou == false)
                    {
                            card.filtrada = true;
                    }
                }
            }

        }
        return cartas;
    }

    /// <summary>
    /// Unhides the inventory cards that partner the current fusions, then empties fusoes.
    /// </summary>
    public void LimparFiltroFusao()
    {
        if (fusoes != null && fusoes.Count > 0)
        {
            foreach (Fusion f in fusoes)
            {
                foreach (Carta_UI_Visual card in scroll_inventory.cartas_ui.FindAll(card => card.carta.Descricao == f.Nome2))
                {
                    card.filtrada = false;
                }
            }
            fusoes.Clear();
        }
    }

    /// <summary>
    /// Charges the gold as soon as the fusion starts, loads the three sprites into the animation
    /// images and plays the animation. Invoke finds methods by name, so the sound after 3 seconds
    /// and the tap wait after 6 seconds depend on SomFusao and EsperarTapFusion keeping those exact
    /// names.
    /// </summary>
    public void Fuse()
    {
        // A zero cost means no result has been priced, so the call does nothing.
        if (custo_fusion > 0)
        {
            if (Conta.conta.Gold >= custo_fusion)
            {
                Som.som.confirm.Play();
                Conta.conta.Gold -= custo_fusion;
                // Each Carta loads its sprite before its Sprite is copied into the animation
                // image.
                scroll_fusion1.cartas_ui[0].carta.LoadSprite();
                scroll_fusion2.cartas_ui[0].carta.LoadSprite();
                scroll_fusion3.cartas_ui[0].carta.LoadSprite();
                carta_fusion1_anim.sprite = scroll_fusion1.cartas_ui[0].carta.Sprite;
                carta_fusion2_anim.sprite = scroll_fusion2.cartas_ui[0].carta.Sprite;
                carta_fusion3_anim.sprite = scroll_fusion3.cartas_ui[0].carta.Sprite;
                
                fusion_anim.SetActive(true);
                fusion_anim.GetComponent<Animator>().Play("Fusion Anim",0,0);

                Invoke("SomFusao",3f);
                Invoke("EsperarTapFusion", 6f);
            }
            else
            {
                UI_Manager.ui_manager.SetPainelNotEnough("gold");
            }
        }
    }

    public void SomFusao()
    {
        Som.som.newItem.Play();
        Som.som.barra_encher.Play(1);
    }

    public void EsperarTapFusion()
    {
        esperar_tapFusion = true;
    }

    /// <summary>
    /// Applies the fusion after the tap. The result card joins the working inventory and the
    /// collection, and its visual moves to the inventory scroll. Both source cards are deleted from
    /// the working lists, the account lists and the scene. Finally the account is saved, and
    /// Confirmar saves the deck and inventory.
    /// </summary>
    public void ContinueFusion()
    {
        esperar_tapFusion = false;
        fusion_anim.SetActive(false);

        //temp cards para usar no pacote novo
        Carta_UI_Visual cartaRemover1 = scroll_fusion1.cartas_ui[0];
        scroll_fusion1.LimparCartas();
        Carta_UI_Visual cartaRemover2 = scroll_fusion2.cartas_ui[0];
        scroll_fusion2.LimparCartas();

        //criar carta nova 
        Carta_UI_Visual cartaFusion = scroll_fusion3.cartas_ui[0];
        // Registers the result card's ID with the account's collection.
        Conta.conta.TesteAdicionarColection(scroll_fusion3.cartas_ui[0].carta.ID);
        // MudarCarta moves visuals only, so the result card is added to the working inventory
        // here.
        inventory.Add(cartaFusion.carta);
        cartaFusion.SetOrigem("inventory");
        MudarCarta(scroll_fusion3, scroll_inventory, "inventory", cartaFusion, false);
        RemoverCarta(cartaRemover1);
        RemoverCarta(cartaRemover2);

        custo_fusion = 0;
        txt_custo_fusion.text = custo_fusion+"";

        AtualizarTextos();
        Conta.conta.panel_conta_ui.AtualizarTextos();

        // Saves the account, whose gold Fuse already reduced, and then the lists through
        // Confirmar.
        Conta.conta.SetContaServer();
        Confirmar();
    }

    /// <summary>
    /// Deletes a card permanently. The visual first moves to the inventory scroll so that any slot
    /// it sat in runs its clean-up. Then the Carta is removed from the working list and the account
    /// list chosen by its origin, the visual is taken out of its scroll (now the inventory) and its
    /// object is destroyed.
    /// </summary>
    public void RemoverCarta(Carta_UI_Visual carta)
    {
        MudarCarta(carta.scroll, scroll_inventory, "inventory", carta, true);
        if (carta.origem == "inventory")
        {
            inventory.Remove(carta.carta);
            Conta.conta.Inventory.Remove(carta.carta);
        }
        else {
            deck.RemoverCarta(carta.carta);
            Conta.conta.Jogador.deck.RemoverCarta(carta.carta);
        }
        carta.scroll.cartas_ui.Remove(carta);
        Destroy(carta.rect.gameObject);

        Atualizar(false);
    }

    public void LimparFusion3()
    {
        scroll_fusion3.LimparCartas();
        btn_fuse.gameObject.SetActive(false);
    }

    /// <summary>
    /// Records the target scroll and tipo on the card and reparents its transform with the world
    /// position kept, so at the moment of reparenting it stays in place on screen.
    /// </summary>
    public void CartaSetParent(Carta_UI_Visual carta, Scroll_Cartas scroll, string tipo)
    {
        carta.parent_temp = scroll.pos_cartas.transform;
        carta.SetTipo(tipo);
        carta.scroll = scroll;
        carta.rect.transform.SetParent(carta.parent_temp, true);
    }
    #endregion

    /// <summary>
    /// The single refresh after any change, and its order matters. Sorting comes first, then
    /// FiltrarCartas resets every filtrada flag from the toggles, and only then are the partner
    /// filter and the tab filter laid on top, so they survive that reset. Afterwards the scrolls
    /// are repositioned, instantly or animated, and each tab's text method runs, each checking its
    /// own panel.
    /// </summary>
    public void Atualizar(bool instant)
    {
        txt_info.gameObject.SetActive(false);
        scroll_inventory.cartas_ui = OrdenarListaCartas(scroll_inventory.cartas_ui);
        scroll_inventory.cartas_ui = FiltrarCartas(scroll_inventory.cartas_ui);
        scroll_inventory.cartas_ui = FiltrarFusao(scroll_inventory.cartas_ui);
        if(tipo == "deck")
        {
            // The deck scroll is re-sorted only while the deck tab is active.
            scroll_deck.cartas_ui = OrdenarListaCartas(scroll_deck.cartas_ui);
        }
        if (tipo == "fusion")
        {
            scroll_inventory.cartas_ui = FiltrarCartasFusao(scroll_inventory.cartas_ui, true);
        }
        if(tipo == "enchant")
        {
            scroll_inventory.cartas_ui = FiltrarCartasEnhance(scroll_inventory.cartas_ui, true);
        } 

        scroll_inventory.AtualizarPosicoes(instant);
        scroll_deck.AtualizarPosicoes(instant);
        scroll_upgrade_carta.AtualizarPosicoes(instant);
        scroll_upgrade_monte.AtualizarPosicoes(instant);
        scroll_fusion1.AtualizarPosicoes(instant);
        scroll_fusion2.AtualizarPosicoes(instant);
        scroll_fusion3.AtualizarPosicoes(instant);
        scroll_enchant.AtualizarPosicoes(instant);

        AtualizarTextos();
        AtualizarTextosUpgrade();
        AtualizarTextosEnchant();
        AtualizarFusion();

        // Only visible cards count, so a fully filtered inventory also shows the no-cards note.
        if(scroll_inventory.cartas_ui.Count - scroll_inventory.n_filtradas <= 0)
        {
            txt_noCards_inv.gameObject.SetActive(true);
        }
        else
        {
            txt_noCards_inv.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the drop hints and instructions for the two fusion slots; slot two's hint appears only
    /// once slot one is filled, and the cost text is redrawn so its colour follows the current
    /// gold.
    /// </summary>
    public void AtualizarFusion()
    {
        if (panel_fusion.activeSelf == true)
        {
            txt_info.gameObject.SetActive(true);

            if (scroll_fusion1.cartas_ui.Count > 0)
            {
                drag_cards_fusion1.SetActive(false);
            }
            else {
                drag_cards_fusion1.SetActive(true);
                txt_info.text = Lingua.lingua.GetString("dragCardWantFuse", "Drag the card you want to fuse. Cards need to be at Max level to fuse.");
            }

            if (scroll_fusion2.cartas_ui.Count > 0)
            {
                drag_cards_fusion2.SetActive(false);
                txt_info.gameObject.SetActive(false);
                txt_custo_fusion.text = custo_fusion + "";

                if (Conta.conta.Gold < custo_fusion)
                {
                    txt_custo_fusion.color = Elementos.elem.cor_elementos[0];
                }
                else
                {
                    txt_custo_fusion.color = Color.white;
                }
            }
            else if(scroll_fusion1.cartas_ui.Count > 0)
            {
                drag_cards_fusion2.SetActive(true);
                txt_info.text = Lingua.lingua.GetString("dragMatchingCardFuse", "Drag the matching card you want to fuse. Cards need to be at Max level to fuse.");
            }
            else
            {
                drag_cards_fusion2.SetActive(false);
            }
        }
    }

    public void MudarCartaParaDeck()
    {
    }

    /// <summary>
    /// Runs only with pending XP and enough gold. With aceiteDeck false, any deck card in the pile
    /// opens a confirmation panel and stops the call before any gold is charged. Gold is taken
    /// before the animation, while the level and stats change only in ContinueTrain.
    /// </summary>
    public void Train(bool aceiteDeck)
    {
        if (xp_temp > 0)
        {
            if (Conta.conta.Gold >= custo_upgrade)
            {
                //ver se tem alguma carta do deck
                if (aceiteDeck == false)
                {
                    for (int i = 0; i < scroll_upgrade_monte.cartas_ui.Count; i++)
                    {
                        if (scroll_upgrade_monte.cartas_ui[i].carta.deck == true)
                        {
                            UI_Manager.ui_manager.AbrirPainelCartasDeckTrain();
                            return;
                        }
                    }
                }

                Som.som.confirm.Play();
                Conta.conta.Gold -= custo_upgrade;

                StartCoroutine("TrainAnim");
            }
            else {
                UI_Manager.ui_manager.SetPainelNotEnough("gold");
            }
        }
    }

    /// <summary>
    /// Plays the training animation on a new visual whose Carta is made from the upgrade card, so
    /// the levelling in the loop below changes that new Carta only. The XP bar eases toward the
    /// gained total and levels the shown card each time the bar fills.
    /// </summary>
    public IEnumerator TrainAnim()
    {
        train_anim.SetActive(true);
        anim_train.Play("entrada", 0, 0);

        //nova carta

        GameObject carta = Instantiate(scroll_deck.CartaUI, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        carta.transform.SetParent(pos_Carta_Train_anim.transform, false);
        carta.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
        Carta_UI_Visual carta_visual = carta.GetComponentInChildren<Carta_UI_Visual>();

        carta_visual.SetCartaVisual(new Carta(carta_upgrade.carta), true, true, "deck", "panelFusao",true);
        Carta_UI c = carta.GetComponent<Carta_UI>();
        c.events.enabled = false;
        if (c != null)
        {
            Destroy(c);
        }
        carta_train = carta;

        //XP anim
        float xp_lerp = carta_visual.carta.Xp;
        // The target sits one above the real total and the loop stops 0.4 short, so the shown
        // integer reaches the total: 50 XP plus 200 gives a target of 251, and the loop ends once
        // the value passes 250.6, which shows 250.
        float xp_total = carta_visual.carta.Xp + xp_temp + xp_bonus_temp + 1;
        float xp_offset = 0;
        float xp_atual = carta_visual.carta.Xp;
        float xp_max = Carta.CalcularXpMax(carta_visual.carta);

        barra_xp_train_anim.fillAmount = xp_atual / xp_max;
        txt_xp_train_anim.text = (int)xp_atual + "/" + xp_max;

        yield return new WaitForSeconds(0.8f);

        Som.som.barra_encher.Play();
        while(xp_lerp < xp_total - 0.4f)
        {
            // A factor of 0.07 covers 7% of the remaining gap each frame, so the bar slows down as
            // it nears the target.
            xp_lerp = Mathf.Lerp(xp_lerp, xp_total, 0.07f);
            xp_atual = xp_lerp - xp_offset;
            // Each overflow moves the offset on by the old maximum, raises the level, recomputes
            // the stats and the next maximum, and carries the leftover into the new level.
            if (xp_atual >= xp_max )
            {
                Som.som.levelUp.Play();
                anim_train.Play("levelup", 0, 0);
                xp_offset += xp_max;
                xp_atual = xp_lerp - xp_offset;
                carta_visual.carta.Nivel++;
                carta_visual.carta.Xp = 0;
                carta_visual.carta = Carta.CalcularStatsCarta(carta_visual.carta);
                carta_visual.AtualizarTextos();
                xp_max = Carta.CalcularXpMax(carta_visual.carta);
                txt_xp_train_anim.text = 0 + "/" + xp_max;
                barra_xp_train_anim.fillAmount = xp_atual / xp_max;

                if (carta_visual.carta.Nivel >= Carta.CalcularNivelMax(carta_visual.carta.Estrelas))
                {
                    anim_train.Play("levelup", 0, 0);
                    txt_xp_train_anim.text = "MAX";
                    barra_xp_train_anim.fillAmount = 1;
                    carta_visual.carta.Nivel++;
                    carta_visual.carta.Xp = 0;
                    carta_visual.carta = Carta.CalcularStatsCarta(carta_visual.carta);
                    yield return new WaitForSeconds(0.3f);
                    break;
                }
            }
            txt_xp_train_anim.text = (int)xp_atual + "/" + xp_max;
            barra_xp_train_anim.fillAmount = xp_atual / xp_max;

            yield return new WaitForEndOfFrame();
        }

        txt_xp_train_anim.text = (int)xp_atual + "/" + xp_max;
        barra_xp_train_anim.fillAmount = xp_atual / xp_max;
        barra_xp.fillAmount = xp_atual / xp_max;
        txt_Xp.text = (int)xp_atual + "/" + xp_max;

        if (carta_visual.carta.Nivel >= Carta.CalcularNivelMax(carta_visual.carta.Estrelas))
        {
            txt_xp_train_anim.text = "MAX";
            barra_xp_train_anim.fillAmount = 1;
            carta_visual.carta.Nivel++;
            carta_visual.carta.Xp = 0;
            carta_visual.carta = Carta.CalcularStatsCarta(carta_visual.carta);
        }

        // The flag is set last so that tap handling in Update starts only after the bar has
        // finished.
        esperar_tapTrain = true;
        anim_train.Play("tap_continue", 0, 0);
    }

    /// <summary>
    /// Commits the training: the upgrade card gets the pending XP, its new level and its stats, and
    /// every pile card is deleted through RemoverCarta. The account and the lists are then saved,
    /// and a card that has reached its level cap goes back to the inventory.
    /// </summary>
    public void ContinueTrain()
    {
        esperar_tapTrain = false;
        train_anim.SetActive(false);

        carta_upgrade.carta = Carta.CalcularNivelXpCartaTemp(carta_upgrade.carta, xp_temp + xp_bonus_temp);
        carta_upgrade.carta = Carta.CalcularStatsCarta(carta_upgrade.carta);
        carta_upgrade.AtualizarTextos();
        // The card is taken off the pile list before RemoverCarta so it is not handled twice.
        while (scroll_upgrade_monte.cartas_ui.Count > 0)
        {
            Carta_UI_Visual card_monte = scroll_upgrade_monte.cartas_ui[0];
            scroll_upgrade_monte.cartas_ui.Remove(card_monte);
            RemoverCarta(card_monte);
            // The move inside RemoverCarta still sees the pile as the card's origin and subtracts
            // that card's XP and cost, so the totals are zeroed again after every removal.
            xp_temp = 0;
            custo_upgrade = 0;
            xp_bonus_temp = 0;
        }


        Conta.conta.panel_conta_ui.AtualizarTextos();
        Conta.conta.SetContaServer();
        Confirmar();

        if (carta_upgrade.carta.Nivel >= Carta.CalcularNivelMax(carta_upgrade.carta.Estrelas))
        {
            MudarCarta(scroll_upgrade_carta, scroll_inventory, "inventory", scroll_upgrade_carta.cartas_ui[0], false);
        }

        scroll_inventory.AtualizarPosicoes(false);
        scroll_inventory.AjustarLargura();

        Atualizar(false);
        Destroy(carta_train);
    }

    /// <summary>
    /// Animates the upgrade panel's level text, XP text and bar from a new Carta made from the
    /// slotted card toward its XP plus the pending gain. It ends on carta_temp.Xp, so
    /// AtualizarTextosUpgrade must have filled carta_temp first. Stopping 0.5 short of the target
    /// ends the loop, since Lerp only approaches the target.
    /// </summary>
    public IEnumerator LerpXP()
    {
        Carta carta = new Carta(scroll_upgrade_carta.cartas_ui[0].carta);

        float xp_lerp = carta.Xp;
        float xp_total = carta.Xp + xp_temp + xp_bonus_temp;
        float xp_offset = 0;
        float xp_atual = carta.Xp ;
        float xp_max = Carta.CalcularXpMax(carta);

        while (xp_lerp < xp_total - 0.5f)
        {
            xp_lerp = Mathf.Lerp(xp_lerp, xp_total, 0.1f);
            
           xp_atual = xp_lerp - xp_offset;
            if (xp_atual >= xp_max)
            {
                xp_offset += xp_max;
                xp_atual = xp_lerp - xp_offset;
                carta.Nivel++;
                txt_Nivel_Carta.text = carta.Nivel + "";
                xp_max = Carta.CalcularXpMax(carta);
                txt_Xp.text = (int)xp_atual + "/" + xp_max;
                barra_xp.fillAmount = xp_atual / xp_max;
            }
            txt_Xp.text = (int)xp_atual + "/" + xp_max;
            barra_xp.fillAmount = xp_atual / xp_max;
            yield return new WaitForEndOfFrame();
        }
        carta.Xp = carta_temp.Xp;
        txt_Xp.text = carta_temp.Xp + "/" + xp_max;
        barra_xp.fillAmount = carta_temp.Xp / xp_max;
    }

    /// <summary>
    /// Checks gold first and then the stones of the card's element, reporting whichever is short;
    /// the stone key is "pedra" followed by the element index, such as "pedra2". Both are charged
    /// before the animation, and the card itself changes only in ContinueEnhance.
    /// </summary>
    public void EnchantCard()
    {
        if (Conta.conta.Gold >= custo_enchant)
        {
            if (Conta.conta.Pedras[i_elemento_enchant] >= custo_pedras)
            {
                Som.som.confirm.Play();
                Conta.conta.Gold -= custo_enchant;
                Conta.conta.Pedras[i_elemento_enchant] -= custo_pedras;

                StartCoroutine("EnchantAnim");
            }
            else {
                UI_Manager.ui_manager.SetPainelNotEnough("pedra" + i_elemento_enchant );
            }
        }
        else {
            UI_Manager.ui_manager.SetPainelNotEnough("gold");
        }
    }

    /// <summary>
    /// Plays the enhance animation on a new visual whose Carta is made from the slotted card. Stone
    /// sprites and particle colours are chosen by the card's element index. After 2 seconds the
    /// shown card gains one upgrade and redraws, and after 2 more seconds the tap wait starts.
    /// </summary>
    public IEnumerator EnchantAnim()
    {
        anim_enhance.gameObject.SetActive(true);
        anim_enhance.Play("EnchanceAnim", 0, 0);

        //garantir q nao toque som clicando
        if (Som.som.levelUp.enabled == false)
        {
            foreach (AudioSource audio in anim_enhance.gameObject.GetComponentsInChildren<AudioSource>())
            {
                audio.enabled = false;
            }
        }

        //new card
        GameObject carta = Instantiate(scroll_deck.CartaUI, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        carta.transform.SetParent(carta_enhance.transform, false);
        carta.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
        carta.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);


        Carta_UI_Visual card = carta.GetComponentInChildren<Carta_UI_Visual>();
        card.SetCartaVisual(new Carta(scroll_enchant.cartas_ui[0].carta), true, true, "deck", "panelFusao", true);
        Carta_UI c = carta.GetComponent<Carta_UI>();
        c.events.enabled = false;
        if (c != null)
        {
            Destroy(c);
        }

        carta_enhanceAnim = carta;

        foreach(SpriteRenderer img in pedras_enhance)
        {
            img.sprite = pedras[(int)scroll_enchant.cartas_ui[0].carta.Elemento];
        }
        foreach(ParticleSystem part in parts_enhance)
        {
            part.startColor = Elementos.elem.cor_elementos[(int)scroll_enchant.cartas_ui[0].carta.Elemento];
        }

        yield return new WaitForSeconds(2f);

        card.carta.Upgrades ++;
        card.carta = Carta.CalcularStatsCarta(card.carta);
        card.AtualizarTextos();

        yield return new WaitForSeconds(2f);

        esperar_tapEnhance = true;
    }

    /// <summary>
    /// Applies the single upgrade to the slotted card and recomputes its stats. Once Upgrades
    /// reaches the star count, the card returns to the inventory, so a 3-star card going from 2 to
    /// 3 upgrades leaves the slot. The account and lists are then saved and the animation card is
    /// destroyed.
    /// </summary>
    public void ContinueEnhance()
    {
        esperar_tapEnhance = false;
        anim_enhance.gameObject.SetActive(false);
        scroll_enchant.cartas_ui[0].carta.Upgrades++;
        scroll_enchant.cartas_ui[0].carta = Carta.CalcularStatsCarta(scroll_enchant.cartas_ui[0].carta);
        scroll_enchant.cartas_ui[0].AtualizarTextos();

        if (scroll_enchant.cartas_ui[0].carta.Upgrades >= scroll_enchant.cartas_ui[0].carta.Estrelas)
        {
            MudarCarta(scroll_enchant, scroll_inventory, "inventory", scroll_enchant.cartas_ui[0], false);
        }

        Conta.conta.panel_conta_ui.AtualizarTextos();
        Conta.conta.SetContaServer();
        Confirmar();
        Atualizar(true);
        Destroy(carta_enhanceAnim);
    }

    //mandar deck e inventory pra ca
    public void Confirmar()
    {
        Conta.conta.Jogador.deck.deck = deck.deck;
        Conta.conta.Inventory = inventory;

        Conta.conta.SetDeckInventoryServer();
    }
}
