using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A card's spell in the card panel: its name and text.
/// </summary>
public class Spell_UI_Panel : MonoBehaviour
{
    public Text txt_nome, txt_descricao;

    public void SetSpell(Spell spell, Carta carta)
    {
        txt_nome.text = spell.Nome;
        txt_descricao.text = spell.Descricao;
    }
}
