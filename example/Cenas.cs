/*
 * Registrar maps each scene name to the method that builds it. LoadInicio builds the persistent
 * Gerentes holder, with the inactive Prefabs holder and the managers, and then the Login screen.
 * PaineisUI fills UI_Manager's panels, and Menu assembles its parts from the partial methods
 * implemented in the other Cenas files. LoadInicio must set prefabs before any builder that
 * parents a prefab to it runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes, built as Unity would load them. The managers and the shared panels live across
/// scenes; prefabs sit under an inactive holder, as assets that Instantiate copies.
/// </summary>
public static partial class Cenas
{
    /// <summary>
    /// Set by LoadInicio; everything put under it stays inactive in the hierarchy.
    /// </summary>
    public static GameObject prefabs;

    public static void Registrar()
    {
        SceneManager.RegisterScene("LoadInicio", LoadInicio);
        SceneManager.RegisterScene("Splash", () => Cena.Objeto("Splash", null));
        SceneManager.RegisterScene("Menu", Menu);
        SceneManager.RegisterScene("Deck_Novo", () => DeckNovo());
        SceneManager.RegisterScene("Combate", () => Combate());
    }

    /// <summary>
    /// Declared here, with their bodies in the other Cenas files.
    /// </summary>
    static partial void DeckNovo();
    static partial void Combate();
    static partial void MenuColecao(GameObject menu);
    static partial void MenuBattleLogs(GameObject menu);
    static partial void MenuLoja(GameObject menu);
    static partial void MenuStages(GameObject menu);

    static void LoadInicio()
    {
        GameObject gerentes = Cena.Objeto("Gerentes", null);
        // Keeps the managers and the prefabs alive across scene loads.
        Object.DontDestroyOnLoad(gerentes);
        prefabs = Cena.Objeto("Prefabs", gerentes);
        prefabs.SetActive(false);

        // The loading panel is hidden once the server has woken.
        Cena.Criar<Server_Script>("Server", gerentes).Panel_Loading.SetActive(false);
        Cena.Criar<Conta>("Conta", gerentes);
        // ativo is set before Lingua wakes.
        Cena.Criar<Lingua>("Lingua", gerentes, l => l.ativo = true);
        Cena.Criar<Som>("Som", gerentes);
        Cena.Criar<Elementos>("Elementos", gerentes);
        Cena.Criar<Lista_Itens_Script>("Itens", gerentes);
        Cena.Criar<Lista_Stages>("Stages", gerentes);
        Cena.Criar<Videos>("Videos", gerentes);
        Cena.Criar<Purchaser>("Purchaser", gerentes);
        // The Facebook account panel is built in ajustar, then hidden after the Facebook component
        // wakes.
        Cena.Criar<Facebook_Script>("Facebook", gerentes, f =>
            f.panel_conta = Cena.Criar<Panel_Conta_Facebook>("Panel_Conta_Facebook", f.gameObject)).panel_conta.gameObject.SetActive(false);
        // PaineisUI runs as ajustar, before UI_Manager wakes, and uses the prefabs holder set just
        // above.
        Cena.Criar<UI_Manager>("UI", gerentes, PaineisUI);

        // A root of its own, not under the persistent holder.
        GameObject login = Cena.Objeto("Login", null);
        IntroLogin intro = Cena.Criar<IntroLogin>("IntroLogin", login, i => i.elementos = new Button[4]);
        intro.txt_erro.gameObject.SetActive(false);
    }

    // The panels that UI_Manager opens, closed until then.
    static void PaineisUI(UI_Manager ui)
    {
        // Both prefabs are set before Preencher, which then leaves them.
        ui.carta_prefab = CartaPrefab();
        ui.carta_vazia_prefab = Cena.Criar<CartaVazia>("CartaVazia", prefabs).gameObject;
        Cena.Preencher(ui);
        // Ten slots, each an Item_UI under panel_new_item, with its name, description and owned
        // texts moved under its description background.
        ui.slots_new_item = new Item_UI[10];
        for (int i = 0; i < 10; i++)
        {
            Item_UI s = ui.slots_new_item[i] = Cena.Criar<Item_UI>("new_item" + i, ui.panel_new_item);
            Cena.Sob(s.fundo_desc.gameObject, s.txt_nome, s.txt_desc, s.txt_owned);
        }
        ui.panel_confirm_sell = Cena.Criar<Panel_ConfirmSell>("Panel_ConfirmSell", ui.gameObject);
        ui.panel_carta = Cena.Criar<Panel_Carta_UI>("Panel_Carta", ui.gameObject, p =>
        {
            p.fusion_panel_prefab = Cena.Criar<Panel_Fusao_UI>("Panel_Fusao", prefabs).gameObject;
            // panel_ativo is left out here and in Criar's own fill, so it stays null.
            Cena.Preencher(p, "panel_ativo");
            p.spells_UI_Panel = new[] { Cena.Criar<Spell_UI_Panel>("Spell", p.panel_spells) };
            // The sell buttons sit on the spells tab, where a sale closes the panel (Fechar leaves the fusions for the spells).
            Cena.Sob(p.panel_spells, p.txt_NoSpells, p.panel_botoes.transform);
            Cena.Sob(p.panel_fusions, p.txt_NoFusions, p.scroll_fusion_content);
            Cena.Sob(p.scroll_fusion_content.gameObject, p.fusion_pos);
            Cena.Sob(p.panel_source, p.txt_source);
            Cena.Sob(p.panel_botoes, p.txt_Sell);
            p.panel_fusions.SetActive(false);
            p.panel_source.SetActive(false);
        }, "panel_ativo");
        // Hidden only after Criar has woken it.
        ui.panel_carta.gameObject.SetActive(false);
        ui.panel_confirm_sell.panelCarta = ui.panel_carta;
        ui.panel_cartas_deck_train = Cena.Criar<Panel_CartasDeckTrain>("Panel_CartasDeckTrain", ui.gameObject);
        Cena.Objeto("txt_pergunta", ui.panel_cartas_deck_train.gameObject).AddComponent<Text>().text = "Deck cards will be consumed. Go on?";
        // panel_not_enough is a GameObject child made by Preencher, and the Panel_Script goes onto
        // it.
        ui.panel_not_enough.AddComponent<Panel_Script>();
        ui.panel_perfil = Cena.Criar<Panel_Perfil>("Panel_Perfil", ui.gameObject,
            p => p.jogador_visual = Cena.Criar<Jogador_Visual>("Jogador_Visual", p.gameObject));
        foreach (GameObject g in new[] { ui.panel_versao, ui.panel_not_enough, ui.panel_new_item,
            ui.panel_confirm_sell.gameObject, ui.panel_cartas_deck_train.gameObject, ui.panel_perfil.gameObject })
        {
            g.SetActive(false);
        }
        Cena.Sob(ui.panel_versao, ui.btn_versao_continuar.transform);
        Cena.Sob(ui.panel_not_enough, ui.txt_not_enough);
    }

    // A card: Carta_UI on the root, whose image takes the touches, and the visual as its child.
    static GameObject CartaPrefab()
    {
        // Made under prefabs, so the template itself stays inactive.
        Carta_UI c = Cena.Criar<Carta_UI>("Carta", prefabs);
        c.events = c.gameObject.AddComponent<Image>();
        // rect points at the root's transform; scroll and parent_temp are left for the scripts.
        Cena.Criar<Carta_UI_Visual>("Visual", c.gameObject, v => v.rect = (RectTransform)c.transform, "scroll", "parent_temp");
        return c.gameObject;
    }

    static void Menu()
    {
        GameObject menu = Cena.Objeto("Menu", null);
        // Four entries, so the header gets four stone texts, as in Deck_Novo.
        Cena.Criar<Panel_Conta_UI>("Panel_Conta", menu, p => p.txt_pedras = new Text[4]);
        MenuColecao(menu);
        MenuBattleLogs(menu);
        MenuLoja(menu);
        MenuStages(menu);
    }
}
