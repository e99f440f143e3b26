/*
 * Describes one battle effect as an enum name plus parallel arrays of numbers and optional text
 * parameters. It converts effects to and from a '#'-separated string. StringToEffect fills values
 * from the string and puts any non-numeric parameter in strings at the same index. EffectToString
 * writes them back in the same order. CloneEffect and SameArray support copying and comparing
 * effects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GameDefine;
using UnityEngine;
[Serializable]
public class Effect  
{
    public Model.EffectName name;
    public float[] values;
    public string[] strings;

    /// <summary>
    /// Text parameters expected in place of a number; other text is still kept but logs a warning.
    /// </summary>
    private static List<string> propertyString = new List<string>() 
    { 
        "atk",
        "def",
        "spd",
        "hp",
        "hpMax",
        "mpMax",
        "acc",
        "drains",
        "eva",
        "aTime",
        "defR",
        "resheal",
        "resphy",
        "resfire",
        "reswater",
        "resmagic",
        "hpLossR",
    };


    /// <summary>
    /// Makes new arrays with the same elements, so edits to the copy do not touch the source; null
    /// arrays stay null.
    /// </summary>
    public static Effect CloneEffect(Effect effect)
    {
        Effect newEffect = new Effect();
        newEffect.name = effect.name;

        if (effect.values != null)
        {
            float[] cloneValues = new float[effect.values.Length];
            for (int i = 0; i < cloneValues.Length; i++)
            {
                cloneValues[i] = effect.values[i];
            }
            newEffect.values = cloneValues;
        }

        if (effect.strings != null)
        {
            string[] cloneStrings = new string[effect.strings.Length];
            for (int i = 0; i < cloneStrings.Length; i++)
            {
                cloneStrings[i] = effect.strings[i];
            }
            newEffect.strings = cloneStrings;
        }

        return newEffect;
    }

    /// <summary>
    /// Two nulls count as equal and one null does not; otherwise the lengths and each element's
    /// Equals must match.
    /// </summary>
    public bool SameArray<T>(IList<T> a1, IList<T> a2) where T : IComparable
    {
        if (a1 == null && a2 != null || a2 == null && a1 != null)
        {
            return false;
        }
        if (a1 == null && a2 == null)
        {
            return true;
        }
        if (a1.Count != a2.Count)
        {
            return false;
        }

        for (int i = 0; i < a1.Count; i++)
        {
            if (!a1[i].Equals(a2[i]))
            {
                return false;
            }
        }

        return true;
    }

    public bool ExistValue(int index)
    {
        if (values == null) 
        {
            return false;
        }

        return values.Length > index;
    }

    public bool ExistString(int index)
    {
        if (strings == null)
        {
            return false;
        }

        // Also requires a non-empty string at that index.
        return strings.Length > index && !string.IsNullOrEmpty(strings[index]);

    }

    public string EffectToString()
    {
        // Writes each value index, using its string when strings has a non-empty entry there. For
        // example, values {5, 0} with strings {null, "atk"} give the name followed by #5#atk.
        // values must be set, and strings, when present, must be at least as long.
        string style = name.ToString();

        for (int i = 0; i < values.Length; i++)
        {
            if (strings != null)
            {
                style += @"#" + (string.IsNullOrEmpty(strings[i]) ? values[i].ToString(CultureInfo.InvariantCulture) : strings[i]);
            }
            else
            {
                style += @"#" + values[i].ToString(CultureInfo.InvariantCulture);
            }
        }

        return style;
    }

    public void StringToEffect(string effectString)
    {
        string[] strs = effectString.Split(new char[] {'#'});

        name = EnumParse<Model.EffectName>(strs[0]);

        // Everything after the name is a parameter, so a string with two '#' separators gives two
        // parameters.
        int length = strs.Length - 1;
        values = new float[length];
        for (int i = 0; i < length; i++)
        {//old csv code: not all array length equal each else, so add try catch code
            try
            {
                // A part that fails to parse leaves its value at 0. An empty part is skipped; any
                // other part is kept in strings at the same index, and strings is created on the
                // first such part.
                values[i] = float.Parse(strs[1 + i], CultureInfo.InvariantCulture);
            }
            catch
            {
                if (string.IsNullOrEmpty(strs[1 + i]))
                {
                    continue;
                }

                if (strings == null)
                {
                    strings = new string[length];
                }

                strings[i] = strs[1 + i];

                if (!propertyString.Contains(strings[i]))
                {
                    Debug.LogWarning(strings[i] + ": Effect string can't covert to float! Check Csv Files now!\n" + effectString);
                }
            }
        }
    }

    T EnumParse<T>(string value)//self define covert to value method
    {
        // Enum.Parse throws when the text matches no member.
        return (T)Enum.Parse(typeof(T), value);
    }
}
