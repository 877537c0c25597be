// Stand-in for ArabianThingie, the right-to-left text fixer of NGUI labels. NGUI draws left to right, so the
// real fixer reorders Arabic text for it; the player's screen is a terminal that lays out right-to-left text
// itself, so here the fix lays the label out right-to-left and leaves its text as it is.
using UnityEngine;

public class ArabianThingie : MonoBehaviour
{
    /// <summary>Whether the label has been laid out right-to-left.</summary>
    public bool isFixed { get; private set; }

    public void ForceFix()
    {
        UILabel label = GetComponent<UILabel>();
        label.alignment = NGUIText.Alignment.Right;
        isFixed = true;
    }
}
