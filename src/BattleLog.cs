/// <summary>
/// One PvP match: ganhou is 1 when jogador won, and hora is the match's age in seconds.
/// </summary>
public class BattleLog
{
    public string jogador, jogador2;
    public int ganhou;
    public int trofeus, trofeus2;
    public int hora;

    public BattleLog(string jogador, string jogador2, int ganhou, int trofeus, int trofeus2, int hora)
    {
        this.jogador = jogador;
        this.jogador2 = jogador2;
        this.ganhou = ganhou;
        this.trofeus = trofeus;
        this.trofeus2 = trofeus2;
        this.hora = hora;
    }
}
