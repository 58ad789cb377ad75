using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An empty slot: an empty place i of the deck (b true), or catalogue card i not yet collected.
/// </summary>
public class CartaVazia : MonoBehaviour
{
    public Text txt_numero;

    public void SetCarta(int i, bool b)
    {
        txt_numero.text = b ? "Empty " + (i + 1) : "No. " + (i + 1);
    }
}
