using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The PvP arena of the Menu: when the Menu opens it brings the logged-in player's battle logs from
/// the server, newest first.
/// </summary>
public class Arena_Script : MonoBehaviour
{
    public static Arena_Script arena;

    public List<BattleLog> battleLogs = new List<BattleLog>();

    void Awake()
    {
        arena = this;
    }

    void Start()
    {
        WWWForm form = new WWWForm();
        form.AddField("username", Server_Script.server.username);
        Server_Script.server.SetDados(new Pedido(Server_Script.GetBattleLogsURL, form, this, "ReceberBattleLogs", "", true));
    }

    // Each row: jogador, jogador2, ganhou, trofeus, trofeus2 and the age in seconds.
    public void ReceberBattleLogs(Dados d)
    {
        battleLogs.Clear();
        for (int i = 0; i < d.x_size; i++)
        {
            battleLogs.Add(new BattleLog(d.dados[i, 0], d.dados[i, 1], int.Parse(d.dados[i, 2]), int.Parse(d.dados[i, 3]),
                int.Parse(d.dados[i, 4]), int.Parse(d.dados[i, 5])));
        }
    }
}
