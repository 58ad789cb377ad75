using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// The item catalogue: gems, gold and the stones from Resources/items, and "carta_" + Descricao for
/// every card.
/// </summary>
public class Lista_Itens_Script : MonoBehaviour
{
    public static Dictionary<string, Item> itens = Carregar();

    static Dictionary<string, Item> Carregar()
    {
        Dictionary<string, Item> lista = new Dictionary<string, Item>();
        foreach (string[] l in CSVReader.Ler("items").Skip(1))
        {
            Color cor = new Color(float.Parse(l[5], CultureInfo.InvariantCulture), float.Parse(l[6], CultureInfo.InvariantCulture), float.Parse(l[7], CultureInfo.InvariantCulture));
            lista.Add(l[0], new Item(l[1], l[2], l[3], cor, l[4]));
        }
        foreach (Carta c in Lista_Cartas.cartas)
        {
            lista.Add("carta_" + c.Descricao, new Item(c.Nome, c.Estrelas + "-star " + c.Elemento + " card", "Cartas/" + c.Descricao, Color.white, "carta"));
        }
        return lista;
    }

    /// <summary>
    /// The part of the item's key after "pedra_" or "carta_": the element or the card's Descricao.
    /// </summary>
    public static string GetNomeChave(Item item)
    {
        return itens.First(p => p.Value == item).Key.Substring(6);
    }

    /// <summary>
    /// A card item counts the copies in the deck and the inventory.
    /// </summary>
    public static int GetOwned(Item item)
    {
        switch (item.Tipo)
        {
            case "gems":
                return Conta.conta.Gems;
            case "gold":
                return Conta.conta.Gold;
            case "pedra":
                return Conta.conta.Pedras[(int)Enum.Parse<Elemento>(GetNomeChave(item))];
        }
        string descricao = GetNomeChave(item);
        return Conta.conta.Jogador.deck.deck.Count(c => c.Descricao == descricao) + Conta.conta.Inventory.Count(c => c.Descricao == descricao);
    }

    public static Carta GetItemCarta(Item item)
    {
        return new Carta(Lista_Cartas.GetCartaPorNome(GetNomeChave(item)));
    }
}
