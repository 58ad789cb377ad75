using UnityEngine;

/// <summary>
/// The three rewards after a win: the first pick is free, the second through a video, the third for gems.
/// </summary>
public class Panel_PickRewards : MonoBehaviour
{
    public int custo_gems;
    public int itens_picked;

    public void ColetarReward(int id)
    {
    }
}
