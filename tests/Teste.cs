using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, against a server stand-in of the test's own, with saved
/// settings in a file of its own.
/// </summary>
public static class Teste
{
    public static string Iniciar(string dadosServidor = null)
    {
        string dados = null;
        if (dadosServidor != null)
        {
            dados = Path.GetTempFileName();
            File.WriteAllText(dados, dadosServidor);
        }
        string url = new Server.GameServer(dados).Start();
        // A new launch drops the store that an earlier game in this process set up, as a new process would.
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"));
        Jogo.Iniciar(url);
        return url;
    }

    /// <summary>
    /// A new player through the login form, which ends in the menu.
    /// </summary>
    public static void Registrar(string nome, int elemento = 0)
    {
        Jogo.Tocar("type username " + nome);
        Jogo.Tocar("click IntroLogin SelecElemento " + elemento);
        Jogo.Tocar("click IntroLogin Confirm");
    }
}
