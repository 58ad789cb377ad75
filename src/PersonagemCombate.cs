using UnityEngine;

/// <summary>
/// One side in combat: its life and spell.
/// </summary>
public class PersonagemCombate : MonoBehaviour
{
    public int Vida;
    public Spell Spell;
    public bool IsInimigo;

    public void SetPersonagemCombate(int vida, bool b, int n, Elemento elemento)
    {
        Vida = vida;
    }

    public virtual void Morrer()
    {
    }

    public void FadeSpells()
    {
    }

    public void FadeBuffs()
    {
    }
}
