using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The account header: gold, gems and the stones of each element. The first one to open brings the
/// account from the server.
/// </summary>
public class Panel_Conta_UI : MonoBehaviour
{
    public Text txt_gold, txt_gems;
    public Text[] txt_pedras;

    void Awake()
    {
        Conta.conta.panel_conta_ui = this;
    }

    void Start()
    {
        if (Conta.conta.Jogador == null)
        {
            Conta.conta.GetContaServer();
        }
        else
        {
            AtualizarTextos();
        }
    }

    public void AtualizarTextos()
    {
        txt_gold.text = Conta.conta.Gold + "";
        txt_gems.text = Conta.conta.Gems + "";
        for (int i = 0; i < txt_pedras.Length; i++)
        {
            txt_pedras[i].text = Conta.conta.Pedras[i] + "";
        }
    }
}
