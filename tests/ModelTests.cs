/*
 * Checks card levels, XP, stats, fusion lookup, item names and language strings by calling the
 * model's static methods on cards built from the list. Nova builds a card by name, sets its level
 * and recalculates its stats, so each test starts from the list's values. No game is launched; a
 * component is created only where a method lives on one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The card, fusion, item and string rules, through the calls the game makes.
/// </summary>
public class ModelTests
{
    /// <summary>
    /// The level is set before CalcularStatsCarta so the stats returned are the ones for that
    /// level.
    /// </summary>
    static Carta Nova(string descricao, int nivel = 1)
    {
        Carta c = new Carta(Lista_Cartas.GetCartaPorNome(descricao));
        c.Nivel = nivel;
        return Carta.CalcularStatsCarta(c);
    }

    [Fact]
    public void XpPassaDeNivelEParaNoMaximo()
    {
        // A 1-star card: level n takes 100 n XP, and the cap is level 5.
        Carta c = Nova("Fire11");
        // From level 1, 250 XP goes 100 to finish level 1, and the remaining 150 counts toward
        // level 2, which needs 200.
        Carta.CalcularNivelXpCartaTemp(c, 250);
        Assert.Equal(2, c.Nivel);
        Assert.Equal(150, c.Xp);

        // 5000 XP runs past the cap; at the maximum level the leftover drops to 0.
        Carta.CalcularNivelXpCartaTemp(c, 5000);
        Assert.Equal(Carta.CalcularNivelMax(1), c.Nivel);
        Assert.Equal(0, c.Xp);

        // The server keeps total XP: 350 is levels 1 and 2 (300) and 50 into level 3.
        Carta s = Nova("Fire11");
        s.Xp = 350;
        Carta.CalcularNivelXpCarta(s);
        Assert.Equal(3, s.Nivel);
        Assert.Equal(50, s.Xp);
        Assert.Equal(350, Carta.CalcularXpTotal(s));
    }

    [Fact]
    public void EnhanceSobeOsStats()
    {
        // Fire11 has 40 life and 14 damage; level 3 adds 20% and one enhancement another 20%.
        Carta c = Nova("Fire11", 3);
        Assert.Equal(48, c.Vida);
        c.Upgrades++;
        Carta.CalcularStatsCarta(c);
        Assert.Equal(56, c.Vida);
        // Damage 14 raised by 40% is 19.6, truncated to 19; life 40 raised by 40% is 56.
        Assert.Equal(19, c.Dano);
        Assert.Equal(75, c.CalcularForcaCarta(c));
    }

    [Fact]
    public void XpDeCartaConsumidaNumaCartaDeTresEstrelas()
    {
        // Inactive, so Awake (which needs the scene's texts) does not run.
        GameObject g = new GameObject();
        g.SetActive(false);
        Deck_Menu2 menu = g.AddComponent<Deck_Menu2>();
        Carta alvo = Nova("Fire31");
        Carta consumida = Nova("Fire11");

        // As Deck_Menu2.MudarCarta: 100 XP into 3 stars gives 100 / 1.2 = 83, and the same element
        // two thirds more, rounded down.
        int xp = menu.GetXPCarta(Carta.CalcularUpgradeXP(consumida), alvo.Estrelas);
        int bonus = (int)(menu.GetXPCarta(Carta.CalcularUpgradeXP(consumida), alvo.Estrelas) / 1.5f);
        Assert.Equal(83, xp);
        Assert.Equal(55, bonus);
        // 120 XP into 3 stars is exactly 120 / 1.2 = 100.
        Assert.Equal(100, menu.GetXPCarta(120, 3));

        // 83 + 55 = 138 XP: 100 finishes level 1 and 38 carries into level 2, so this 3-star card
        // also needs 100 XP for level 1.
        Carta.CalcularNivelXpCartaTemp(alvo, xp + bonus);
        Assert.Equal(2, alvo.Nivel);
        Assert.Equal(38, alvo.Xp);
    }

    [Fact]
    public void BuscaDeFusao()
    {
        List<Carta> inventario = Lista_Cartas.GetInventoryInicial(Elemento.Fire);
        // The two starting fire cards fuse into Fire22 in either order, and the first card's first
        // recipe pairs it with Fire12.
        Assert.Equal("Fire22", Lista_Cartas.GetResultadoFusao(inventario[0], inventario[1]));
        Assert.Equal("Fire22", Lista_Cartas.GetResultadoFusao(inventario[1], inventario[0]));
        Assert.Equal("Fire12", Lista_Cartas.GetFusoes(inventario[0])[0].Nome2);

        // Two cards with no recipe between them give an empty string.
        Assert.Equal(string.Empty, Lista_Cartas.GetResultadoFusao(Nova("Fire11"), Nova("Water11")));
        // TestarCartaFusao is false for Fire13, which the card panel also shows as having no
        // fusions.
        Assert.False(Lista_Cartas.TestarCartaFusao(Nova("Fire13")));
    }

    [Fact]
    public void LootDosNomesDosItens()
    {
        string[] pack = { "carta_Nature26", "carta_Fire21", "carta_Water29", "carta_Dark23", "carta_Nature33", "carta_Fire31", "carta_Water39", "carta_Dark33" };
        // The first array becomes firstClear and the second becomes loot. pedra_Dark gets Tipo
        // pedra, and each card entry has quantity 1.
        Loot loot = new Loot(new[] { "gems", "gold", "pedra_Dark" }, pack);

        Assert.Equal("pedra", loot.firstClear[2].item.Tipo);
        Assert.Equal(1, loot.loot[7].quantidade);
        Carta carta = Lista_Itens_Script.GetItemCarta(loot.loot[1].item);
        Assert.Equal("Fire21", carta.Descricao);
        // A card made from an item gets as ID its index in Lista_Cartas.cartas.
        Assert.Equal(carta.ID, Lista_Cartas.cartas.IndexOf(Lista_Cartas.GetCartaPorNome("Fire21")));

        // A card name that is not in the list throws KeyNotFoundException while the Loot is being
        // built.
        Assert.Throws<KeyNotFoundException>(() => new Loot(new[] { "carta_Fire99" }, new string[0]));
    }

    static Lingua NovaLingua(int lingua)
    {
        // The language is saved before the component is created, and ativo is forced on to see
        // whether the component keeps it.
        PlayerPrefs.SetInt("lingua", lingua);
        return Cena.Criar<Lingua>("Lingua", null, l => l.ativo = true);
    }

    [Fact]
    public void LinguaRespondeNaLinguaGuardada()
    {
        // A settings file of its own, reloaded, so no language saved by another test is read here.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"));
        PlayerPrefs.Reload();

        Lingua pt = NovaLingua(1);
        Assert.Equal("Você Venceu", pt.GetString("youWon", "You Won"));
        Assert.Equal("Fallback", pt.GetString("noSuchKey", "Fallback"));

        // With language 0 the component ends with ativo false even though it was set, and every
        // key returns the default given.
        Lingua en = NovaLingua(0);
        Assert.False(en.ativo);
        Assert.Equal("Default", en.GetString("youWon", "Default"));
    }
}
