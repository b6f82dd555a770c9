// Stand-in for NGUI's UILabel: a widget that keeps its text and effect colour.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField]
    protected string mText = string.Empty;
    [SerializeField]
    protected Color mEffectColor = Color.black;

    public string text
    {
        get { return mText; }
        set { mText = value; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }
}
