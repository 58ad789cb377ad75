/*
 * A plain holder for a player's profile figures, photo and deck; the constructor only stores each
 * argument in the field of the same name, with no checks or conversion.
 */
using UnityEngine;

/// <summary>
/// What the profile panel shows of a player.
/// </summary>
public class Perfil
{
    public string nome;
    public int nivel, vida, estrelas, trofeus, wins, winRate;
    public Sprite foto;
    public Deck deck;

    public Perfil(string nome, int nivel, int vida, int estrelas, int trofeus, int wins, int winRate, Sprite foto, Deck deck)
    {
        this.nome = nome;
        this.nivel = nivel;
        this.vida = vida;
        this.estrelas = estrelas;
        this.trofeus = trofeus;
        this.wins = wins;
        this.winRate = winRate;
        this.foto = foto;
        this.deck = deck;
    }
}
