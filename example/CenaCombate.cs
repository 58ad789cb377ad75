/*
 * Builds the Combate scene: a fight root with its two players and a reward picker holding three
 * reward slots. It also builds the Menu's stage list, with one text per stage. The Hit effect
 * prefab is shared across loads.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Cenas
{
    /// <summary>
    /// Built on the first Combate load and kept afterwards, since its parent prefabs lives under
    /// the persistent holder.
    /// </summary>
    static GameObject hit;

    static partial void Combate()
    {
        if (hit == null)
        {
            hit = Cena.Criar<Part_destroy>("Hit", prefabs, p =>
            {
                p.destruir = true;
                p.gameObject.AddComponent<ParticleSystem>();
            }).gameObject;
        }
        // global:: names the component type, not the Combate method of this class.
        global::Combate combate = Cena.Criar<global::Combate>("Combate", null, c =>
        {
            c.efeito_hit = hit;
            c.jogador = Cena.Criar<JogadorCombate>("Jogador", c.gameObject);
            c.inimigo = Cena.Criar<JogadorCombate>("Inimigo", c.gameObject);
            c.panel_pick = Cena.Criar<Panel_PickRewards>("Panel_PickRewards", c.gameObject, p =>
            {
                p.custo_gems = 20;
                p.itens = new Item_Reward_Script[3];
                for (int i = 0; i < 3; i++)
                {
                    int id = i;
                    p.itens[i] = Cena.Criar<Item_Reward_Script>("Reward" + i, p.gameObject, r =>
                    {
                        r.id = id;
                        r.panel = p;
                        r.gameObject.AddComponent<Button>();
                        r.anim = r.gameObject.AddComponent<Animator>();
                        r.anim.AddEvent("botoes", 0.5f, "AtivarBotoes");
                    });
                }
            });
        });
        // Criar has already woken the picker, so it is hidden only now.
        combate.panel_pick.gameObject.SetActive(false);
    }

    static partial void MenuStages(GameObject menu)
    {
        GameObject painel = Cena.Objeto("Panel_Stages", menu);
        // One text per enemy, named Stage0, Stage1 and so on, showing that stage's name.
        for (int i = 0; i < Lista_Stages.lista_stages.inimigos.Count; i++)
        {
            Cena.Objeto("Stage" + i, painel).AddComponent<Text>().text = Lista_Stages.lista_stages.inimigos[i].Nome;
        }
    }
}
