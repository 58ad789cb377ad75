/*
 * Detail popup for one card. SetPanelCarta fills the art, XP bar, power, spell, sell button and
 * fusion list, then opens the spells tab. The spells, fusions and source tabs are switched through
 * panel_ativo: FecharPainelAtivo hides whichever tab is open and re-enables its button before a
 * new tab opens. Selling goes through a confirmation panel whose Sell calls VenderConfirm, which
 * sells carta_UI_original and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Panel_Carta_UI : Panel_Script
{
    public Spell_UI_Panel[] spells_UI_Panel;
    public List<Panel_Fusao_UI> fusions_Panel;
    public Carta_UI_Visual carta_UI;
    public Carta_UI_Visual carta_UI_original;
    public Transform carta_UI_pos, fusion_pos;
    public Text txt_nivel, txt_xp, txt_NoSpells, txt_NoFusions, txt_source, txt_power, txt_titulo, txt_Sell;
    public Carta carta;
    public GameObject panel_botoes, panel_spells, panel_fusions, panel_source, panel_ativo, fusion_panel_prefab;
    public List<Fusion> fusions;
    public string tipo;
    public bool vender = true;
    public Image barra_xp, img_gradiente;
    public Button btn_spells, btn_fusions, btn_source;
    public RectTransform scroll_fusion_content;
    /// <summary>
    /// The scroll content size before any fusion growth; an x of zero means it has not been
    /// captured yet.
    /// </summary>
    private Vector2 scroll_fusion_content_tamanho_original;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Spells()
    {
        txt_titulo.text = "Cardpedia";
        Som.som.popup.Play();
        FecharPainelAtivo();
        panel_spells.SetActive(true);
        panel_ativo = panel_spells;

        btn_spells.interactable = false;
    }

    public void Fusions()
    {
        txt_titulo.text = Lingua.lingua.GetString("fusions", "Fusions");
        Som.som.popup.Play();
        FecharPainelAtivo();
        panel_fusions.SetActive(true);
        panel_ativo = panel_fusions;

        btn_fusions.interactable = false;
        MostrarFusions();
    }

    public void MostrarFusions()
    {

    }


    public void Source()
    {
        FecharPainelAtivo();
        panel_source.SetActive(true);
        panel_ativo = panel_source;

        btn_source.interactable = false;
    }

    /// <summary>
    /// Closing from the fusions tab only returns to the spells tab; any other close shuts the
    /// popup, and if the profile panel is still open, time is paused again with timeScale 0.
    /// </summary>
    public override void Fechar()
    {
        if (panel_ativo == panel_fusions)
        {
            Spells();
        }
        else
        {
            carta_UI.anim.CrossFade("idle", .3f);
            base.Fechar();
            if (UI_Manager.ui_manager.panel_perfil.isActiveAndEnabled)
            {
                Time.timeScale = 0;
            }
        }
    }

    public void FecharPainelAtivo()
    {
        if (panel_ativo != null)
            print(panel_ativo.name);
        if (panel_ativo == panel_spells)
        {
            btn_spells.interactable = true;
            panel_spells.SetActive(false);
        }

        if (panel_ativo == panel_fusions)
        {
            btn_fusions.interactable = true;
            panel_fusions.SetActive(false);
        }

        if (panel_ativo == panel_source)
        {
            btn_source.interactable = true;
            panel_source.SetActive(false);
        }
    }

    public void SetPanelCarta(Carta carta, string origem)
    {
        this.carta = carta;

        img_gradiente.color = Elementos.elem.cor_elementos[(int)carta.Elemento];

        // The card visual is built only once and then reused; the Carta_UI component is removed
        // from the copy so only its visual part is kept.
        if (carta_UI == null)
        {
            GameObject g = Instantiate(UI_Manager.ui_manager.carta_prefab);
            g.transform.SetParent(carta_UI_pos, false);
            Carta_UI c = g.GetComponent<Carta_UI>();
            if (c != null)
            {
                Destroy(c);
            }
            carta_UI = g.GetComponentInChildren<Carta_UI_Visual>();
        }

        carta_UI.SetCartaVisual(carta, true, false, tipo, origem, true);


        // The XP bar is the ratio xp / max xp, for example 30 of 120 fills a quarter; at the level
        // cap for the card's star count both the bar and the text are overridden to full and
        // "MAX".
        barra_xp.fillAmount = (float)carta.Xp / Carta.CalcularXpMax(carta);
        txt_xp.text = carta.Xp + "/" + Carta.CalcularXpMax(carta);
        if (carta.Nivel >= Carta.CalcularNivelMax(carta.Estrelas))
        {
            txt_xp.text = "MAX";
            barra_xp.fillAmount = 1f;
        }

        // Any strength boost is shown in green after the base strength, as "250 (+30)".
        if (carta.CalcularForcaBoost(carta) > 0)
        {
            txt_power.text = carta.CalcularForcaCarta(carta) + " <color=#00ff00>" + "(+" + carta.CalcularForcaBoost(carta) + ")" + "</color>";
        }
        else
        {
            txt_power.text = carta.CalcularForcaCarta(carta) + "";
        }

        if (carta.Spell != null)
        {
            spells_UI_Panel[0].gameObject.SetActive(true);
            spells_UI_Panel[0].SetSpell(carta.Spell, carta);
            txt_NoSpells.gameObject.SetActive(false);
        }
        else
        {
            spells_UI_Panel[0].gameObject.SetActive(false);
            txt_NoSpells.gameObject.SetActive(true);
        }

        // Selling is offered only for deck or inventory cards in the Deck_Novo scene, and only
        // when TestarUltimaCartaDeck returns false; without a sell button the panel is centred.
        if ((origem == "deck" || origem == "inventory") && Application.loadedLevelName == "Deck_Novo")
        {
            if (!carta_UI.TestarUltimaCartaDeck())
            {
                vender = true;
            }
            else
            {
                vender = false;
            }
        }
        else
        {
            vender = false;
        }

        if (!vender)
        {
            centrado = true;
            panel_botoes.SetActive(false);
        }
        else
        {
            centrado = false;
            panel_botoes.SetActive(true);
            txt_Sell.text = carta.CalcularGoldCarta(carta) + "";
        }

        // The spells tab opens first on every open; the fusion content is still prepared here so
        // it is ready when the fusions tab is chosen.
        Spells();
        if (Lista_Cartas.TestarCartaFusao(carta))
        {
            scroll_fusion_content.gameObject.SetActive(true);
            SetPaineisFusion();
            txt_NoFusions.gameObject.SetActive(false);
        }
        else
        {
            txt_NoFusions.gameObject.SetActive(true);
            txt_NoFusions.text = Lingua.lingua.GetString("noFusions", "This card doesn't have Fusions.");
            scroll_fusion_content.gameObject.SetActive(false);
        }
    }

    public void SetPaineisFusion()
    {
        fusions = Lista_Cartas.GetFusoes(carta);

        if (fusions_Panel == null)
        {
            fusions_Panel = new List<Panel_Fusao_UI>();
        }

        // The original size is captured only once, so repeated calls grow it from the same base
        // instead of compounding.
        if (scroll_fusion_content_tamanho_original.x == 0)
        {
            scroll_fusion_content_tamanho_original = scroll_fusion_content.sizeDelta;
        }

        scroll_fusion_content.anchoredPosition = new Vector3(0, 0, 0);
        int aumentar = 0;
        // Extra height per fusion count: 1 adds 0, 2 add 90, and 3 add 163 × 2 − 90 = 236.
        if (fusions.Count == 2) aumentar = 90;
        if (fusions.Count > 2) aumentar = 163 * (fusions.Count - 1) - 90;

        scroll_fusion_content.sizeDelta = new Vector2(scroll_fusion_content_tamanho_original.x, scroll_fusion_content_tamanho_original.y + aumentar);

        for (int i = 0; i < fusions.Count; i++)
        {
            // Panels are created only when fewer exist than fusions are needed, placed 160 units
            // apart starting at −10; existing panels are reused between cards.
            if (fusions_Panel.Count < i + 1)
            {
                GameObject g = Instantiate(fusion_panel_prefab);
                g.transform.SetParent(fusion_pos, false);
                g.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -10 + (i * -160), 0);
                Panel_Fusao_UI p = g.GetComponent<Panel_Fusao_UI>();
                fusions_Panel.Add(p);
            }
        }
        TestarPaineisFusion();
    }

    public void TestarPaineisFusion()
    {
        // Panels beyond the current fusion count are hidden instead of destroyed, so a later card
        // with more fusions can reuse them.
        for (int i = 0; i < fusions_Panel.Count; i++)
        {
            if (fusions.Count < i + 1)
            {
                fusions_Panel[i].gameObject.SetActive(false);
            }
            else
            {
                fusions_Panel[i].gameObject.SetActive(true);
                fusions_Panel[i].SetFusion(fusions[i]);
            }
        }
    }

    public void VenderCarta()
    {
        // Opens the confirmation with the card's gold value; the sale itself happens only in
        // VenderConfirm.
        UI_Manager.ui_manager.SetPainelConfirmSell(carta.CalcularGoldCarta(carta));


    }//---------------end venda---------

    public void VenderConfirm()
    {
        Conta.conta.VenderCarta(carta_UI_original);
        Fechar();
    }
}
