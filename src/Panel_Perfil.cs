using UnityEngine;

/// <summary>
/// Another player's profile.
/// </summary>
public class Panel_Perfil : Panel_Script
{
    public void SetPerfil(Jogador jogador, Perfil perfil)
    {
    }
}
