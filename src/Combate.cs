using UnityEngine;

/// <summary>
/// A match against a stage enemy.
/// </summary>
public class Combate : MonoBehaviour
{
    public static Combate combate;

    public bool pause, acabou, esperarMorta;

    void Awake()
    {
        combate = this;
    }

    public void Ganhar()
    {
    }

    public void Perder()
    {
    }
}
