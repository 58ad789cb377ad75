/*
 * Builds a row of card UI objects under pos_cartas from a Carta list. The objects are created a
 * few per frame in a coroutine while the shared loading panel shows. Finalizar then sizes the
 * scroll content and raises Deck_Menu2 ready flags; on each list's first build, once the deck,
 * Deck_Main and inventory lists are all ready, it hides loading and opens the deck main panel.
 * While a drag is in progress, enough pointer movement hands the gesture from the scroll view to
 * the selected card. AtualizarPosicoes lays out again only the cards that are not filtered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Scroll_Cartas : MonoBehaviour , IBeginDragHandler, IEndDragHandler {


	public List<Carta> cartas;
	public List<Carta_UI_Visual> cartas_ui;


	public RectTransform content;
	public GameObject pos_cartas;
	public GameObject CartaUI;
	public GameObject Carta_Vazia;
	public float largura;

	public float x_inc = 120;
	public float x_inc_inicial = 120;
	public float x_inicial = 60;

	public Vector2 rato_temp;
	public Vector2 rato;

	public bool drag;

	public Carta_UI_Visual selec;

	public bool ativo = true;

	public ScrollRect scroll;
	public bool podeDrag = true;


	public string tipo;




	public float offset_drag;

	public int n_filtradas;

	public bool largura_fixa;

	public bool primeira = true;
	// Use this for initialization
	void Awake () {
		// Fixed in code, overriding any inspector value: the world-unit movement needed before a
		// card drag starts.
		offset_drag = 0.7f;

		// Keeps the configured spacing so the upgradeMonte compression in AtualizarPosicoes is
		// always derived from the original value, not the last compressed one.
		x_inc_inicial = x_inc;
		scroll = GetComponent<ScrollRect> ();
	}
	
	// Update is called once per frame
	void Update () {

		if (drag == true) {

			rato = Camera.main.ScreenToWorldPoint (Input.mousePosition);

			if (scroll.enabled && scroll.horizontal == true) {
				// More than 2 world units of sideways motion in a horizontal scroll means the user
				// is scrolling, so the card pickup is cancelled for this gesture.
				if (rato.x > rato_temp.x + 2 || rato.x < rato_temp.x - 2) {
					drag = false;
				}
			}


			// Vertical motion past offset_drag, or motion on either axis when scrolling isn't
			// horizontal, starts dragging the selected card if it is ready and not already
			// dragged; scrolling is disabled so the view stays still under it.
			if (rato.y > rato_temp.y + offset_drag || rato.y < rato_temp.y - offset_drag || (scroll.horizontal == false && (rato.x > rato_temp.x + offset_drag || rato.x < rato_temp.x - offset_drag))) {

				if (selec != null) {

					if (selec.drag == false) {


						if (selec.ready == true) {
							selec.Drag ();
							scroll.enabled = false;
						}
					}

				}


			}
		}

	}


	public void OnBeginDrag(PointerEventData data)
	{

		if (podeDrag == true) {

			drag = true;

			// Start point in world space that Update compares against each frame.
			rato_temp = Camera.main.ScreenToWorldPoint (Input.mousePosition);

		}



	}

	public void OnEndDrag(PointerEventData data)
	{
		

		drag = false;
	}












	//FUNÇÕES



	public void SetCartas(List<Carta> cartas, string tipo){

		this.tipo = tipo;
		


		this.cartas = cartas;



		// Stops a build still in progress so it can't keep adding cards from the previous list
		// after the clear.
		StopCoroutine ("InstanciarCartas");
		LimparCartas ();




        // Deck_Main always builds because it shows empty slots; any other empty list goes straight
        // to Finalizar so its ready flag is still set.
        if (cartas.Count > 0 || tipo == "Deck_Main")
        {
            CriarCartasUI();
        }

        else
        {
            Finalizar();
        }
	}

	public void CriarCartasUI(){

		StartCoroutine ("InstanciarCartas");


	}

    public IEnumerator InstanciarCartas()
    {
        Server_Script.server.Panel_Loading.SetActive(true);
        yield return new WaitForFixedUpdate();

        if (tipo == "Deck_Main") {

			// Fills every deck slot: with 3 cards and CartasDeckMax 5, indices 0–2 are cards and
			// 3–4 are empty placeholders.
			for(int i = 0; i < Conta.conta.CartasDeckMax;i++){

				if (i < cartas.Count) {
                    CriarCarta(i);

				} else {
                    CriarCartaVazia(i);
				}

                Server_Script.server.Panel_Loading.SetActive(true);

                // Yields after indices 0, 3, 6…, spreading creation at about three cards per
                // frame.
                if (i % 3 == 0)
                {
                    yield return new WaitForEndOfFrame();
                }

            }
				

		} else {
			for(int i = 0; i < cartas.Count;i++){

				CriarCarta (i);

                Server_Script.server.Panel_Loading.SetActive(true);

                if (i % 3 == 0)
                {
                    yield return new WaitForEndOfFrame();
                }
            }

		}
        




        Finalizar();


    }


	public void Finalizar(){



		if (largura_fixa == false) {
			largura = content.rect.width;

		}

		// upgradeMonte keeps the measured width, because AtualizarPosicoes compresses its spacing
		// instead.
		if (tipo != "upgradeMonte" && largura_fixa == false) {

			AjustarLargura ();

		}

        // Later rebuilds hide loading at once; a first build waits below until all three lists are
        // ready.
        if (primeira == false)
        {
            Server_Script.server.Panel_Loading.SetActive(false);
        }

        
        if (Deck_Menu2.deck_menu.iniciado == true && tipo != "enchant_Final") {

			Deck_Menu2.deck_menu.Atualizar(true);
		}
        
        
        

		if (tipo == "deck") {
            Deck_Menu2.deck_menu.ready_deck = true;


        }

        if (tipo == "Deck_Main")
        {
            Deck_Menu2.deck_menu.ready_deck_main = true;


        }

        if (tipo == "inventory") {
			Deck_Menu2.deck_menu.ready_inventory = true;
		}

        

        if (primeira == true)
        {
            if (Deck_Menu2.deck_menu.ready_deck && Deck_Menu2.deck_menu.ready_deck_main && Deck_Menu2.deck_menu.ready_inventory)
            {
                Server_Script.server.Panel_Loading.SetActive(false);

                Panel_DeckMain.deckMain.DeckMain();

            }

            primeira = false;
        }


    }



	public void CriarCarta(int i){

		GameObject carta = Instantiate (CartaUI, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;


		carta.transform.SetParent (pos_cartas.transform, false);


		// With defaults, index 2 sits at 60 + 2·120 = 300.
		carta.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (x_inicial + (i * x_inc), 0, 0);


		Carta_UI_Visual c = carta.GetComponentInChildren<Carta_UI_Visual> ();



		c.SetCartaVisual (cartas[i], false, true,	tipo, tipo, true);


		c.scroll = this;

		cartas_ui.Add (c);



		Carta_UI cartaUI_temp = carta.GetComponent<Carta_UI>();

		cartaUI_temp.events.enabled = false;

		c.anim.Play ("idle");

		if (cartaUI_temp != null) {

			Destroy (cartaUI_temp);

		}

		if (tipo == "enchant_Final") {

			c.anim.Play ("enchantFinal", 0, 0.0f);


		}

        if (tipo == "deck") {

            c.carta.deck = true;


        }

        // Runs after the deck check, so a fusion3 visual ends with deck false even in a deck list.
        if (c.tipo == "fusion3")
        {

            c.carta.deck = false;


        }

    }




	public void CriarCartaVazia(int i){

		GameObject carta = Instantiate (Carta_Vazia, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;


		carta.transform.SetParent (pos_cartas.transform, false);


		carta.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (x_inicial + (i * x_inc), 0, 0);


		CartaVazia c = carta.GetComponent<CartaVazia>();

			c.SetCarta (i, true);
	}



	public void AtualizarPosicoes(bool instant){





		if (tipo == "upgradeMonte") {

			if (cartas_ui.Count > 2) {
				// One unit less per card beyond two, floored at 2: with spacing 120, 10 cards give
				// 112 and 130 cards give 2.
				x_inc = x_inc_inicial - (cartas_ui.Count - 2);

				if (x_inc <= 2) {

					x_inc = 2;
				}
			}
		}


				// v goes down by one for each hidden card, shifting later visible cards left. If
				// card 1 is filtered, card 2 takes slot 1 at 60 + 120 = 180.
				int v = 0;
				n_filtradas = 0;
								for (int i = 0; i < cartas_ui.Count; i++) {


										if (cartas_ui [i].filtrada == false) {

											cartas_ui [i].rect.gameObject.SetActive (true);

											if (instant == false) {
												cartas_ui [i].Mover (new Vector3 (x_inicial + ((i + v) * x_inc), 0, 0), true);
											} else {
												// Stops a running move and marks the card ready, so
												// an unfinished animation can't overwrite the
												// snapped position.
												cartas_ui [i].StopCoroutine ("MoverPara");
												cartas_ui [i].ready = true;
												cartas_ui [i].rect.anchoredPosition = new Vector3 (x_inicial + ((i + v) * x_inc), 0, 0);

											}

												
											cartas_ui[i].AjustarTamanho();
										} else {

											n_filtradas += 1;

												cartas_ui [i].rect.gameObject.SetActive (false);
												v -= 1;
										}
									
								}

		if (largura_fixa == false) {
			AjustarLargura ();
		}

	}


	public void AjustarLargura(){

		// Width covers only visible children. With defaults, 5 children and 1 filtered give 60 +
		// 4·126 = 564. n_filtradas comes from the last AtualizarPosicoes.
		content.sizeDelta = new Vector2 (x_inicial + (pos_cartas.transform.childCount - n_filtradas) * (x_inc + 6f), content.sizeDelta.y) ;



	}



	public void LimparCartas(){


		foreach (Transform t in pos_cartas.transform) {

			Destroy (t.gameObject);

		}
		// Destroy is deferred to the end of the frame, so detaching makes childCount zero right
		// away. Without it, widths computed and cards added in the same frame would still count
		// the old ones.
		pos_cartas.transform.DetachChildren ();




		cartas_ui.Clear ();

	}

}
