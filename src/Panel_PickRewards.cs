using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The three rewards after a win, drawn from the stage's loot: the first pick is free, the second
/// through a video, the third for gems.
/// </summary>
public class Panel_PickRewards : MonoBehaviour
{
    public int custo_gems;
    public int itens_picked;
    public Item_Reward_Script[] itens;
    public ItemQuantidade[] recompensas;

    public void SetPainel(ItemQuantidade[] loot)
    {
        List<ItemQuantidade> lista = new List<ItemQuantidade>(loot);
        recompensas = new ItemQuantidade[itens.Length];
        for (int i = 0; i < itens.Length; i++)
        {
            recompensas[i] = lista[Random.Range(0, lista.Count)];
            lista.Remove(recompensas[i]);
        }
        itens_picked = 0;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Reveals and gives reward id; the cards not picked then play the clip whose event,
    /// AtivarBotoes, shows the price of the next pick.
    /// </summary>
    public void ColetarReward(int id)
    {
        itens[id].SetItem(recompensas[id]);
        itens[id].anim.Play("pick");
        itens_picked++;
        UI_Manager.ui_manager.SetPainelNewItem(new ItemQuantidade[] { recompensas[id] }, true, false, 0, Conta.conta.Salvar);
        foreach (Item_Reward_Script item in itens)
        {
            if (!item.picked)
            {
                item.anim.speed = 1;
                item.anim.Play("botoes", 0, 0);
            }
        }
    }
}
