using UnityEngine;

/// <summary>
/// One fusion recipe in the card panel.
/// </summary>
public class Panel_Fusao_UI : MonoBehaviour
{
    public void SetFusion(Fusion fusion)
    {
    }
}
