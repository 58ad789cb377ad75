using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What Unity's inspector does for a scene: objects with their components, and each unset UI field
/// given a child object of its own, named after the field.
/// </summary>
public static class Cena
{
    static readonly Type[] tiposUI = { typeof(Text), typeof(Image), typeof(Button), typeof(Toggle), typeof(InputField),
        typeof(ScrollRect), typeof(RectTransform), typeof(Transform), typeof(Animator), typeof(AudioSource),
        typeof(ParticleSystem), typeof(SpriteRenderer), typeof(GameObject), typeof(Scroll_Cartas) };

    /// <summary>
    /// A new object under pai with the component T, its UI fields filled, and then woken up (Awake).
    /// ajustar runs before the object wakes, for what the inspector would set on it; the fields named
    /// in deixar are left for the scripts to fill.
    /// </summary>
    public static T Criar<T>(string nome, GameObject pai, Action<T> ajustar = null, params string[] deixar) where T : Component
    {
        GameObject g = new GameObject(nome);
        g.SetActive(false);
        if (pai != null) g.transform.SetParent(pai.transform, false);
        T c = g.AddComponent<T>();
        ajustar?.Invoke(c);
        Preencher(c, deixar);
        g.SetActive(true);
        return c;
    }

    public static GameObject Objeto(string nome, GameObject pai)
    {
        GameObject g = new GameObject(nome);
        if (pai != null) g.transform.SetParent(pai.transform, false);
        return g;
    }

    /// <summary>
    /// Gives each unset UI field of c (and each unset entry of a UI array that has a size) a child.
    /// </summary>
    public static void Preencher(Component c, params string[] deixar)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (Array.IndexOf(deixar, f.Name) >= 0) continue;
            if (Array.IndexOf(tiposUI, f.FieldType) >= 0 && f.GetValue(c) == null)
            {
                f.SetValue(c, Filho(c.gameObject, f.Name, f.FieldType));
            }
            else if (f.FieldType.IsArray && Array.IndexOf(tiposUI, f.FieldType.GetElementType()) >= 0 && f.GetValue(c) is Array a)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    if (a.GetValue(i) == null) a.SetValue(Filho(c.gameObject, f.Name + i, f.FieldType.GetElementType()), i);
                }
            }
        }
    }

    static object Filho(GameObject pai, string nome, Type tipo)
    {
        if (tipo == typeof(Scroll_Cartas)) return Scroll(nome, pai);
        GameObject g = Objeto(nome, pai);
        if (tipo == typeof(GameObject)) return g;
        if (tipo == typeof(RectTransform) || tipo == typeof(Transform)) return g.transform;
        if (tipo == typeof(Button) || tipo == typeof(Toggle)) g.AddComponent<Image>();
        Component c = g.AddComponent(tipo);
        if (c is Selectable s) s.image = g.GetComponent<Image>();
        return c;
    }

    /// <summary>
    /// Puts the objects of the given components under pai, as the scene's hierarchy holds them.
    /// </summary>
    public static void Sob(GameObject pai, params Component[] cs)
    {
        foreach (Component c in cs) c.transform.SetParent(pai.transform, false);
    }

    /// <summary>
    /// A card scroll: its ScrollRect, the content that holds the cards, and the card prefabs.
    /// </summary>
    public static Scroll_Cartas Scroll(string nome, GameObject pai)
    {
        return Criar<Scroll_Cartas>(nome, pai, s =>
        {
            s.scroll = s.gameObject.AddComponent<ScrollRect>();
            s.CartaUI = UI_Manager.ui_manager.carta_prefab;
            s.Carta_Vazia = UI_Manager.ui_manager.carta_vazia_prefab;
            s.cartas_ui = new System.Collections.Generic.List<Carta_UI_Visual>();
        });
    }
}
