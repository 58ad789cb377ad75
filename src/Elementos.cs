/*
 * Holds the static element names and each element's colour and stone sprite. Index i in every
 * array is the Elemento value i.
 */
using UnityEngine;

/// <summary>
/// The four elements that cards have: names, colours and stone art.
/// </summary>
public class Elementos : MonoBehaviour
{
    public static Elementos elem;
    public static int n_elementos = 4;
    public static string[] nomes_elementos = { "Fire", "Water", "Nature", "Dark" };

    public Color[] cor_elementos;

    void Awake()
    {
        elem = this;
        // When no colours are set on the component, four defaults are filled in, in element order.
        if (cor_elementos == null || cor_elementos.Length == 0)
        {
            cor_elementos = new Color[] { new Color(1f, 0.2f, 0.2f), new Color(0.2f, 0.5f, 1f), new Color(0.3f, 0.9f, 0.3f), new Color(0.6f, 0.3f, 0.8f) };
        }
    }

    public static Elemento GetElementoPorNumero(int i)
    {
        return (Elemento)i;
    }

    public Sprite LoadPedra(int elemento)
    {
        // An index outside 0 to 3 throws, because the names array has only four entries.
        return Resources.Load<Sprite>("Pedras/" + nomes_elementos[elemento]);
    }
}
