using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One side in combat: its life with its text and bar, its element and its spell.
/// </summary>
public class PersonagemCombate : MonoBehaviour
{
    public int Vida, VidaMax;
    public Spell Spell;
    public bool IsInimigo;
    public Elemento elemento;
    public Text txt_Vida;
    public Image img_Vida;

    public void SetPersonagemCombate(int vida, bool b, int n, Elemento elemento)
    {
        Vida = VidaMax = vida;
        this.elemento = elemento;
        AtualizarVida();
    }

    /// <summary>
    /// Life stops at 0, and the hit that reaches it kills.
    /// </summary>
    public void ReceberDano(int dano)
    {
        if (Vida <= 0)
        {
            return;
        }
        Vida = Mathf.Max(0, Vida - dano);
        AtualizarVida();
        if (Vida == 0)
        {
            Morrer();
        }
    }

    void AtualizarVida()
    {
        txt_Vida.text = Vida + "";
        img_Vida.fillAmount = (float)Vida / VidaMax;
    }

    public virtual void Morrer()
    {
    }

    public void FadeSpells()
    {
        Spell = null;
    }

    public void FadeBuffs()
    {
    }
}
