/*
 * Drives the combat scene: Ana is registered, a stage is picked, Combate is loaded, and Jogar
 * keeps playing the first card of her hand. The tests check the rewards and stars after a win, the
 * state after a loss, the hand and deck counters and pausing, and the reward picking panel with
 * its free, ad and gem choices. The static url field lets a test start the game again from the
 * same server data with Jogo.Iniciar. This shows what was stored, not just what the current
 * account object holds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombateTests
{
    /// <summary>
    /// Set by each Entrar and shared by all tests in this class, so a restart must follow that
    /// test's own Entrar.
    /// </summary>
    static string url;

    static Combate Entrar(int stage)
    {
        url = Teste.Iniciar();
        Teste.Registrar("Ana");
        Jogo.Tocar("click Stages EscolherStage " + stage);
        Jogo.Tocar("load Combate");
        return Combate.combate;
    }

    static void Jogar(Combate c)
    {
        // The 40-click cap stops the loop if a match never ends, and acabou ends it early once the
        // result is in.
        for (int i = 0; i < 40 && !c.acabou; i++)
        {
            // Always plays the first hand card, found by its object name under mao_jogador.
            Jogo.Tocar("click mao_jogador/" + c.jogador.mao_ui[0].name + " Clicar");
        }
        Jogo.Tocar("wait 1");
    }

    static int Posses()
    {
        // Gold, all stones and the inventory size are summed into one number; the reward test
        // expects this number to rise by exactly one per pick.
        return Conta.conta.Gold + Conta.conta.Pedras.Sum() + Conta.conta.Inventory.Count;
    }

    [Fact]
    public void VitoriaDaOPrimeiroClearUmaVezEGuardaAsEstrelas()
    {
        Combate c = Entrar(0);
        Jogar(c);

        Assert.Equal(0, c.inimigo.Vida);
        Assert.Equal("Victory", c.txt_resultado.text);
        Assert.Single(Conta.conta.Inventory, x => x.Descricao == "Fire21");
        Assert.Equal(1001, Conta.conta.Gold);
        // Stars are worked out from the remaining life: for example, 50 of 100 life gives
        // ceil(1.5) = 2. The stage entry is expected to hold stars plus one.
        int estrelas = Mathf.CeilToInt(3f * c.jogador.Vida / c.jogador.VidaMax);
        Assert.InRange(estrelas, 1, 3);
        Assert.Equal(estrelas + 1, Conta.conta.Stages[0]);
        Assert.True(c.panel_pick.gameObject.activeSelf);

        // A second win on the same stage must not give Fire21 again, since that card is only for
        // the first clear.
        Jogo.Tocar("load Combate");
        Jogar(Combate.combate);
        Assert.Single(Conta.conta.Inventory, x => x.Descricao == "Fire21");
        Assert.Empty(Engine.Errors);

        // After the restart, the stored stage value still beats the stars of the first win, and
        // the card is still owned.
        Jogo.Iniciar(url);
        Assert.True(Conta.conta.Stages[0] > estrelas);
        Assert.Contains(Conta.conta.Inventory, x => x.Descricao == "Fire21");
    }

    [Fact]
    public void DerrotaMostraOTextoSemEstrelas()
    {
        Combate c = Entrar(2);
        Jogar(c);

        Assert.Equal(0, c.jogador.Vida);
        Assert.True(c.inimigo.Vida > 0);
        Assert.Equal("Defeat", c.txt_resultado.text);
        // A defeat leaves the stage entry at 0.
        Assert.Equal(0, Conta.conta.Stages[2]);
        Assert.False(c.panel_pick.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ContadoresDaMaoEDoDeckEAPausa()
    {
        Combate c = Entrar(2);
        // At the start there are 3 cards in the hand and 2 in the deck.
        Assert.Equal(3, c.mao_jogador.childCount);
        Assert.Equal("2", c.jogador.txt_CartasDeck.text);
        // The enemy's counter adds its hand to its deck.
        Assert.Equal("4", c.inimigo.txt_CartasDeck.text);

        Jogo.Tocar("click mao_jogador/" + c.jogador.mao_ui[0].name + " Clicar");
        // The hand stays at 3 because a card is drawn to replace the one played, so the deck drops
        // to 1. The enemy also plays one card, so its counter goes from 4 to 3.
        Assert.Equal(3, c.mao_jogador.childCount);
        Assert.Equal(1, c.campo_jogador.childCount);
        Assert.Equal(1, c.campo_inimigo.childCount);
        Assert.Equal("1", c.jogador.txt_CartasDeck.text);
        Assert.Equal("3", c.inimigo.txt_CartasDeck.text);
        // The only card on the player's field has hit the enemy once for its Dano.
        Assert.Equal(c.inimigo.VidaMax - c.jogador.campo[0].Dano, c.inimigo.Vida);

        // Paused, a card on the field or in the hand does nothing, and the hit effects wait.
        Jogo.Tocar("click Combate Pausar");
        Jogo.Tocar("click campo_jogador/" + c.jogador.campo_ui[0].name + " Clicar");
        Jogo.Tocar("click mao_jogador/" + c.jogador.mao_ui[0].name + " Clicar");
        Jogo.Tocar("wait 1");
        // A single card on the field shows that the clicks made while paused were ignored.
        Assert.Single(c.jogador.campo);
        Assert.True(c.inimigo.GetComponentInChildren<ParticleSystem>().isPaused);
        Jogo.Tocar("click Combate Pausar");
        Jogo.Tocar("wait 1");
        // Once the game is unpaused and time passes, the hit effect object is gone.
        Assert.Null(c.inimigo.GetComponentInChildren<Part_destroy>());
    }

    [Fact]
    public void TresEscolhasGratisAnuncioEGems()
    {
        Combate c = Entrar(0);
        Jogar(c);
        Panel_PickRewards p = c.panel_pick;
        int posses = Posses();

        Jogo.Tocar("click Reward0 Clicar");
        // The first pick is free. After it, the second item shows its buttons, including the video
        // option.
        Assert.Equal(posses + 1, Posses());
        Assert.True(p.itens[1].botoes.activeSelf);
        Assert.True(p.itens[1].btn_video.gameObject.activeSelf);

        Jogo.Tocar("click Reward1 Clicar");
        Assert.Equal(posses + 2, Posses());
        // After two picks, the third item offers no video and costs 20 gems.
        Assert.False(p.itens[2].btn_video.gameObject.activeSelf);
        Assert.Equal("20", p.itens[2].txt_gems.text);

        Conta.conta.Gems = 19;
        Jogo.Tocar("click Reward2 Clicar");
        Assert.Equal("Not enough gems", UI_Manager.ui_manager.txt_not_enough.text);
        // With 19 gems, which is below the price of 20, the pick is refused, the warning is shown,
        // and the pick count stays at 2.
        Assert.Equal(2, p.itens_picked);

        Conta.conta.Gems = 30;
        Jogo.Tocar("click Reward2 Clicar");
        Assert.Equal(3, p.itens_picked);
        // 30 - 20 = 10 gems are left after the paid pick.
        Assert.Equal(10, Conta.conta.Gems);
        Assert.Equal(posses + 3, Posses());
        Assert.Empty(Engine.Errors);
    }
}
