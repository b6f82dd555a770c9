// Stand-in for NGUI's UIButtonColor: the colours of a button's target widget.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;
    protected Color mDefaultColor;
    protected bool mInitDone;

    public Color defaultColor
    {
        get
        {
            Init();
            return mDefaultColor;
        }
        set
        {
            Init();
            mDefaultColor = value;
        }
    }

    void Awake()
    {
        Init();
    }

    protected UIWidget TargetWidget
    {
        get { return (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UIWidget>(); }
    }

    protected void Init()
    {
        if (mInitDone)
        {
            return;
        }
        mInitDone = true;
        UIWidget widget = TargetWidget;
        // No widget gives white here; NGUI's Init would try a renderer's or light's colour, else
        // disable the button.
        mDefaultColor = widget != null ? widget.color : Color.white;
    }
}
