using UnityEngine;

/// <summary>
/// The deck scene's main panel.
/// </summary>
public class Panel_DeckMain : MonoBehaviour
{
    public static Panel_DeckMain deckMain;

    void Awake()
    {
        deckMain = this;
    }

    public void DeckMain()
    {
    }
}
