using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes, built as Unity would load them. The managers and the shared panels live across
/// scenes; prefabs sit under an inactive holder, as assets that Instantiate copies.
/// </summary>
public static partial class Cenas
{
    public static GameObject prefabs;

    public static void Registrar()
    {
        SceneManager.RegisterScene("LoadInicio", LoadInicio);
        SceneManager.RegisterScene("Splash", () => Cena.Objeto("Splash", null));
        SceneManager.RegisterScene("Menu", Menu);
        SceneManager.RegisterScene("Deck_Novo", () => DeckNovo());
        SceneManager.RegisterScene("Combate", () => Combate());
    }

    static partial void DeckNovo();
    static partial void Combate();
    static partial void MenuColecao(GameObject menu);
    static partial void MenuBattleLogs(GameObject menu);
    static partial void MenuLoja(GameObject menu);
    static partial void MenuStages(GameObject menu);

    static void LoadInicio()
    {
        GameObject gerentes = Cena.Objeto("Gerentes", null);
        Object.DontDestroyOnLoad(gerentes);
        prefabs = Cena.Objeto("Prefabs", gerentes);
        prefabs.SetActive(false);

        Cena.Criar<Server_Script>("Server", gerentes).Panel_Loading.SetActive(false);
        Cena.Criar<Conta>("Conta", gerentes);
        Cena.Criar<Lingua>("Lingua", gerentes, l => l.ativo = true);
        Cena.Criar<Som>("Som", gerentes);
        Cena.Criar<Elementos>("Elementos", gerentes);
        Cena.Criar<Lista_Itens_Script>("Itens", gerentes);
        Cena.Criar<Lista_Stages>("Stages", gerentes);
        Cena.Criar<Arena_Script>("Arena", gerentes);
        Cena.Criar<Videos>("Videos", gerentes);
        Cena.Criar<Purchaser>("Purchaser", gerentes);
        Cena.Criar<Facebook_Script>("Facebook", gerentes, f =>
            f.panel_conta = Cena.Criar<Panel_Conta_Facebook>("Panel_Conta_Facebook", f.gameObject)).panel_conta.gameObject.SetActive(false);
        Cena.Criar<UI_Manager>("UI", gerentes, PaineisUI);

        GameObject login = Cena.Objeto("Login", null);
        IntroLogin intro = Cena.Criar<IntroLogin>("IntroLogin", login, i => i.elementos = new Button[4]);
        intro.txt_erro.gameObject.SetActive(false);
    }

    // The panels that UI_Manager opens, closed until then.
    static void PaineisUI(UI_Manager ui)
    {
        ui.carta_prefab = CartaPrefab();
        ui.carta_vazia_prefab = Cena.Criar<CartaVazia>("CartaVazia", prefabs).gameObject;
        Cena.Preencher(ui);
        ui.panel_confirm_sell = Cena.Criar<Panel_ConfirmSell>("Panel_ConfirmSell", ui.gameObject);
        ui.panel_cartas_deck_train = Cena.Criar<Panel_CartasDeckTrain>("Panel_CartasDeckTrain", ui.gameObject);
        ui.panel_perfil = Cena.Criar<Panel_Perfil>("Panel_Perfil", ui.gameObject);
        foreach (GameObject g in new[] { ui.panel_versao, ui.panel_not_enough, ui.panel_new_item,
            ui.panel_confirm_sell.gameObject, ui.panel_cartas_deck_train.gameObject, ui.panel_perfil.gameObject })
        {
            g.SetActive(false);
        }
        ui.btn_versao_continuar.transform.SetParent(ui.panel_versao.transform, false);
        ui.txt_not_enough.transform.SetParent(ui.panel_not_enough.transform, false);
    }

    // A card: Carta_UI on the root, whose image takes the touches, and the visual as its child.
    static GameObject CartaPrefab()
    {
        Carta_UI c = Cena.Criar<Carta_UI>("Carta", prefabs);
        c.events = c.gameObject.AddComponent<Image>();
        Cena.Criar<Carta_UI_Visual>("Visual", c.gameObject, v => v.rect = (RectTransform)c.transform, "scroll", "parent_temp");
        return c.gameObject;
    }

    static void Menu()
    {
        GameObject menu = Cena.Objeto("Menu", null);
        Cena.Criar<Panel_Conta_UI>("Panel_Conta", menu, p => p.txt_pedras = new Text[4]);
        MenuColecao(menu);
        MenuBattleLogs(menu);
        MenuLoja(menu);
        MenuStages(menu);
    }
}
