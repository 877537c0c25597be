using System.Collections.Generic;
using UnityEngine;

/// <summary>Extension methods <c>Extensions</c> used all over the application</summary>
public static class Extensions
{
    #region Transform extensions
    /// <summary>A child of any depth by its exact name (depth-first), else what <c>FindChild</c> gives</summary>
    public static Transform FindChildByName(this Transform parent, string name)
    {
        Transform found = findDepthFirst(parent, name);
        return found != null ? found : parent.FindChild(name);
    }

    /// <summary>The children whose names start with a text, in name order</summary>
    public static List<Transform> FindChildsStartingWith(this Transform parent, string start)
    {
        return collect(parent, name => name.StartsWith(start, System.StringComparison.Ordinal));
    }

    /// <summary>The children whose names contain a text, in name order</summary>
    public static List<Transform> FindChildsContains(this Transform parent, string text)
    {
        return collect(parent, name => name.Contains(text));
    }

    /// <summary>A child of any depth by its exact name (depth-first), or null</summary>
    public static Transform findDepthFirst(Transform parent, string name)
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
    #endregion

    #region String extensions
    /// <summary>Colours the words that the language data marks between asterisks (NGUI colour mark-up)</summary>
    public static string ImportantCharactersFormat(this string text, string color)
    {
        string[] parts = text.Split('*');
        for (int i = 1; i < parts.Length; i += 2)
            parts[i] = "[" + color + "]" + parts[i] + "[-]";
        return string.Concat(parts);
    }
    #endregion

    #region Helper methods
    // Those that match, and below those that do not
    private static List<Transform> collect(Transform parent, System.Func<string, bool> match)
    {
        List<Transform> result = new List<Transform>();
        foreach (Transform child in parent)
        {
            if (match(child.name))
                result.Add(child);
            else
                result.AddRange(collect(child, match));
        }
        result.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return result;
    }
    #endregion
}
