using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An empty slot: an empty deck place, or a card not yet in the collection.
/// </summary>
public class CartaVazia : MonoBehaviour
{
    public Text txt_numero;
    public int numero;

    public void SetCarta(int i, bool b)
    {
        numero = i;
    }
}
