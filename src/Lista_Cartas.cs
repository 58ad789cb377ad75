using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The card catalogue (Resources/cards; a card's ID is its row) and the fusion recipes
/// (Resources/fusions).
/// </summary>
public class Lista_Cartas
{
    static List<string[]> tabela = CSVReader.Ler("cards").Skip(1).ToList();

    public static List<Carta> cartas = tabela.Select((l, i) => new Carta(i, l[1], l[0], Enum.Parse<Elemento>(l[2]), int.Parse(l[3]), int.Parse(l[4]), int.Parse(l[5]), Spells.GetSpellByNome(l[6]))).ToList();

    static List<Fusion> fusoes = CarregarFusoes();

    /// <summary>
    /// A recipe works in either order, so each row is listed from both of its cards.
    /// </summary>
    static List<Fusion> CarregarFusoes()
    {
        List<Fusion> lista = new List<Fusion>();
        foreach (string[] l in CSVReader.Ler("fusions").Skip(1))
        {
            lista.Add(new Fusion(l[0], l[1], l[2]));
            lista.Add(new Fusion(l[1], l[0], l[2]));
        }
        return lista;
    }

    public static bool TestarCartaFusao(Carta carta)
    {
        return GetFusoes(carta).Count > 0;
    }

    public static List<Fusion> GetFusoes(Carta carta)
    {
        return fusoes.FindAll(f => f.Nome1 == carta.Descricao);
    }

    public static string GetResultadoFusao(Carta c1, Carta c2)
    {
        Fusion f = fusoes.Find(x => x.Nome1 == c1.Descricao && x.Nome2 == c2.Descricao);
        return f == null ? string.Empty : f.Resultado;
    }

    public static Carta GetCartaPorNome(string nome)
    {
        return cartas.Find(c => c.Descricao == nome);
    }

    public static List<Carta> GetDeckInicial(Elemento elemento)
    {
        return GetCartasIniciais(elemento, 7);
    }

    public static List<Carta> GetInventoryInicial(Elemento elemento)
    {
        return GetCartasIniciais(elemento, 8);
    }

    /// <summary>
    /// Columns 7 and 8 of the card table hold how many copies of the card the starting deck and
    /// inventory of its element get.
    /// </summary>
    static List<Carta> GetCartasIniciais(Elemento elemento, int coluna)
    {
        List<Carta> lista = new List<Carta>();
        foreach (Carta c in cartas.FindAll(c => c.Elemento == elemento))
        {
            for (int i = 0; i < int.Parse(tabela[c.ID][coluna]); i++)
            {
                lista.Add(new Carta(c) { deck = coluna == 7 });
            }
        }
        return lista;
    }
}
