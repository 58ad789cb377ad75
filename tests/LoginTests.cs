/*
 * Runs the login flow end to end: a new player registering, a known player relaunching, the form's
 * errors, the server version check and the retry of failed requests. Each test calls Teste.Iniciar
 * for a new server and settings file, then acts through Jogo.Tocar clicks and typing. Results are
 * read from the scene, from the account singletons, and from Jogo.TextosMudados, which is called
 * once beforehand to drain the texts changed so far.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoginTests
{
    [Fact]
    public void NovoJogadorChegaAoMenuComAConta()
    {
        Teste.Iniciar();
        // Registering with element 2 leaves the player with Elemento.Nature.
        Teste.Registrar("Ana", 2);

        Assert.Equal("Menu", SceneManager.ActiveScene);
        Assert.DoesNotContain(Engine.Objects, g => g.name == "IntroLogin");
        Assert.Equal("Ana", Conta.conta.Nome);
        Assert.Equal("Ana", Conta.conta.Jogador.Nome);
        Assert.Equal("Ana", Server_Script.server.username);
        Assert.Equal(Elemento.Nature, Conta.conta.Jogador.elemento);
        Assert.True(Conta.conta.primeira);
        Assert.NotEmpty(Conta.conta.Jogador.deck.deck);
        // Each card of the starting deck is counted exactly once in the collection.
        Assert.All(Conta.conta.Jogador.deck.deck, c => Assert.Equal(1, Conta.conta.colection[c.ID]));
        // The username goes to the settings file, which the relaunch in the next test keeps.
        Assert.Equal("Ana", PlayerPrefs.GetString("username"));
    }

    [Fact]
    public void JogadorQueVoltaRecebeAContaDoServidor()
    {
        string url = Teste.Iniciar();
        Teste.Registrar("Ana", 1);
        // The gold change is sent with SetContaServer and run to completion before the relaunch,
        // so 777 can only come back from the server.
        Conta.conta.Gold = 777;
        Conta.conta.SetContaServer();
        Engine.RunUntilIdle();
        int cartas = Conta.conta.Inventory.Count;

        // The relaunch uses the same server URL and keeps the settings file that Teste.Iniciar
        // chose, so the game goes straight to the menu with the stored account.
        Jogo.Iniciar(url);

        Assert.Equal("Menu", SceneManager.ActiveScene);
        Assert.Equal(777, Conta.conta.Gold);
        Assert.Equal(cartas, Conta.conta.Inventory.Count);
        // Element 1 gives Elemento.Water.
        Assert.Equal(Elemento.Water, Conta.conta.Jogador.elemento);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NomeTomadoOuCurtoOuSemElementoMostraOErro()
    {
        // Bruno already exists in the server data, so registering that name fails.
        Teste.Iniciar("{\"players\":{\"Bruno\":{\"elemento\":\"0\"}}}");
        Jogo.TextosMudados();

        Teste.Registrar("Bruno");
        Assert.Contains("Login/IntroLogin/txt_erro: User already exists.", Jogo.TextosMudados());
        // The error hides itself after 3 seconds.
        Assert.False(Jogo.Achar("txt_erro").activeSelf);

        // Element 0 is still selected from the Bruno attempt, so Al fails only on the name length
        // rule.
        Jogo.Tocar("type username Al");
        Jogo.Tocar("click IntroLogin Confirm");
        Assert.Contains("Login/IntroLogin/txt_erro: Your name must have at least 3 characters.", Jogo.TextosMudados());

        // A new start clears the chosen element, so Carla fails on the element rule and stays on
        // LoadInicio.
        Teste.Iniciar();
        Jogo.Tocar("type username Carla");
        Jogo.Tocar("click IntroLogin Confirm");
        Assert.Contains("Login/IntroLogin/txt_erro: You must pick a element.", Jogo.TextosMudados());
        Assert.Equal("LoadInicio", SceneManager.ActiveScene);

        // With the server down, the third failed try tells the player.
        Server_Script.url_base = "http://127.0.0.1:1/";
        // With an element now picked, the form passes its own checks and only the request fails,
        // because port 1 refuses the connection.
        Jogo.Tocar("click IntroLogin SelecElemento 0");
        Jogo.Tocar("click IntroLogin Confirm");
        Assert.Contains("Login/IntroLogin/txt_erro: Connection error.", Jogo.TextosMudados());
        Assert.Equal("LoadInicio", SceneManager.ActiveScene);
    }

    [Theory]
    [InlineData("{\"version\":\"9,0\"}", true, false)]
    [InlineData("{\"flag\":1}", true, true)]
    [InlineData("{}", false, false)]
    public void VersaoDoServidorDecideOPainel(string dados, bool painel, bool continuar)
    {
        // A version of 9,0 opens the panel without the continue button, a flag of 1 opens it with
        // the button, and empty data shows no panel.
        Teste.Iniciar(dados);
        Assert.Equal(painel, UI_Manager.ui_manager.panel_versao.activeSelf);
        Assert.Equal(continuar, UI_Manager.ui_manager.btn_versao_continuar.activeInHierarchy);
        // Only a version that lets the player on unloads the splash.
        Assert.Equal(!painel, !System.Linq.Enumerable.Any(Engine.Objects, g => g.name == "Splash"));
    }

    [Theory]
    [InlineData("fr-FR", "1.0", "1,0")]
    [InlineData("en-US", "1.10", "1,9")]
    public void VersaoComparaCadaParteEmQualquerCultura(string cultura, string app, string servidor)
    {
        CultureInfo antes = CultureInfo.CurrentCulture;
        // APP_VERSION and the culture are both changed, so the comparison must not depend on the
        // decimal separator. In fr-FR, 1.0 and 1,0 match. In en-US, 1.10 counts as newer than 1,9
        // because 10 and 9 are compared as whole parts, not as decimals.
        CultureInfo.CurrentCulture = new CultureInfo(cultura);
        Environment.SetEnvironmentVariable("APP_VERSION", app);
        try
        {
            Teste.Iniciar("{\"version\":\"" + servidor + "\"}");
            Assert.False(UI_Manager.ui_manager.panel_versao.activeSelf);
            Assert.Empty(Engine.Errors);
        }
        finally
        {
            // Restored in finally so that later tests, which run one at a time, see the usual
            // culture and no APP_VERSION.
            CultureInfo.CurrentCulture = antes;
            Environment.SetEnvironmentVariable("APP_VERSION", null);
        }
    }

    /// <summary>
    /// Target of Pedido's callbacks, which name its methods as strings: Falhou counts failures and
    /// Receber keeps the data received.
    /// </summary>
    class Receptor : MonoBehaviour
    {
        public int erros;
        public Dados dados;
        public void Falhou() { erros++; }
        public void Receber(Dados d) { dados = d; }
    }

    [Fact]
    public void PedidoQueFalhaTentaTresVezesEChamaOErro()
    {
        Teste.Iniciar();
        Receptor r = new GameObject("r").AddComponent<Receptor>();
        // Port 1 on the local host refuses connections, so every try fails.
        Pedido pedido = new Pedido("http://127.0.0.1:1/checkVersion.php", new WWWForm(), r, "Receber", "Falhou", true);

        Server_Script.server.SetDados(pedido);
        Engine.RunUntilIdle();

        // After three tries the failure method runs once, no data arrives, and the loading panel
        // is hidden again.
        Assert.Equal(3, pedido.tentativas);
        Assert.Equal(1, r.erros);
        Assert.Null(r.dados);
        Assert.False(Server_Script.server.Panel_Loading.activeSelf);
    }
}
