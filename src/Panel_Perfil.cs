/*
 * Fills the profile popup from a Perfil and a Jogador: the stats go into texts, the player into
 * its visual, and the deck is rebuilt as a row of card prefabs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Another player's profile: the stats, the player part and the deck, each card opening the card
/// panel. It pauses the game until it closes.
/// </summary>
public class Panel_Perfil : Panel_Script
{
    public Text txt_nome, txt_nivel, txt_vida, txt_estrelas, txt_trofeus, txt_wins, txt_winRate;
    public Image img_foto;
    public Jogador_Visual jogador_visual;
    public RectTransform content;

    public void SetPerfil(Jogador jogador, Perfil perfil)
    {
        // Time stays stopped until Panel_Script.Fechar sets timeScale back to 1.
        Time.timeScale = 0;
        txt_nome.text = perfil.nome;
        txt_nivel.text = perfil.nivel + "";
        txt_vida.text = perfil.vida + "";
        txt_estrelas.text = perfil.estrelas + "";
        txt_trofeus.text = perfil.trofeus + "";
        txt_wins.text = perfil.wins + "";
        txt_winRate.text = perfil.winRate + "%";
        img_foto.sprite = perfil.foto;
        jogador_visual.SetJogador(jogador);

        // The cards of the profile shown before are removed first, so reopening the panel does not
        // stack decks.
        foreach (Transform t in content)
        {
            Destroy(t.gameObject);
        }
        for (int i = 0; i < perfil.deck.deck.Count; i++)
        {
            GameObject g = Instantiate(UI_Manager.ui_manager.carta_prefab);
            g.transform.SetParent(content, false);
            // Cards sit 110 units apart, so the fourth card (i = 3) is at x = 330.
            g.GetComponent<RectTransform>().anchoredPosition = new Vector2(i * 110, 0);
            g.GetComponentInChildren<Carta_UI_Visual>().SetCartaVisual(perfil.deck.deck[i], false, true, "perfil", "perfil", true);
        }
    }
}
