using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The visual of a card: its texts, its place in a scroll, and dragging it between scrolls.
/// </summary>
public class Carta_UI_Visual : MonoBehaviour
{
    public Carta carta;
    public string tipo, origem;
    public bool drag, ready = true, filtrada;
    public Scroll_Cartas scroll;
    public Animator anim;
    public RectTransform rect;
    public Transform parent_temp;

    public void SetCartaVisual(Carta carta, bool b1, bool b2, string tipo, string origem, bool b3)
    {
        this.carta = carta;
        this.tipo = tipo;
        this.origem = origem;
    }

    public void SetOrigem(string origem)
    {
        this.origem = origem;
    }

    public void SetTipo(string tipo)
    {
        this.tipo = tipo;
    }

    public void AtualizarTextos()
    {
    }

    public void Drag()
    {
        drag = true;
    }

    public void Mover(Vector3 pos, bool b)
    {
        rect.anchoredPosition = pos;
        ready = true;
    }

    public void AjustarTamanho()
    {
    }

    public bool TestarUltimaCartaDeck()
    {
        return false;
    }
}
