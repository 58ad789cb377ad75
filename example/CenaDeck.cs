/*
 * Builds the Deck_Novo scene under its own root. Each array field of Deck_Menu2 is sized before
 * the menu's fields are filled, so every slot gets its own child. The filled children are then
 * moved under the panels they belong to, the filter toggles are wired, and the side panels are
 * hidden, all before the menu wakes.
 */
using UnityEngine;
using UnityEngine.UI;

static partial class Cenas
{
    // The deck scene: the account header, the deck menu with its tabs, slots, filters and
    // animations, and the main deck view, whose start starts the menu.
    static partial void DeckNovo()
    {
        GameObject cena = Cena.Objeto("Deck_Novo", null);
        // Four entries, so Preencher gives the header four stone texts.
        Cena.Criar<Panel_Conta_UI>("Panel_Conta", cena, p => p.txt_pedras = new Text[4]);
        // Passed both to the explicit Preencher and to Criar, so these fields stay null through
        // both fills.
        string[] deixar = { "panel_ativo", "carta_train", "carta_enhanceAnim" };
        Cena.Criar<Deck_Menu2>("Deck_Menu2", cena, m =>
        {
            m.toggle_elementos = new Toggle[Elementos.n_elementos];
            m.toggle_estrelas = new Toggle[5];
            m.pedras_enhance = new SpriteRenderer[1];
            m.parts_enhance = new ParticleSystem[1];
            // Sprite is not one of the UI types Preencher fills, so each element's stone is loaded
            // here.
            m.pedras = new Sprite[Elementos.n_elementos];
            for (int i = 0; i < m.pedras.Length; i++) m.pedras[i] = Elementos.elem.LoadPedra(i);
            // Built here before the fill, which then finds these fields set and leaves them.
            m.fusion_anim = Cena.Objeto("fusion_anim", m.gameObject);
            m.fusion_anim.AddComponent<Animator>();
            m.train_anim = Cena.Objeto("train_anim", m.gameObject);
            m.anim_train = m.train_anim.AddComponent<Animator>();
            // Filled here rather than left to Criar, because the moves below need the children to
            // exist; Criar's own fill later finds them set.
            Cena.Preencher(m, deixar);
            Cena.Sob(m.panel_deck, m.txt_Deck, m.txt_Forca, m.txt_Vida, m.txt_Dano, m.scroll_deck);
            Cena.Sob(m.panel_inventory, m.txt_Inventory, m.scroll_inventory, m.txt_noCards_inv);
            Cena.Sob(m.panel_upgrade, m.txt_Nivel_Carta, m.txt_Xp, m.txt_Xp_Extra, m.txt_Vida_Carta, m.txt_Dano_Carta,
                m.txt_Vida_Carta_Nova, m.txt_Dano_Carta_Nova, m.txt_custo_upgrade, m.scroll_upgrade_carta, m.scroll_upgrade_monte,
                m.barra_xp, m.btn_train, m.btn_clearTrain, m.drag_cards_upgrade.transform, m.drag_cards_upgradeMonte.transform);
            Cena.Sob(m.panel_fusion, m.scroll_fusion1, m.scroll_fusion2, m.scroll_fusion3, m.txt_custo_fusion, m.btn_fuse,
                m.drag_cards_fusion1.transform, m.drag_cards_fusion2.transform);
            Cena.Sob(m.panel_enchant, m.scroll_enchant, m.scroll_enchantFinal, m.txt_custo_pedras, m.txt_custo_enchant,
                m.txt_Vida_Enchant, m.txt_Dano_Enchant, m.txt_Valor_Enchant, m.txt_Vida_Enchant_Novo, m.txt_Dano_Enchant_Novo,
                m.txt_Valor_Enchant_Novo, m.img_Pedra, m.btn_enchant, m.drag_cards_enchant.transform);
            // A Toggle array is passed straight as the params Component array, by array
            // covariance.
            Cena.Sob(m.panel_filters, m.toggle_elementos);
            Cena.Sob(m.panel_filters, m.toggle_estrelas);
            Cena.Sob(m.fusion_anim, m.carta_fusion1_anim, m.carta_fusion2_anim, m.carta_fusion3_anim);
            Cena.Sob(m.train_anim, m.pos_Carta_Train_anim.transform, m.barra_xp_train_anim, m.txt_xp_train_anim);
            Cena.Sob(m.anim_enhance.gameObject, m.carta_enhance, m.pedras_enhance[0], m.parts_enhance[0], m.pos_Carta_Enhance_anim.transform);
            // The filter toggles call the menu with their index on every change (LimparFilter counts on it).
            for (int i = 0; i < m.toggle_elementos.Length; i++)
            {
                // Copies i because the listener runs later, when the single loop variable would
                // hold the array length.
                int e = i;
                m.toggle_elementos[i].onValueChanged.AddListener(b => m.AdicionarFilterElemento(e));
            }
            for (int i = 0; i < m.toggle_estrelas.Length; i++)
            {
                int e = i;
                m.toggle_estrelas[i].onValueChanged.AddListener(b => m.AdicionarFilterEstrela(e));
            }
            // Hidden before Criar activates the root; these children keep their own inactive flag.
            foreach (GameObject g in new[] { m.panel_upgrade, m.panel_fusion, m.panel_enchant, m.panel_filters, m.fusion_anim, m.train_anim, m.anim_enhance.gameObject })
            {
                g.SetActive(false);
            }
        }, deixar);
        // The main view's cards are shown, not dragged.
        Cena.Criar<Panel_DeckMain>("Panel_DeckMain", cena, p =>
        {
            // Filled first so that scroll_deck_main exists to be set.
            Cena.Preencher(p);
            p.scroll_deck_main.podeDrag = false;
        });
    }
}
