// Stand-in for NGUI's UISprite: a widget showing one sprite of an atlas.
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField]
    protected UIAtlas mAtlas;
    [SerializeField]
    protected string mSpriteName = string.Empty;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public UIAtlas.Sprite GetAtlasSprite()
    {
        return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
    }
}
