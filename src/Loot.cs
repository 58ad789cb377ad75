/*
 * Holds two reward lists of ItemQuantidade: firstClear and loot. The string constructor looks each
 * name up in Lista_Itens_Script.itens with a quantity of 1. The empty constructor gives
 * zero-length arrays, so callers can loop over both lists without a null check.
 */
using UnityEngine;

public class Loot
{
    public ItemQuantidade[] firstClear;
    public ItemQuantidade[] loot;


    public Loot(ItemQuantidade[] firstClear, ItemQuantidade[] loot)
    {
        this.firstClear = firstClear;
        this.loot = loot;
    }

    public Loot(string[] str_first, string[] str_loot)
    {
        firstClear = new ItemQuantidade[str_first.Length];
        for (int i = 0; i < firstClear.Length; i++)
        {
            firstClear[i] = new ItemQuantidade(Lista_Itens_Script.itens[str_first[i]], 1);
        }
        loot = new ItemQuantidade[str_loot.Length];
        for (int i = 0; i < loot.Length; i++)
        {
            loot[i] = new ItemQuantidade(Lista_Itens_Script.itens[str_loot[i]], 1);
        }
    }

    public Loot()
    {

        firstClear = new ItemQuantidade[0];
        loot = new ItemQuantidade[0];
    }
}
