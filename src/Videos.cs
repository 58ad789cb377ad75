using UnityEngine;
using System.Collections;

/// <summary>
/// Rewarded videos. Stand-in for the ad: it plays for duracao seconds, always to its end, and then
/// the reward is collected.
/// </summary>
public class Videos : MonoBehaviour
{
    public static Videos videos;

    public float duracao = 1;

    void Awake()
    {
        videos = this;
    }

    public void VerAnuncioPickReward(int id, Item_Reward_Script item)
    {
        StartCoroutine(Anuncio(id, item));
    }

    IEnumerator Anuncio(int id, Item_Reward_Script item)
    {
        Debug.Log("Ad playing");
        yield return new WaitForSeconds(duracao);
        item.picked = true;
        item.panel.ColetarReward(id);
    }
}
