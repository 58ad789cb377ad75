using UnityEngine;
using UnityEngine.UI;

public class Panel_ConfirmSell : Panel_Script
{
    public Panel_Carta_UI panelCarta;
    public Text txt_valor;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetPainel(int valor)
    {
        txt_valor.text = valor + "";
    }

    /// <summary>
    /// The sale is forwarded to the card panel, which also closes itself.
    /// </summary>
    public void Sell()
    {
        panelCarta.VenderConfirm();
        Fechar();
    }




}
