// Stand-in for NGUI (Localization): reads Resources/Localization.csv (KEY, then a column per language) on first use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string[]> table;
    static string[] languages;
    static int column;
    static string current;

    public static string[] knownLanguages
    {
        get { Load(); return languages; }
    }

    // Setting it switches the column, stores it in PlayerPrefs "Language" and sends OnLocalize.
    public static string language
    {
        get { Load(); return current; }
        set
        {
            Load();
            int i = Array.IndexOf(languages, value);
            if (i < 0 || value == current) return;
            column = i;
            current = value;
            PlayerPrefs.SetString("Language", value);
            StandIn.Broadcast("OnLocalize");
        }
    }

    public static string Get(string key)
    {
        Load();
        string[] row;
        if (table.TryGetValue(key, out row) && column < row.Length && row[column] != "") return row[column];
        return key;
    }

    public static string Format(string key, params object[] args)
    {
        return string.Format(Get(key), args);
    }

    static void Load()
    {
        if (table != null) return;
        table = new Dictionary<string, string[]>();
        // NGUI loads its table through Resources as a text asset; this reads Localization.csv from
        // a Resources folder beside the program, and a missing file throws.
        List<string[]> rows = Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.csv")));
        languages = rows[0].Skip(1).ToArray();
        for (int r = 1; r < rows.Count; r++)
        {
            if (rows[r][0] != "") table[rows[r][0]] = rows[r].Skip(1).ToArray();
        }
        current = PlayerPrefs.GetString("Language", languages[0]);
        column = Array.IndexOf(languages, current);
        if (column < 0)
        {
            column = 0;
            current = languages[0];
        }
    }

    // Csv rows; a quoted field may hold commas, line breaks and doubled quotes.
    static List<string[]> Parse(string text)
    {
        List<string[]> rows = new List<string[]>();
        List<string> fields = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',')
            {
                fields.Add(field.ToString());
                field.Clear();
            }
            else if (c == '\n')
            {
                fields.Add(field.ToString());
                field.Clear();
                rows.Add(fields.ToArray());
                fields.Clear();
            }
            else if (c != '\r') field.Append(c);
        }
        if (field.Length > 0 || fields.Count > 0)
        {
            fields.Add(field.ToString());
            rows.Add(fields.ToArray());
        }
        return rows;
    }
}
