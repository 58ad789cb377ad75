using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The stages: each an enemy and its loot.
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
    }
}
