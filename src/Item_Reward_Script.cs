/*
 * Runs one face-down reward card in a Panel_PickRewards panel. The first pick (panel.itens_picked
 * 0 or below) is free. With one item already picked, a click goes through a rewarded video, and
 * with two it costs panel.custo_gems. AtivarBotoes runs as an animation event: it pauses the
 * animation and shows the pay buttons. SetItem shows the won item, hides the buttons and resumes
 * the animation. picked is checked on every click path, so each card is claimed at most once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Reward_Script : MonoBehaviour {

    public Image img_icone;
    public GameObject efeitos;
    public GameObject brilho;
    public GameObject botoes;

    public Button btn_video;
    public Button btn_gems;
    public Text txt_video;
    public Text txt_gems;
    public Text txt_qtd;

    /// <summary>
    /// Set before panel.ColetarReward is called, and also by SetItem, so a second tap cannot
    /// collect the same card again.
    /// </summary>
    public bool picked;
    public Panel_PickRewards panel;
    public Animator anim;

    /// <summary>
    /// Identifies this card to panel.ColetarReward and to the video request.
    /// </summary>
    public int id;
    // Use this for initialization
    void Start () {
        efeitos.SetActive(false);
        brilho.SetActive(false);
        botoes.SetActive(false);
        anim = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetItem(ItemQuantidade item)
    {
        img_icone.sprite = item.item.LoadIcone();
        // The count label appears only for quantities above 1. A single item shows just the icon.
        if (item.quantidade > 1)
        {
            txt_qtd.gameObject.SetActive(true);
            txt_qtd.text = "" + item.quantidade;
        }
        else
        {
            txt_qtd.gameObject.SetActive(false);
        }
        botoes.SetActive(false);
        // The card's own Button is disabled so the revealed card no longer reacts to taps.
        GetComponent<Button>().enabled = false;
        brilho.SetActive(true);
        efeitos.SetActive(true);
        picked = true;
        anim.speed = 1;
    }

    /// <summary>
    /// Animation event: pauses the animation and shows the pay buttons.
    /// </summary>
    public void AtivarBotoes()
    {
        anim.speed = 0;
        botoes.SetActive(true);

        txt_gems.text = ""+panel.custo_gems;

        // At the third pick only the gem option remains: its button moves to x 0 and the video
        // button is hidden.
        if(panel.itens_picked == 2)
        {
            btn_gems.image.rectTransform.anchoredPosition = new Vector2(0, btn_gems.image.rectTransform.anchoredPosition.y);
            btn_video.gameObject.SetActive(false);
        }

    }

    public void ClicarVideo()
    {
        if (!picked)
        {
            Videos.videos.VerAnuncioPickReward(id, this);
        }
    }

    public void ClicarGems()
    {
        if (!picked)
        {
            // Gems are deducted only when the balance covers the cost, e.g. 30 gems with a cost of
            // 20 leaves 10. A shortfall opens the not-enough panel instead.
            if (Conta.conta.Gems >= panel.custo_gems)
            {
                picked = true;
                Conta.conta.Gems -= panel.custo_gems;
                panel.ColetarReward(id);
            }
            else
            {
                UI_Manager.ui_manager.SetPainelNotEnough("gems");
            }
        }

    }

    public void Clicar()
    {
        if (!picked)
        {
            // The number already picked chooses the price: 0 or less is free, 1 uses a video and 2
            // uses gems. Above 2 a click does nothing.
            if (panel.itens_picked <= 0)
            {
                picked = true;
                panel.ColetarReward(id);
            }
            else
            {
                if (panel.itens_picked == 1)
                {
                    ClicarVideo();

                }
                if (panel.itens_picked == 2)
                {
                    ClicarGems();
                }
            }
        }

    }

}
