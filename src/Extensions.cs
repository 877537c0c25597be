using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>Extension methods <c>Extensions</c> used all over the application</summary>
public static class Extensions
{
    #region Transform extensions
    /// <summary>
    /// Finds a child of any depth by its exact name (depth-first)
    /// </summary>
    /// <param name="parent">the transform where to look</param>
    /// <param name="name">name of the child</param>
    /// <returns>the child found, or what <c>FindChild</c> gives when there is none</returns>
    public static Transform FindChildByName(this Transform parent, string name)
    {
        Transform found = findDepthFirst(parent, name);
        if (found != null)
            return found;
        return parent.FindChild(name);
    }

    /// <summary>
    /// Finds the children whose names start with a text (those inside them are not looked at),
    /// in name order
    /// </summary>
    /// <param name="parent">the transform where to look</param>
    /// <param name="start">start of the names</param>
    /// <returns>list of children</returns>
    public static List<Transform> FindChildsStartingWith(this Transform parent, string start)
    {
        List<Transform> result = new List<Transform>();
        collect(parent, name => name.StartsWith(start, System.StringComparison.Ordinal), result);
        result.Sort(compareByName);
        return result;
    }

    /// <summary>
    /// Finds the children whose names contain a text (those inside them are not looked at),
    /// in name order
    /// </summary>
    /// <param name="parent">the transform where to look</param>
    /// <param name="text">text that the names contain</param>
    /// <returns>list of children</returns>
    public static List<Transform> FindChildsContains(this Transform parent, string text)
    {
        List<Transform> result = new List<Transform>();
        collect(parent, name => name.Contains(text), result);
        result.Sort(compareByName);
        return result;
    }
    #endregion

    #region String extensions
    /// <summary>
    /// Colours the important words of a text: those that the language data marks between
    /// asterisks (<c>*word*</c> becomes <c>[color]word[-]</c>, NGUI colour mark-up)
    /// </summary>
    /// <param name="text">the text</param>
    /// <param name="color">colour in hexadecimal (e.g. "00c2d4")</param>
    /// <returns>the formatted text</returns>
    public static string ImportantCharactersFormat(this string text, string color)
    {
        if (string.IsNullOrEmpty(text))
            return text;

        StringBuilder sb = new StringBuilder();
        bool open = false;
        int lastMark = text.LastIndexOf('*');
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (c != '*')
            {
                sb.Append(c);
            }
            else if (open)
            {
                sb.Append("[-]");
                open = false;
            }
            else if (i < lastMark)
            {
                sb.Append('[').Append(color).Append(']');
                open = true;
            }
            else
            {
                sb.Append(c); // an asterisk without its pair
            }
        }
        return sb.ToString();
    }
    #endregion

    #region Helper methods
    private static Transform findDepthFirst(Transform parent, string name)
    {
        foreach (Transform child in parent)
        {
            if (child.name == name)
                return child;
            Transform found = findDepthFirst(child, name);
            if (found != null)
                return found;
        }
        return null;
    }

    private static void collect(Transform parent, System.Func<string, bool> match, List<Transform> result)
    {
        foreach (Transform child in parent)
        {
            if (match(child.name))
                result.Add(child);
            else
                collect(child, match, result);
        }
    }

    // Name order, numbers compared by value ("point2" before "point10")
    private static int compareByName(Transform a, Transform b)
    {
        string x = a.name, y = b.name;
        int i = 0, j = 0;
        while (i < x.Length && j < y.Length)
        {
            if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
            {
                int si = i, sj = j;
                while (i < x.Length && char.IsDigit(x[i])) i++;
                while (j < y.Length && char.IsDigit(y[j])) j++;
                string nx = x.Substring(si, i - si).TrimStart('0');
                string ny = y.Substring(sj, j - sj).TrimStart('0');
                if (nx.Length != ny.Length)
                    return nx.Length.CompareTo(ny.Length);
                int cmp = string.CompareOrdinal(nx, ny);
                if (cmp != 0)
                    return cmp;
            }
            else
            {
                if (x[i] != y[j])
                    return x[i].CompareTo(y[j]);
                i++;
                j++;
            }
        }
        return (x.Length - i).CompareTo(y.Length - j);
    }
    #endregion
}
