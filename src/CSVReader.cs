using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reads the CSV tables in Resources (fields hold no commas). grid is the strings table, ready
/// before Lingua.Awake reads it: [row, column], with one spare row and column at the end.
/// </summary>
public class CSVReader
{
    public static string[,] grid = CriarGrid(Ler("strings"));

    public static List<string[]> Ler(string nome)
    {
        List<string[]> linhas = new List<string[]>();
        foreach (string linha in Resources.Load<TextAsset>(nome).text.Split('\n'))
        {
            if (linha.Trim() != string.Empty)
            {
                linhas.Add(linha.TrimEnd('\r').Split(','));
            }
        }
        return linhas;
    }

    static string[,] CriarGrid(List<string[]> linhas)
    {
        string[,] g = new string[linhas.Count + 1, linhas[0].Length + 1];
        for (int i = 0; i < linhas.Count; i++)
        {
            for (int j = 0; j < linhas[i].Length; j++)
            {
                g[i, j] = linhas[i][j];
            }
        }
        return g;
    }
}
