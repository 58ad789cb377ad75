using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections;

/// <summary>
/// The visual of a card: its texts, its place in a scroll, and dragging it between the deck menu's
/// scrolls. The card object (rect) takes the card's code as its name, so a player can point at it.
/// </summary>
public class Carta_UI_Visual : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Carta carta;
    public string tipo, origem;
    public bool drag, ready = true, filtrada;
    public Scroll_Cartas scroll;
    public Animator anim;
    public RectTransform rect;
    public Transform parent_temp;
    public Text txt_nome, txt_nivel, txt_estrelas, txt_vida, txt_dano;
    Vector3 destino;

    // The deck menu's slots; a card enters one from the inventory on the tab whose name starts its tipo.
    static readonly string[] slots = { "upgrade", "upgradeMonte", "fusion1", "fusion2", "enchant" };

    public void SetCartaVisual(Carta carta, bool b1, bool b2, string tipo, string origem, bool b3)
    {
        this.carta = carta;
        this.tipo = tipo;
        this.origem = origem;
        rect.name = carta.Descricao;
        AtualizarTextos();
    }

    public void SetOrigem(string origem)
    {
        this.origem = origem;
    }

    public void SetTipo(string tipo)
    {
        this.tipo = tipo;
    }

    public void AtualizarTextos()
    {
        txt_nome.text = carta.Nome + (carta.Upgrades > 0 ? " +" + carta.Upgrades : "");
        txt_nivel.text = "Lv " + (carta.Nivel >= Carta.CalcularNivelMax(carta.Estrelas) ? "MAX" : carta.Nivel + "");
        txt_estrelas.text = new string('*', carta.Estrelas);
        txt_vida.text = carta.Vida + "";
        txt_dano.text = carta.Dano + "";
    }

    public void OnPointerDown(PointerEventData data)
    {
        if (scroll != null)
        {
            scroll.selec = this;
        }
    }

    public void Drag()
    {
        drag = true;
        rect.localScale = Vector3.one * 1.2f;
    }

    void Update()
    {
        if (drag)
        {
            rect.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }

    /// <summary>
    /// A tap opens the card panel; a drag lands on the scroll under the pointer (the object there or
    /// one of its parents) when the open tab allows it, and goes back to its place otherwise.
    /// </summary>
    public void OnPointerUp(PointerEventData data)
    {
        if (!drag)
        {
            Clicar();
            return;
        }
        drag = false;
        AjustarTamanho();
        scroll.scroll.enabled = true;
        scroll.selec = null;
        Scroll_Cartas d = null;
        for (Transform t = data.pointerCurrentRaycast.gameObject?.transform; t != null && d == null; t = t.parent)
        {
            d = t.GetComponent<Scroll_Cartas>();
        }

        Deck_Menu2 m = Deck_Menu2.deck_menu;
        bool inv = scroll == m.scroll_inventory;
        if (m.tipo == "deck" && inv && d == m.scroll_deck && m.deck.deck.Count < Conta.conta.CartasDeckMax)
        {
            m.MudarCartaParaDeck(this, false, false);
        }
        else if (m.tipo == "deck" && scroll == m.scroll_deck && d == m.scroll_inventory)
        {
            m.MudarCartaParaInventory(this, false, false);
        }
        else if (inv && d != null && Array.IndexOf(slots, d.tipo) >= 0 && d.tipo.StartsWith(m.tipo)
            && (d.tipo != "upgradeMonte" || m.carta_upgrade != null) && (d.tipo != "fusion2" || m.scroll_fusion1.cartas_ui.Count > 0)
            && (d.tipo != "upgrade" || carta.Nivel < Carta.CalcularNivelMax(carta.Estrelas)))
        {
            m.MudarCarta(scroll, d, d.tipo, this, false);
        }
        else if (d == m.scroll_inventory && Array.IndexOf(slots, scroll.tipo) >= 0)
        {
            m.MudarCarta(scroll, d, "inventory", this, false);
        }
        else
        {
            scroll.AtualizarPosicoes(false);
        }
    }

    public void Clicar()
    {
        UI_Manager.ui_manager.panel_carta.carta_UI_original = this;
        UI_Manager.ui_manager.AbrirPanelCarta(carta, origem);
    }

    public void Mover(Vector3 pos, bool b)
    {
        destino = pos;
        ready = false;
        StopCoroutine("MoverPara");
        StartCoroutine("MoverPara");
    }

    public IEnumerator MoverPara()
    {
        while (Vector2.Distance(rect.anchoredPosition, destino) > 1)
        {
            rect.anchoredPosition = Vector2.Lerp(rect.anchoredPosition, destino, 0.3f);
            yield return null;
        }
        rect.anchoredPosition = destino;
        ready = true;
    }

    public void AjustarTamanho()
    {
        rect.localScale = Vector3.one;
    }

    /// <summary>
    /// The last card of the deck being edited can't be sold.
    /// </summary>
    public bool TestarUltimaCartaDeck()
    {
        return carta.deck && Deck_Menu2.deck_menu.deck.deck.Count <= 1;
    }
}
