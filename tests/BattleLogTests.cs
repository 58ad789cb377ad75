/*
 * Checks the battle log panel end to end: a JSON document with the player Bruno and two matches
 * against Ana goes to Teste.Iniciar, Ana is registered, and a scripted click opens the panel. The
 * tests then read the texts and colours of each row, the notice shown when there are no logs, and
 * the profile that opens when a row is tapped. Engine.Errors is checked last so that any logged
 * error fails the test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleLogTests
{
    // Ana, new, with a lost and a won match against Bruno, newest first.
    static void EntrarComoAna()
    {
        // In the rows, age 30 shows as "< 1m Ago" and age 7300 as "2h Ago". Trophies show as +12
        // for Ana's win, where she is jogador, and -8 for her loss, where she is jogador2 and
        // Bruno won.
        Teste.Iniciar("{\"players\":{\"Bruno\":{\"elemento\":\"1\",\"nivel\":\"3\",\"trofeus\":\"40\",\"wins\":\"53\",\"jogos\":\"100\",\"stages\":\"3,2,1,0,0,0,0,0,0,0\"," +
            "\"traits\":\"life_boost:2\",\"deck\":\"4:0:0,9:30:1\"}},\"logs\":[" +
            "{\"jogador\":\"Ana\",\"jogador2\":\"Bruno\",\"ganhou\":1,\"trofeus\":12,\"trofeus2\":10,\"age\":7300}," +
            "{\"jogador\":\"Bruno\",\"jogador2\":\"Ana\",\"ganhou\":1,\"trofeus\":9,\"trofeus2\":8,\"age\":30}]}");
        Teste.Registrar("Ana");
        Jogo.Tocar("click Panel_BattleLogs SetPainel");
    }

    static Panel_BattleLog[] Linhas()
    {
        // Components are read in child order, so the array follows the order of the rows on
        // screen.
        return Panel_BattleLogs.panel_battleLogs.content.Cast<Transform>().Select(t => t.GetComponent<Panel_BattleLog>()).ToArray();
    }

    [Fact]
    public void UmaLinhaPorLogDoLadoDoJogador()
    {
        EntrarComoAna();

        Panel_BattleLog[] linhas = Linhas();
        // Ana appears as "You" in whichever column she played, and the result is worded from her
        // side.
        Assert.Equal(new[] { "Bruno|You|You Lost|-8|< 1m Ago", "You|Bruno|You Won|+12|2h Ago" },
            linhas.Select(l => string.Join("|", l.txt_jogador.text, l.txt_jogador2.text, l.txt_win.text, l.txt_trofeus.text, l.txt_tempo.text)));
        Assert.Equal(Color.red, linhas[0].txt_win.color);
        Assert.Equal(Color.green, linhas[1].txt_win.color);
        Assert.False(Panel_BattleLogs.panel_battleLogs.txt_noExist.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);

        // Opened again before it was filled, it still shows each log once.
        Panel_BattleLogs.panel_battleLogs.SetPainel();
        Panel_BattleLogs.panel_battleLogs.SetPainel();
        // Runs pending work so that both fills finish before the rows are counted; two rows means
        // the second call did not add copies.
        Engine.RunUntilIdle();
        Assert.Equal(2, Linhas().Length);
    }

    [Fact]
    public void SemLogsMostraOAviso()
    {
        // Called without data, there are no logs for Carla, so the panel should stay empty.
        Teste.Iniciar();
        Teste.Registrar("Carla");
        Jogo.Tocar("click Panel_BattleLogs SetPainel");

        Assert.Empty(Linhas());
        Assert.True(Panel_BattleLogs.panel_battleLogs.txt_noExist.gameObject.activeSelf);
    }

    [Fact]
    public void CliqueNaLinhaAbreOPerfilDoAdversario()
    {
        EntrarComoAna();
        // Bruno is the opponent in both rows, so the profile checked below is built from his
        // seeded data.
        Jogo.Tocar("click BattleLog(Clone)#1 Clicar");

        Panel_Perfil p = UI_Manager.ui_manager.panel_perfil;
        Assert.True(p.gameObject.activeSelf);
        // Level 3 gives 615 life, and life_boost at level 2 adds 4%, rounded up.
        Assert.Equal(new[] { "Bruno", "3", "640", "3", "40", "53", "53%" },
            new[] { p.txt_nome, p.txt_nivel, p.txt_vida, p.txt_estrelas, p.txt_trofeus, p.txt_wins, p.txt_winRate }.Select(t => t.text));
        Assert.Equal("640", p.jogador_visual.txt_VidaJogador.text);
        // The seeded deck string has two comma-separated entries, and the last field of the second
        // one, 1, shows up as Upgrades on the second card.
        Carta[] deck = p.content.Cast<Transform>().Select(t => t.GetComponentInChildren<Carta_UI_Visual>().carta).ToArray();
        Assert.Equal(new[] { "Blaze Wolf", "Coral Serpent" }, deck.Select(c => c.Nome));
        Assert.Equal(1, deck[1].Upgrades);
        Assert.Empty(Engine.Errors);
    }
}
