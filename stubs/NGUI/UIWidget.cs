// Stand-in for NGUI's UIWidget: a widget that keeps its colour, alpha, depth, size, material and texture;
// nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField]
    protected Color mColor = Color.white;
    [SerializeField]
    protected int mDepth;
    [SerializeField]
    protected int mWidth = 100;
    [SerializeField]
    protected int mHeight = 100;
    [SerializeField]
    protected Material mMat;
    [SerializeField]
    protected Texture mTexture;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public Material material
    {
        get
        {
            // With no material set, this stub makes and keeps a new one, while NGUI's widget gives
            // null.
            if (mMat == null)
            {
                mMat = new Material();
            }
            return mMat;
        }
        set { mMat = value; }
    }

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}
