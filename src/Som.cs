using UnityEngine;

/// <summary>
/// One AudioSource for each interface sound.
/// </summary>
public class Som : MonoBehaviour
{
    public static Som som;

    public AudioSource confirm, cancel, popup, clique, newItem, barra_encher, levelUp;

    void Awake()
    {
        som = this;
    }
}
