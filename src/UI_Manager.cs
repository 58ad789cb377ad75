using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Opens the popups and panels that every scene shares.
/// </summary>
public class UI_Manager : MonoBehaviour
{
    public static UI_Manager ui_manager;

    public int multi_gems = 100;
    public Item_UI item_selec;
    public GameObject carta_prefab, carta_vazia_prefab;
    public GameObject panel_versao, btn_versao_continuar;
    public GameObject panel_not_enough;
    public Text txt_not_enough;
    public Panel_Carta_UI panel_carta;
    public Panel_ConfirmSell panel_confirm_sell;
    public Panel_CartasDeckTrain panel_cartas_deck_train;
    public Panel_Perfil panel_perfil;
    public GameObject panel_new_item;
    public Item_UI[] slots_new_item;
    Action callback_new_item;

    void Awake()
    {
        ui_manager = this;
    }

    /// <summary>
    /// false: this version is older than the server's and must be updated; true: the server asks to
    /// show the panel, and the player may go on.
    /// </summary>
    public void AbrirPainelVersao(bool b)
    {
        panel_versao.SetActive(true);
        btn_versao_continuar.SetActive(b);
    }

    /// <summary>
    /// tipo is "gold", "gems" or "pedra" followed by the element's number.
    /// </summary>
    public void SetPainelNotEnough(string tipo)
    {
        string nome = tipo;
        if (tipo.StartsWith("pedra"))
        {
            nome = Elementos.nomes_elementos[int.Parse(tipo.Substring(5))] + " stones";
        }
        panel_not_enough.SetActive(true);
        txt_not_enough.text = "Not enough " + nome;
    }

    public void AbrirPanelCarta(Carta carta, string origem)
    {
        panel_carta.gameObject.SetActive(true);
        panel_carta.SetPanelCarta(carta, origem);
    }

    /// <summary>
    /// adicionar gives the items to the account; salvar saves it too (the callers that pass false
    /// save in their callback, or right after the call); the panel opens after espera seconds.
    /// callback, which may be null, runs when it closes.
    /// </summary>
    public void SetPainelNewItem(ItemQuantidade[] itens, bool adicionar, bool salvar, int espera, Action callback)
    {
        callback_new_item = callback;
        if (adicionar)
        {
            foreach (ItemQuantidade item in itens)
            {
                Conta.conta.AdicionarItem(item);
            }
        }
        if (salvar)
        {
            Conta.conta.Salvar();
        }
        for (int i = 0; i < slots_new_item.Length; i++)
        {
            slots_new_item[i].gameObject.SetActive(i < itens.Length);
            if (i < itens.Length)
            {
                slots_new_item[i].SetItem(itens[i], true);
            }
        }
        Invoke("AbrirPainelNewItem", espera);
    }

    void AbrirPainelNewItem()
    {
        panel_new_item.SetActive(true);
    }

    public void FecharPainelNewItem()
    {
        Action callback = callback_new_item;
        callback_new_item = null;
        panel_new_item.SetActive(false);
        if (callback != null)
        {
            callback();
        }
    }

    public void SetPainelConfirmSell(int valor)
    {
        panel_confirm_sell.gameObject.SetActive(true);
        panel_confirm_sell.SetPainel(valor);
    }

    public void AbrirPainelCartasDeckTrain()
    {
        panel_cartas_deck_train.gameObject.SetActive(true);
    }

    public void AbrirPainelPefil(Jogador jogador, Perfil perfil)
    {
        panel_perfil.gameObject.SetActive(true);
        panel_perfil.SetPerfil(jogador, perfil);
    }
}
