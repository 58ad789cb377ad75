/*
 * Shows a Jogador's name, life, deck size, photo and portrait border. AtualizarTextos rereads the
 * three texts from the stored Jogador, so it can be called again after those values change.
 */
using UnityEngine;
using UnityEngine.UI;

public class Jogador_Visual : MonoBehaviour {

    public Text txt_NomeJogador;
    public Text txt_VidaJogador;
    public Text txt_CartasDeckJogador;

    public Image img_AvatarJogador;
    public Image img_portrait;

    public Spell_UI Spell_UI;

    public Jogador jogador;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetJogador(Jogador jogador)
    {
        // Stored first because AtualizarTextos reads from this field rather than from the
        // argument.
        this.jogador = jogador;

        img_AvatarJogador.sprite = jogador.Foto;
        img_portrait.sprite = jogador.LoadPortrait();
        AtualizarTextos();
    }

    public void AtualizarTextos()
    {
        txt_NomeJogador.text = jogador.Nome;
        txt_VidaJogador.text = jogador.Vida.ToString();
        txt_CartasDeckJogador.text = jogador.deck.deck.Count.ToString();
    }

    public void IniciarSpellsUI()
    {

    }

}
