using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: registers the scenes, loads the first one, applies the touches and runs the
/// frames until nothing waits. The start and the tests drive the game through it.
/// </summary>
public static class Jogo
{
    static Dictionary<Text, string> textos = new Dictionary<Text, string>();
    static List<string> mudados = new List<string>();

    public static void Iniciar(string url)
    {
        Engine.Reset();
        PlayerPrefs.Reload();
        textos.Clear();
        mudados.Clear();
        Engine.AfterFrame = Coletar;
        Server_Script.url_base = url;
        Cenas.Registrar();
        SceneManager.LoadScene("LoadInicio");
        SceneManager.LoadSceneAsync("Splash");
        Engine.RunUntilIdle();
    }

    /// <summary>
    /// One touch: click, type, toggle, drag, tap, wait or load, as the README says.
    /// </summary>
    public static void Tocar(string linha)
    {
        string[] p = linha.Trim().Split(' ', 3);
        switch (p[0])
        {
            case "click": Clicar(Achar(p[1]), p[2]); break;
            case "type": Achar(p[1]).GetComponent<InputField>().text = p.Length > 2 ? p[2] : ""; break;
            case "toggle": Toggle t = Achar(p[1]).GetComponent<Toggle>(); t.isOn = !t.isOn; break;
            case "drag": Arrastar(Achar(p[1]), Achar(p[2])); break;
            case "tap": Input.Press(); break;
            case "wait": Engine.Wait(float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture)); break;
            case "load": SceneManager.LoadScene(p[1]); break;
            default: throw new ArgumentException("unknown touch: " + linha);
        }
        Engine.RunUntilIdle();
    }

    /// <summary>
    /// Each text that changed while it was shown, since the last call, as "object path: text".
    /// </summary>
    public static List<string> TextosMudados()
    {
        Coletar();
        List<string> linhas = mudados;
        mudados = new List<string>();
        return linhas;
    }

    static void Coletar()
    {
        foreach (Text t in Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Text>()))
        {
            string antes;
            if ((!textos.TryGetValue(t, out antes) || antes != t.text) && !string.IsNullOrEmpty(t.text))
            {
                mudados.Add(Caminho(t.gameObject) + ": " + t.text);
            }
            textos[t] = t.text;
        }
    }

    public static string Caminho(GameObject g)
    {
        return g.transform.parent == null ? g.name : Caminho(g.transform.parent.gameObject) + "/" + g.name;
    }

    /// <summary>
    /// An object by name, or by the end of its path ("Deck/Carta"); "#n" picks the n-th of several
    /// (from 0, in the order of the hierarchy), active ones first.
    /// </summary>
    public static GameObject Achar(string nome)
    {
        int n = 0;
        int i = nome.LastIndexOf('#');
        if (i > 0)
        {
            n = int.Parse(nome.Substring(i + 1));
            nome = nome.Substring(0, i);
        }
        List<GameObject> achados = Engine.Objects
            .Where(g => g.name == nome || Caminho(g).EndsWith("/" + nome))
            .OrderBy(g => g.activeInHierarchy ? 0 : 1).ToList();
        if (achados.Count <= n) throw new ArgumentException("no object " + nome);
        return achados[n];
    }

    /// <summary>
    /// A button's persistent call: the public method of a component on g, with its argument.
    /// </summary>
    static void Clicar(GameObject g, string chamada)
    {
        string[] p = chamada.Split(' ', 2);
        foreach (MonoBehaviour c in g.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == p[0] && x.GetParameters().Length == (p.Length > 1 ? 1 : 0));
            if (m != null)
            {
                object[] args = p.Length > 1 ? new[] { Convert.ChangeType(p[1], m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) } : new object[0];
                m.Invoke(c, args);
                return;
            }
        }
        throw new ArgumentException("no method " + chamada + " on " + g.name);
    }

    /// <summary>
    /// Pointer down on the card, a drag upwards through its scroll, and the release over the target.
    /// </summary>
    static void Arrastar(GameObject carta, GameObject alvo)
    {
        PointerEventData dados = new PointerEventData();
        Input.SetMouse(Vector3.zero, true);
        Enviar<IPointerDownHandler>(carta, h => h.OnPointerDown(dados));
        Enviar<IBeginDragHandler>(carta, h => h.OnBeginDrag(dados));
        Engine.Frame(1 / 30f);
        Input.SetMouse(new Vector3(0, 10, 0), true);
        Engine.Wait(0.2f);
        Enviar<IEndDragHandler>(carta, h => h.OnEndDrag(dados));
        Input.SetMouse(new Vector3(0, 10, 0), false);
        dados.pointerCurrentRaycast = new RaycastResult { gameObject = alvo };
        Enviar<IPointerUpHandler>(carta, h => h.OnPointerUp(dados));
    }

    // As Unity's event system: the first object from g upwards that has a handler gets the event.
    static void Enviar<T>(GameObject g, Action<T> acao)
    {
        for (Transform t = g.transform; t != null; t = t.parent)
        {
            T[] handlers = t.gameObject.GetComponents<T>();
            if (handlers.Length > 0)
            {
                foreach (T h in handlers) acao(h);
                return;
            }
        }
    }
}
