/*
 * Pairs an Item with a quantity; the empty constructor leaves item null and quantidade 0.
 */
using UnityEngine;

public class ItemQuantidade {

    public Item item;
    public int quantidade;

    public ItemQuantidade(Item item, int quantidade)
    {
        this.item = item;
        this.quantidade = quantidade;
    }

    public ItemQuantidade()
    {

    }


}
