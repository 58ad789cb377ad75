using UnityEngine;

/// <summary>
/// A spell shown beside a player.
/// </summary>
public class Spell_UI : MonoBehaviour
{
}
