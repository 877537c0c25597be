/*
 * Holds one step of a process: the key "<system>_descrip_<step>" and its localized text from the
 * Process_descrip sheet, which Refresh reloads.
 */
using UnityEngine;

public class PU {

    string system = string.Empty;
    int index_step = 1;
    string key = string.Empty;
    string description = string.Empty;

    public PU(string _system, int _istep)
    {
        index_step = _istep;
        system = _system;
        
        key = system + "_descrip_" + index_step;
        set_desc();
    }

    /// <summary>
    /// Changing the step leaves Key unchanged; the key is built only in the constructor.
    /// </summary>
    public int Index_Step
    {
        get { return index_step; }
        set { this.index_step = value; }
    }

    public string Key
    {
        get { return key; }
        set { key = value; }
    }

    public string Description
    {
        get { return description; }
        set { description = value; }
    }

    private void set_desc()
    {
        // A value containing "#!#" gives an empty description. Otherwise the text is formatted and
        // cut at the first "%", so "abc%def" becomes "abc", while a "%" at position 0 is kept.
        string aux = Language.Get(key, "Process_descrip");
        if (!aux.Contains("#!#"))
        {
            this.description = aux.ImportantCharactersFormat("00c2d4");
            int idx = description.IndexOf("%");
            if (idx > 0)
            {
                this.description = description.Remove(idx);
            }
        }
        else
        {
            this.description = string.Empty;
        }
    }

    public void Refresh()
    {
        set_desc();
    }
}
