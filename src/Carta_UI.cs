using UnityEngine;

/// <summary>
/// The interactive part of a card on the root of the card prefab; the visual is its child. In
/// combat it is a card in a hand or on a field, and a tap on a hand card plays it.
/// </summary>
public class Carta_UI : MonoBehaviour
{
    public Carta carta;
    public Behaviour events;

    public void DesativarEventos(bool b)
    {
        events.enabled = !b;
    }

    public void SetCarta(Carta carta)
    {
        this.carta = carta;
        name = carta.Descricao;
        GetComponentInChildren<Carta_UI_Visual>().SetCartaVisual(carta, false, true, "combate", "combate", true);
    }

    public void Clicar()
    {
        Combate.combate.JogarCarta(this);
    }
}
