using UnityEngine;

/// <summary>
/// The interactive part of a card on the root of the card prefab; the visual is its child.
/// </summary>
public class Carta_UI : MonoBehaviour
{
    public Carta carta;
    public Behaviour events;

    public void DesativarEventos(bool b)
    {
        events.enabled = !b;
    }
}
