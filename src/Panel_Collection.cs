/*
 * Shows the full card catalogue in a scrollable grid. Iniciar builds the display order: all cards
 * grouped Fire, Water, Nature, Dark, each group sorted by ascending strength. SetPainel resets the
 * grid cursor and the "owned / total" count, then starts a coroutine that places one item per
 * entry. An owned card appears as a real card visual and any other entry as an empty placeholder.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class Panel_Collection : MonoBehaviour
{

    public Text txt_cards;
    public RectTransform content;
    public ScrollRect scroll;

    public List<GameObject> cartas;

    /// <summary>
    /// Grid cursor: x and y hold the position of the next item and are reset from x_ini and y_ini
    /// by Iniciar.
    /// </summary>
    public int x_ini, y_ini, x_inc, y_inc, x, y;
    /// <summary>
    /// Card IDs in display order; each ID is later used directly as an index into colection and
    /// Lista_Cartas.cartas.
    /// </summary>
    public List<int> ordem_cartas;

    public List<Carta> lista_cartas_fire;
    public List<Carta> lista_cartas_water;
    public List<Carta> lista_cartas_nature;
    public List<Carta> lista_cartas_dark;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Iniciar()
    {
        x = x_ini;
        y = y_ini;

        ordem_cartas = new List<int>();

        lista_cartas_fire = Lista_Cartas.cartas.FindAll(c => c.Elemento == Elemento.Fire);
        lista_cartas_fire = lista_cartas_fire.OrderBy(c => c.CalcularForcaCarta(c)).ToList();
        lista_cartas_water = Lista_Cartas.cartas.FindAll(c => c.Elemento == Elemento.Water);
        lista_cartas_water = lista_cartas_water.OrderBy(c => c.CalcularForcaCarta(c)).ToList();
        lista_cartas_nature = Lista_Cartas.cartas.FindAll(c => c.Elemento == Elemento.Nature);
        lista_cartas_nature = lista_cartas_nature.OrderBy(c => c.CalcularForcaCarta(c)).ToList();
        lista_cartas_dark = Lista_Cartas.cartas.FindAll(c => c.Elemento == Elemento.Dark);
        lista_cartas_dark = lista_cartas_dark.OrderBy(c => c.CalcularForcaCarta(c)).ToList();

        for (int i = 0; i < lista_cartas_fire.Count; i++)
        {
            ordem_cartas.Add(lista_cartas_fire[i].ID);
        }
        for (int i = 0; i < lista_cartas_water.Count; i++)
        {
            ordem_cartas.Add(lista_cartas_water[i].ID);
        }
        for (int i = 0; i < lista_cartas_nature.Count; i++)
        {
            ordem_cartas.Add(lista_cartas_nature[i].ID);
        }
        for (int i = 0; i < lista_cartas_dark.Count; i++)
        {
            ordem_cartas.Add(lista_cartas_dark[i].ID);
        }
    }//---------------end iniciar-------------

    public void SetPainel()
    {
        Iniciar();

        scroll.horizontalNormalizedPosition = 0;

        // catalogados sums the collection values over all cards and is shown against the total
        // card count.
        int qte = Lista_Cartas.cartas.Count;
        int catalogados = 0;
        for (int i = 0; i < Lista_Cartas.cartas.Count; i++)
        {
            catalogados += Conta.conta.colection[i];
        }

        txt_cards.text = catalogados + " / " + qte + " " + Lingua.lingua.GetString("cards", "cards");

        InstanciarCartas();
    }//-------fim set painel

    public void InstanciarCartas()
    {
        foreach (Transform t in content.transform)
        {
            Destroy(t.gameObject);
        }

        cartas.Clear();

        StopCoroutine("InstanciarCards");
        StartCoroutine("InstanciarCards");
    }

    private IEnumerator InstanciarCards()
    {
        Server_Script.server.Loading(true);

        yield return new WaitForFixedUpdate();



        for (int i = 0; i < ordem_cartas.Count; i++)
        {
            // Items fill columns of two: even indices step x right by x_inc and reset y, odd ones
            // drop y by y_inc. With x_ini 0 and x_inc 200, items 0 and 1 share x = 200 and item 2
            // starts x = 400.
            if (i % 2 == 0)
            {
                x += x_inc;
                y = y_ini;
            }
            else
            {
                y -= y_inc;
            }

            InstanciarCarta(ordem_cartas[i]);

            // A frame is yielded after items 0, 3, 6 and so on, so a large catalogue is built over
            // several frames under the loading overlay.
            if (i % 3 == 0)
                yield return new WaitForEndOfFrame();
        }

        Server_Script.server.Loading(false);
    }

    public void InstanciarCarta(int i)
    {
        // A collection value of 1 gets the real card with its input component removed; any other
        // value gets the empty-card prefab with the card index.
        if (Conta.conta.colection[i] == 1)
        {
            GameObject carta = Instantiate(UI_Manager.ui_manager.carta_prefab);
            carta.transform.SetParent(content, false);
            carta.GetComponent<RectTransform>().anchoredPosition = new Vector3(x, y, 0);

            Carta_UI c = carta.GetComponent<Carta_UI>();
            c.DesativarEventos(true);
            if (c != null)
            {
                Destroy(c);
            }
            Carta_UI_Visual c2 = carta.GetComponentInChildren<Carta_UI_Visual>();
            c2.SetCartaVisual(new Carta(Lista_Cartas.cartas[i]), false, true, "colection", "colection", true);

            cartas.Add(carta);
        }
        else
        {
            GameObject carta = Instantiate(UI_Manager.ui_manager.carta_vazia_prefab);
            carta.transform.SetParent(content, false);
            carta.GetComponent<RectTransform>().anchoredPosition = new Vector3(x, y, 0);
            carta.GetComponent<CartaVazia>().SetCarta(i, false);

            cartas.Add(carta);
        }
    }
}
