/*
 * Shows the player's battle history as a list of rows and lets a tap on a row open the opponent's
 * profile. Panel_BattleLogs holds the shared colours and sprites as a static instance, builds one
 * row per entry of Arena_Script.arena.battleLogs, and hands each row its log through SetPainel. A
 * row's Clicar starts a chain of server requests: basic stats, then the full profile, then an
 * optional Facebook picture download. The chain ends in AbrirPerfil. Each step reuses the Jogador
 * built by ReceberJogadorStats, so the calls must arrive in that order.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Text;

/// <summary>
/// One row of the battle log; nome_outro is the opponent's name and later keys both profile
/// requests.
/// </summary>
public class Panel_BattleLog : MonoBehaviour
{
    public Text txt_jogador, txt_jogador2, txt_tempo, txt_win,txt_trofeus;
    public Image img_panel;
    public BattleLog log;
    public Jogador jogador ;
    public string nome_outro, nome1, nome2;

    void Start()
    {

    }

    void Update()
    {

    }

    public void SetPainel(BattleLog log)
    {
        this.log = log;

        bool win = false;
        int trofeus = 0;

        // The same log is read from both sides: if the local account is jogador, the opponent is
        // jogador2 and trophies come from trofeus; otherwise the roles and the trophy field swap.
        if (log.jogador == Conta.conta.Jogador.Nome)
        {
            nome_outro = log.jogador2;
            nome1 = Lingua.lingua.GetString("you", "You");
            nome2 = log.jogador2;
            trofeus = log.trofeus;

            // From jogador's side a win is ganhou == 1, while from jogador2's side it is ganhou ==
            // 0.
            if (log.ganhou == 1)
            {
                win = true;
            }
            else
            {
                win = false;
            }
        }
        else
        {
            nome1 = log.jogador;
            nome2 = Lingua.lingua.GetString("you", "You");
            nome_outro = log.jogador;
            trofeus = log.trofeus2;

            if (log.ganhou == 0)
            {
                win = true;
            }
            else
            {
                win = false;
            }
        }

        if (win)
        {
            txt_win.color = Panel_BattleLogs.panel_battleLogs.verde;
            img_panel.sprite = Panel_BattleLogs.panel_battleLogs.sprite_verde;
        }
        else
        {
            txt_win.color = Panel_BattleLogs.panel_battleLogs.vermelho;
            img_panel.sprite = Panel_BattleLogs.panel_battleLogs.sprite_vermelho;
        }

        string mais = string.Empty;

        // A sign is added only when trophies moved, so a zero change shows as plain "0" and a
        // change of 12 shows as "+12" or "-12".
        if (trofeus!=0)
        {
            if (win)
            {
                mais = "+";
            }
            else
            {
                mais = "-";
            }
        }

        txt_trofeus.text =mais + trofeus.ToString();
        txt_jogador.text = nome1;
        txt_jogador2.text = nome2;

        if (win)
        {
            txt_win.text = Lingua.lingua.GetString("youWon", "You Won");
        }
        else
        {
            txt_win.text = Lingua.lingua.GetString("youLost", "You Lost");
        }



        string texto = string.Empty;

        // hora is treated as seconds elapsed and shown in the largest whole unit, rounded down;
        // for example 7200 gives 7200 / 3600 = 2, which becomes "2h Ago".
        if (log.hora < 60)
        {
            texto = "< 1m";
        }
        else if (log.hora >= 60 && log.hora < 3600)
        {
            texto = Mathf.FloorToInt(log.hora / 60f) + "m";
        }
        else if (log.hora >= 3600 && log.hora < 86400)
        {
            texto = Mathf.FloorToInt(log.hora / 3600f) + "h";
        }
        else if (log.hora >= 86400)
        {
            texto = Mathf.FloorToInt(log.hora / 86400f) + "d";
        }

        texto += " Ago";

        txt_tempo.text = texto;
    }//----------------fim painel

    #region clicar e baixar dados do jogador
    public void Clicar()
    {

        WWWForm form = new WWWForm();
        form.AddField("username", nome_outro);

        // The reply is delivered by method name to ReceberJogadorStats on this component.
        Pedido pedido = new Pedido(Server_Script.GetJogadorPvpURL, form, this, "ReceberJogadorStats", string.Empty, true);

        Server_Script.server.SetDados(pedido);
    }

    public void ReceberJogadorStats(Dados d)
    {

        // Row 0 carries name, level, PvP trophies, rank and Facebook id in that column order; the
        // numeric fields go through int.Parse, which throws on non-numeric text.
        string[,] dados = d.dados;

        jogador = new Jogador();
        jogador.Nome = dados[0, 0];
        jogador.Nivel = int.Parse(dados[0, 1]);
        jogador.TrofeusPvp = int.Parse(dados[0, 2]);
        jogador.Rank = int.Parse(dados[0, 3]);
        jogador.facebook_id = dados[0, 4];
        // The default avatar is set here so that ReceberJogadorPerfil can tell whether a real
        // picture still has to be fetched.
        jogador.Foto = Conta.conta.AvatarDefault;

        // The second request is sent only after the first reply, because ReceberJogadorPerfil
        // fills the jogador created above.
        GetPerfilServer();

    }//FIM RECEBER DADOS

    public void GetPerfilServer()
    {

        WWWForm form = new WWWForm();
        form.AddField("username", nome_outro);

        Pedido pedido = new Pedido(Server_Script.GetJogadorProfileURL, form, this, "ReceberJogadorPerfil", string.Empty, true);

        Server_Script.server.SetDados(pedido);
    }

    /// <summary>
    /// Reads the profile reply into the jogador built by ReceberJogadorStats, so it must not run
    /// before that method.
    /// </summary>
    public void ReceberJogadorPerfil(Dados d)
    {

        string[,] dados = d.dados;
        int x = 0;


        //stats
        jogador.WinsPvp = int.Parse(dados[0, x]); x++; //wins
        jogador.JogosPvp = int.Parse(dados[0, x]);//jogos
        int estrelas = 0;
        // Row 1 holds one value per stage; each positive value adds value − 1 stars, so the values
        // 3, 0 and 1 add 2 + 0 + 0 = 2.
        for (int i = 0; i < Conta.conta.Stages.Length; i++)
        {
            if (int.Parse(dados[1, i]) > 0)
            {
                estrelas += (int.Parse(dados[1, i]) - 1);
            }
        }
        jogador.Estrelas = estrelas;

        //chars
        if (dados[2, 0] != string.Empty)
        {
            for (int i = 0; i < int.Parse(dados[2, 0]); i++)
            {
                Trait t = new Trait(Lista_Traits.GetTraitPorId(dados[2, (i + 1) * 2 - 1]), int.Parse(dados[2, ((i + 1) * 2)]));
                // The level is capped at the trait's maximum before it is added.
                if (t.Nivel > t.NivelMax)
                    t.Nivel = t.NivelMax;
                jogador.traits.Add(t);
            }
        }
        // Vida is computed after all traits are added, because GetVidaTrait is called on the
        // finished trait list.
        jogador.Vida = jogador.GetVidaTrait(false);

        //buildpvp
        jogador.deck.deck.Clear();

        // Deck cards start at row 4; each holds card index, xp and upgrades, and rows whose first
        // cell is null are skipped.
        for (int i = 4; i < d.x_size; i++)
        {
            if (dados[i, 0] != null)
            {
                Carta c = new Carta(Lista_Cartas.cartas[int.Parse(dados[i, 0])], true, jogador);

                c.Xp = int.Parse(dados[i, 1]);
                c.Upgrades = int.Parse(dados[i, 2]);
                // Level is derived from xp first and the stats afterwards, in this order.
                c = Carta.CalcularNivelXpCarta(c);
                c = Carta.CalcularStatsCarta(c);

                jogador.deck.AdicionarCarta(c);
            }
        }

        // The profile opens at once when there is no Facebook id ("0" or empty) or a picture is
        // already set; otherwise it opens after the coroutine finishes the download.
        if (jogador.facebook_id != string.Empty && jogador.facebook_id != "0")
        {
            if (jogador.Foto == null || jogador.Foto == Conta.conta.AvatarDefault)
            {
                StartCoroutine("GetFBProfilePicture");
            }
            else
            {
                AbrirPerfil();
            }
        }
        else
        {
            AbrirPerfil();
        }

    }//fim receber perfil

  

    public IEnumerator GetFBProfilePicture()
    {
        Server_Script.server.Loading(true);

        // The Graph API URL asks for a 256×256 picture; the loading overlay stays on until the
        // texture is built.
        var url = new WWW(Uri.EscapeUriString("https://graph.facebook.com/" + jogador.facebook_id + "/picture?width=256&height=256"));

        yield return url;

        Texture2D tex = new Texture2D(256, 256);

        url.LoadImageIntoTexture(tex);
        url.Dispose();

        jogador.Foto = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));

        Server_Script.server.Loading(false);

        AbrirPerfil();
    }



    public void AbrirPerfil()
    {

        Perfil p = new Perfil(jogador.Nome,
                      jogador.Nivel,
                      jogador.Vida,
                      jogador.Estrelas,
                      jogador.TrofeusPvp,
                      jogador.WinsPvp,
                      jogador.JogosPvp > 0 ? jogador.WinsPvp * 100 / jogador.JogosPvp : 0,
                      jogador.Foto,
                      jogador.deck);

        UI_Manager.ui_manager.AbrirPainelPefil(jogador, p);
    }

    #endregion
}//--------------------------------Fim script---------

/// <summary>
/// List container; the static panel_battleLogs assigned in Awake gives every row access to the
/// green and red colours and sprites.
/// </summary>
public class Panel_BattleLogs : MonoBehaviour {

	public RectTransform content;
	public GameObject prefab_battleLog;
    public Color verde, vermelho;

    public Sprite sprite_verde, sprite_vermelho;
	public static Panel_BattleLogs panel_battleLogs;

    public Text txt_noExist;

	void Awake()
	{
		panel_battleLogs=this;
	}

	void Update () {
	
	}

	/// <summary>
	/// Old rows are destroyed before the coroutine is restarted, so calling this again rebuilds the
	/// list instead of adding to it.
	/// </summary>
	public void SetPainel()
	{
        foreach (Transform t in content.transform)
        {
            Destroy(t.gameObject);
        }

		StopCoroutine("Instanciar");
		StartCoroutine("Instanciar");
	}

	public IEnumerator Instanciar()
	{
        Server_Script.server.Loading(true);
		yield return new WaitForFixedUpdate();

		// Rows are placed 70 units apart vertically. The coroutine waits a frame after rows 0, 3,
		// 6 and so on, which spreads instantiation over several frames while the loading overlay
		// is shown.
		for (int i = 0; i < Arena_Script.arena.battleLogs.Count; i++) 
        {
			GameObject log=Instantiate(prefab_battleLog);
			log.transform.SetParent(content.transform,false);
			log.GetComponent<RectTransform>().anchoredPosition+= new Vector2(0,-i*70);
			log.GetComponent<Panel_BattleLog>().SetPainel(Arena_Script.arena.battleLogs[i]);

			if(i%3==0)
				yield return new WaitForEndOfFrame();
		}

        if (Arena_Script.arena.battleLogs.Count == 0)
        {
            txt_noExist.gameObject.SetActive(true);
        }
        else
        {
            txt_noExist.gameObject.SetActive(false);

            // The content height is fitted to the rows plus 100 units of padding, so 5 logs give 5
            // × 70 + 100 = 450.
            content.sizeDelta = new Vector2(content.sizeDelta.x, (Arena_Script.arena.battleLogs.Count) * 70 + 100);
        }

        Server_Script.server.Loading(false);
	}//---------------fim instanciar-------------
}
