using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A match against the stage enemy. The player plays a hand card, their field hits the enemy, the
/// enemy draws, plays a random card and its field hits back, then the player draws; a side with
/// an empty hand skips its play.
/// </summary>
public class Combate : MonoBehaviour
{
    public static Combate combate;

    public bool pause, acabou, esperarMorta;
    public int cartas_iniciais = 3;
    public JogadorCombate jogador, inimigo;
    public Transform mao_jogador, campo_jogador, campo_inimigo;
    public GameObject efeito_hit;
    public Panel_PickRewards panel_pick;
    public Text txt_resultado;

    void Awake()
    {
        combate = this;
    }

    void Start()
    {
        Lista_Stages s = Lista_Stages.lista_stages;
        jogador.SetJogador(new Jogador(Conta.conta.Jogador), true);
        inimigo.SetJogador(s.inimigos[s.stage], false);
        for (int i = 0; i < cartas_iniciais; i++)
        {
            Comprar(jogador);
            inimigo.DrawCard();
        }
    }

    void Comprar(JogadorCombate j)
    {
        Carta c = j.DrawCard();
        if (c != null && j == jogador)
        {
            j.mao_ui.Add(CriarCarta(c, mao_jogador));
        }
    }

    Carta_UI CriarCarta(Carta c, Transform pai)
    {
        Carta_UI ui = Instantiate(UI_Manager.ui_manager.carta_prefab, pai).GetComponent<Carta_UI>();
        ui.SetCarta(c);
        return ui;
    }

    public void JogarCarta(Carta_UI carta)
    {
        if (pause || acabou || !jogador.mao_ui.Contains(carta))
        {
            return;
        }
        jogador.JogarCard(carta);
        carta.transform.SetParent(campo_jogador, false);
        Turno();
    }

    void Turno()
    {
        Atacar(jogador, inimigo);
        if (acabou)
        {
            return;
        }
        inimigo.DrawCard();
        if (inimigo.mao.Count > 0)
        {
            inimigo.campo_ui.Add(CriarCarta(inimigo.JogarCardRandom(), campo_inimigo));
        }
        Atacar(inimigo, jogador);
        if (acabou)
        {
            return;
        }
        Comprar(jogador);
        if (jogador.mao.Count == 0)
        {
            Turno();
        }
    }

    void Atacar(JogadorCombate j, JogadorCombate alvo)
    {
        foreach (Carta c in j.campo)
        {
            if (acabou)
            {
                return;
            }
            alvo.ReceberDano(c.Dano);
            Instantiate(efeito_hit, alvo.transform);
        }
    }

    public void Pausar()
    {
        pause = !pause;
    }

    /// <summary>
    /// A star for each third of full life left, rounded up (1 to 3). Conta.Stages keeps the best
    /// stars plus one, 0 meaning never cleared; the first clear gives the stage's firstClear items.
    /// </summary>
    public void Ganhar()
    {
        int s = Lista_Stages.lista_stages.stage;
        Loot loot = Lista_Stages.lista_stages.loots[s];
        int[] stages = Conta.conta.Stages;
        if (stages[s] == 0)
        {
            UI_Manager.ui_manager.SetPainelNewItem(loot.firstClear, true, false, 0, null);
        }
        stages[s] = Mathf.Max(stages[s], Mathf.CeilToInt(3f * jogador.Vida / jogador.VidaMax) + 1);
        txt_resultado.text = "Victory";
        panel_pick.SetPainel(loot.loot);
        Conta.conta.Salvar();
    }

    public void Perder()
    {
        txt_resultado.text = "Defeat";
    }
}
