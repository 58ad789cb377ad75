/*
 * Draws one ItemQuantidade as an icon with a count. When info is set and a description box exists,
 * it also shows the name, description and owned count. MostrarInfo opens the card panel for items
 * of type "carta" and otherwise toggles that box, which closes itself after 2 seconds. CriarItem
 * only stores the item, while both SetItem overloads store it and redraw through SetUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_UI : MonoBehaviour {

    public Image icone;
    public Text txt_quantidade;
    public ItemQuantidade item;

    public bool info;
    public Image fundo_desc;
    public Vector3 fundo_desc_pos;
    public Text txt_nome;
    public Text txt_desc;
    public Text txt_owned;


    // Use this for initialization
    void Start () {
        
    }

    public void CriarItem(ItemQuantidade item, bool info)
    {
        this.item = item;
        this.info = info;
    }

    public void SetItem(ItemQuantidade item, bool info)
    {
        this.item = item;
        this.info = info;
        SetUI();
    }
    public void SetItem(Item item, int quantidade, bool info)
    {
        this.item = new ItemQuantidade(item, quantidade);
        this.info = info;
        SetUI();
    }

    public void SetUI()
    {
        if (fundo_desc != null)
        {
            fundo_desc.gameObject.SetActive(false);
        }
        // Quantities of 1 or less leave the count blank.
        if (item.quantidade > 1)
        {
            txt_quantidade.text = item.quantidade + "";
        }
        else
        {
            txt_quantidade.text = "";
        }
        // LoadIcone reloads the sprite from Resources when the item has a file name, so Icone is
        // current before it is read.
        item.item.LoadIcone();
        icone.sprite = item.item.Icone;

        // Without fundo_desc only the icon and count are drawn, and MostrarInfo can still open
        // card panels.
        if (info && fundo_desc != null)
        {
            txt_nome.text = item.item.Nome;
            txt_nome.color = item.item.Cor;

            txt_desc.text = item.item.Descricao;
            // The owned count is looked up again on every redraw.
            int owned = Lista_Itens_Script.GetOwned(item.item);
            txt_owned.text = "Owned: " + owned;
        }
    }

    public void MostrarInfo()
    {
        if (info)
        {
            // Records this slot as the selected item before any panel opens.
            UI_Manager.ui_manager.item_selec = this;

            if (item.item.Tipo == "carta")
            {
                UI_Manager.ui_manager.AbrirPanelCarta(Lista_Itens_Script.GetItemCarta(item.item),"panel");

            }else if (fundo_desc != null)
            {

                // A tap on an open box closes it and drops the pending auto-close. A tap on a
                // closed box opens it and restarts the 2 second timer.
                if (fundo_desc.gameObject.activeSelf)
                {
                    fundo_desc.gameObject.SetActive(false);
                    CancelInvoke("DesativarInfo");
                }
                else
                {
                    fundo_desc.gameObject.SetActive(true);
                    CancelInvoke("DesativarInfo");
                    Invoke("DesativarInfo", 2f);
                }
                
            }

        }

    }

    public void DesativarInfo()
    {
        if (fundo_desc != null)
        {
            fundo_desc.gameObject.SetActive(false);
        }
    }

}
