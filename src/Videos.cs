using UnityEngine;

/// <summary>
/// Rewarded videos.
/// </summary>
public class Videos : MonoBehaviour
{
    public static Videos videos;

    void Awake()
    {
        videos = this;
    }

    public void VerAnuncioPickReward(int id, Item_Reward_Script item)
    {
    }
}
