/*
 * Builds two parallel lists from the stage table when its object wakes, one enemy player and one
 * loot per row, so the same stage number indexes both; EscolherStage picks that number and turns
 * the pvp and trials modes off.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The stages, from Resources/stages: each an enemy and its loot; stage is the one to fight.
/// </summary>
public class Lista_Stages : MonoBehaviour
{
    public static Lista_Stages lista_stages;

    public bool pvp, trials;
    public List<Jogador> inimigos = new List<Jogador>();
    public List<Loot> loots = new List<Loot>();
    public int stage;

    void Awake()
    {
        lista_stages = this;
        foreach (string[] l in CSVReader.Ler("stages").Skip(1))
        {
            // Column 5 holds the enemy's deck as card Descricao values separated by single spaces,
            // each copied from its catalogue card.
            Carta[] cartas = l[5].Split(' ').Select(d => new Carta(Lista_Cartas.GetCartaPorNome(d))).ToArray();
            inimigos.Add(new Jogador(l[0], int.Parse(l[1]), l[2], cartas, l[4], Enum.Parse<Elemento>(l[3])));
            loots.Add(new Loot(l[6].Split(' '), l[7].Split(' ')));
        }
    }

    public void EscolherStage(int stage)
    {
        this.stage = stage;
        pvp = false;
        trials = false;
    }
}
