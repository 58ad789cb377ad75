using System;
using UnityEngine;

/// <summary>
/// The start: the game-server address as the first argument, or none to start the server
/// stand-in here; then one touch a line on standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string url = args.Length > 0 ? args[0] : new Server.GameServer(Environment.GetEnvironmentVariable("SERVER_DATA")).Start();
        Jogo.Iniciar(url);
        Imprimir();
        string linha;
        while ((linha = Console.ReadLine()) != null)
        {
            if (linha.Trim() == "") continue;
            Console.WriteLine("> " + linha);
            try
            {
                Jogo.Tocar(linha);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
            Imprimir();
        }
    }

    static void Imprimir()
    {
        foreach (string l in Jogo.TextosMudados()) Console.WriteLine(l);
    }
}
