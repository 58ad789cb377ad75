using System.Collections.Generic;
using UnityEngine;

static partial class Cenas
{
    // The collection panel, empty until the menu's collection button calls SetPainel. It stays
    // active: SetPainel starts a coroutine, which an inactive object can't.
    static partial void MenuColecao(GameObject menu)
    {
        Cena.Criar<Panel_Collection>("Panel_Collection", menu, p =>
        {
            p.cartas = new List<GameObject>();
            p.x_ini = -320;
            p.x_inc = 160;
            p.y_ini = 110;
            p.y_inc = 220;
            Cena.Preencher(p);
            p.content.SetParent(p.scroll.transform, false);
        });
    }
}
