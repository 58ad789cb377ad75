using UnityEngine;

/// <summary>
/// Base of the popup panels. Closing hides the panel and resumes the game that a profile paused.
/// </summary>
public class Panel_Script : MonoBehaviour
{
    public bool centrado;

    public virtual void Fechar()
    {
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }
}
