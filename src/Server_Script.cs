using UnityEngine;
using System.Collections;

/// <summary>
/// The game's client of the server: posts each Pedido's form to its page with WWW, shows the loading
/// panel meanwhile, tries a failed request 3 times, then answers the Pedido's script by method name.
/// </summary>
public class Server_Script : MonoBehaviour
{
    public static Server_Script server;

    // Address of the server's pages; the start and the tests set it.
    public static string url_base = "http://127.0.0.1/";

    public static string CheckVersionURL { get { return url_base + "checkVersion.php"; } }
    public static string RegisterNomeURL { get { return url_base + "registerNome.php"; } }
    public static string GetJogadorPvpURL { get { return url_base + "getJogadorPvp.php"; } }
    public static string GetJogadorProfileURL { get { return url_base + "getJogadorProfile.php"; } }
    public static string AtualizarComprasURL { get { return url_base + "atualizarCompras.php"; } }
    public static string SetContaURL { get { return url_base + "setConta.php"; } }
    public static string GetContaURL { get { return url_base + "getConta.php"; } }
    public static string GetBattleLogsURL { get { return url_base + "getBattleLogs.php"; } }
    public static string GetFacebookURL { get { return url_base + "getFacebook.php"; } }

    public string username;
    public GameObject Panel_Loading;

    void Awake()
    {
        server = this;
    }

    public void SetDados(Pedido pedido)
    {
        StartCoroutine(Enviar(pedido));
    }

    IEnumerator Enviar(Pedido pedido)
    {
        Loading(true);
        WWW www = new WWW(pedido.url, pedido.form);
        yield return www;
        Loading(false);

        if (!string.IsNullOrEmpty(www.error))
        {
            pedido.tentativas++;
            if (pedido.tentativas < 3)
            {
                SetDados(pedido);
            }
            else if (!string.IsNullOrEmpty(pedido.error))
            {
                pedido.script.SendMessage(pedido.error);
            }
        }
        else if (!string.IsNullOrEmpty(pedido.function))
        {
            if (pedido.receber)
            {
                pedido.script.SendMessage(pedido.function, LerDados(www.text));
            }
            else
            {
                pedido.script.SendMessage(pedido.function, www.text.Trim() != "0");
            }
        }
    }

    /// <summary>
    /// Rows are separated by new lines and columns by '|'; cells past a short row stay null.
    /// </summary>
    public static Dados LerDados(string texto)
    {
        string[] linhas = texto.TrimEnd('\n', '\r').Split('\n');
        if (texto.Trim() == string.Empty)
        {
            linhas = new string[0];
        }
        string[][] celulas = new string[linhas.Length][];
        int colunas = 0;
        for (int i = 0; i < linhas.Length; i++)
        {
            celulas[i] = linhas[i].TrimEnd('\r').Split('|');
            colunas = Mathf.Max(colunas, celulas[i].Length);
        }
        string[,] grid = new string[linhas.Length, colunas];
        for (int i = 0; i < linhas.Length; i++)
        {
            for (int j = 0; j < celulas[i].Length; j++)
            {
                grid[i, j] = celulas[i][j];
            }
        }
        return new Dados(grid, linhas.Length, colunas);
    }

    public void Loading(bool ativo)
    {
        Panel_Loading.SetActive(ativo);
    }
}
