/*
 * Loads translated strings from CSVReader.grid into a static dictionary and picks the language,
 * both in Awake. Row 0 of the grid is skipped. In each later row, column 0 is the key and column
 * k+1 holds the text read for language value k. GetString returns that text only when ativo is
 * true and the key exists, and otherwise the caller's default. For English, Awake sets ativo
 * false, so every call returns the default string passed in.
 */
using UnityEngine;
using System.Collections.Generic;

public class Lingua : MonoBehaviour {

    public static Dictionary<string, string[]> Strings;

    public static Lingua lingua;

    public Language lang;

    public static string[,] grid;

    public bool ativo;
	// Use this for initialization
	void Awake ()
    {
        lingua = this;
        grid = CSVReader.grid;
        Strings = new Dictionary<string, string[]>();
        SetLingua();

        for (int i = 0; i < grid.GetUpperBound(0)-1; i++)
        {
            // values[j] is read from column j+1, so (int)lang chooses the grid column one to the
            // right of it.
            string[] valores = new string[grid.GetUpperBound(1)];

            for (int j = 0; j < grid.GetUpperBound(1) - 1; j++)
            {
                valores[j] = grid[i + 1, j + 1];
            }

           // Rows with a null key are skipped, and for a repeated key the first row is kept.
           if(grid[i + 1, 0] != null)
            {
                if (!Strings.ContainsKey(grid[i + 1, 0]))
                {
                    Strings.Add(grid[i + 1, 0], valores);
                }
            }
        }

        if(lang == Language.English)
        {
            ativo = false;
        }

    }

    public void SetLingua()
    {
        // A saved choice 0 to 3 maps to a language and any other number to English. Without a
        // saved choice the device's system language decides, falling back to English.
        if (PlayerPrefs.HasKey("lingua"))
        {
            int num = PlayerPrefs.GetInt("lingua");
            switch (num)
            {
                case 0:
                    lang = Language.English;
                    break;
                case 1:
                    lang = Language.Portuguese;
                    break;
                case 2:
                    lang = Language.Spanish;
                    break;
                case 3:
                    lang = Language.French;
                    break;
                default:
                    lang = Language.English;
                    break;
            }
        }
        else
        {
            if(Application.systemLanguage == SystemLanguage.Portuguese)
            {
                lang = Language.Portuguese;
            }else if(Application.systemLanguage == SystemLanguage.Spanish)
            {
                lang = Language.Spanish;
            }
            else if (Application.systemLanguage == SystemLanguage.French)
            {
                lang = Language.French;
            }
            else
            {
                lang = Language.English;
            }
        }
    }

    // Update is called once per frame
    void Update () {
	}

    public string GetString(string key, string str_default = "???")
    {
        // When ativo is false the table is never consulted, even for keys it contains.
        if (ativo)
        {
            if (Strings.ContainsKey(key))
            {
                return Strings[key][(int)lang];
            }
            else
            {
                return str_default;
            }
        }
        else
        {
            return str_default;
        }
    }
}
