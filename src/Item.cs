using UnityEngine;

/// <summary>
/// Item definition. The icon comes either as a Sprite or as a Resources path that LoadIcone loads
/// later.
/// </summary>
public class Item
{

    public string Nome { get; set; }
    public string Descricao { get; set; }
    public Sprite Icone { get; set; }
    public Color Cor { get; set; }
    public string Tipo { get; set; }
    public string Icone_file_name { get; set; }


    public Item(string Nome, string Descricao, string icone_file_name, Color cor, string Tipo)
    {
        this.Nome = Nome;
        this.Descricao = Descricao;
        this.Cor = cor;
        this.Tipo = Tipo;
        this.Icone_file_name = icone_file_name;
    }

    public Item(string Nome, string Descricao, Sprite icone, Color cor, string tipo)
    {
        this.Nome = Nome;
        this.Descricao = Descricao;
        this.Cor = cor;
        this.Icone = icone;
        this.Tipo = tipo;
    }

    /// <summary>
    /// Loads from Resources again on every call when the item has a path; returns null when the path
    /// does not exist. An item built with a Sprite keeps it.
    /// </summary>
    public Sprite LoadIcone()
    {
        if (Icone_file_name != null)
        {
            Icone = Resources.Load<Sprite>(Icone_file_name);
        }
        return Icone;
    }


}
