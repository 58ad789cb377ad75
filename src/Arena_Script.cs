using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The PvP arena: the logged-in player's battle logs.
/// </summary>
public class Arena_Script : MonoBehaviour
{
    public static Arena_Script arena;

    public List<BattleLog> battleLogs = new List<BattleLog>();

    void Awake()
    {
        arena = this;
    }
}
