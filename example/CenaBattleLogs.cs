using UnityEngine;

public static partial class Cenas
{
    // The arena, which brings the battle logs when the Menu opens, and the battle-log list with its row.
    static partial void MenuBattleLogs(GameObject menu)
    {
        Cena.Criar<Arena_Script>("Arena", menu);
        Sprite Blank() => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        Panel_BattleLogs p = Cena.Criar<Panel_BattleLogs>("Panel_BattleLogs", menu, b =>
        {
            b.verde = Color.green;
            b.vermelho = Color.red;
            b.sprite_verde = Blank();
            b.sprite_vermelho = Blank();
            b.prefab_battleLog = Cena.Criar<Panel_BattleLog>("BattleLog", prefabs).gameObject;
        });
        p.txt_noExist.text = "No battles yet.";
        p.txt_noExist.gameObject.SetActive(false);
    }
}
