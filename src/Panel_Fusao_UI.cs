using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One fusion recipe in the card panel: the partner card and the card they make.
/// </summary>
public class Panel_Fusao_UI : MonoBehaviour
{
    public Text txt_carta, txt_resultado;

    public void SetFusion(Fusion fusion)
    {
        txt_carta.text = Lista_Cartas.GetCartaPorNome(fusion.Nome2).Nome;
        txt_resultado.text = Lista_Cartas.GetCartaPorNome(fusion.Resultado).Nome;
    }
}
