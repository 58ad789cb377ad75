using UnityEngine;

/// <summary>
/// Base of the popup panels. Closing hides the panel and resumes the game that a profile paused.
/// </summary>
public class Panel_Script : MonoBehaviour
{
    // How far left the panel sits when it is not centred, to make room for its side buttons.
    public float x_lado = -100;
    bool _centrado;

    public bool centrado
    {
        get { return _centrado; }
        set
        {
            _centrado = value;
            ((RectTransform)transform).anchoredPosition = new Vector2(value ? 0 : x_lado, 0);
        }
    }

    public virtual void Fechar()
    {
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }
}
