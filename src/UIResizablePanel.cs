/*
 * On start, sets the UIPanel's clip width from the screen aspect ratio, or from ShopCamera's
 * aspect when FreeResolutionMatching is set. It also moves a child named MercenaryGrid to a fixed
 * x for each ratio.
 */
using UnityEngine;

[RequireComponent (typeof(UIPanel))]
public class UIResizablePanel : MonoBehaviour
{
    public bool FreeResolutionMatching;

    public Camera ShopCamera;

	public float Width_16_9 = 800;
	public float Width_16_10 = 800;
	public float Width_4_3 = 510;

    public bool KeepStartPoint = true;

	// Use this for initialization
	void Start ()
	{
		float width = Width_16_9;
		// Ratios other than the three named keep Width_16_9.
		SCREEN_RATIO currentRatio = GameTools.GetScreenRation();
		if (currentRatio == SCREEN_RATIO.RATIO_4_3)
		{
			width = Width_4_3;
		}
		if (currentRatio == SCREEN_RATIO.RATIO_16_10)
		{
			width = Width_16_10;
		}
		if (currentRatio == SCREEN_RATIO.RATIO_16_9)
		{
			width = Width_16_9;
        }

        UIPanel panel = GetComponent<UIPanel>();

        if (FreeResolutionMatching == true)
        {
            // Scales a width of 1000 at 4:3 in proportion to the aspect; at 16:9 this gives 1000 ×
            // 1.778 / 1.333 ≈ 1333.
            width = 1000 * ShopCamera.aspect / (4.0f / 3.0f);
        }

        float newX = panel.clipRange.x;
        if (KeepStartPoint == true)
        {
            // Moves the clip center by half the extra width, so the left edge stays where a
            // Width_4_3 panel's would be; a width of 800 against 510 shifts it by 145.
            newX += (width - Width_4_3) / 2.0f;
        }

        panel.clipRange = new Vector4(newX, panel.clipRange.y, width, panel.clipRange.w);

		Transform MercenaryGrid = transform.Find("MercenaryGrid");
		if(MercenaryGrid != null)
		{
            ReplaceMercenaryGrid(MercenaryGrid, currentRatio);
		}

	}

	// Update is called once per frame
	void Update ()
	{
	
	}

    /// <summary>
    /// Any other ratio leaves the grid where it is.
    /// </summary>
    private void ReplaceMercenaryGrid(Transform mercGrid, SCREEN_RATIO screenRatio)
    {
        if (screenRatio == SCREEN_RATIO.RATIO_4_3)
        {
            mercGrid.transform.localPosition = new Vector3(-240, 35.5f, 0.0f);
        }
        if (screenRatio == SCREEN_RATIO.RATIO_16_10)
        {
            mercGrid.transform.localPosition = new Vector3(-300, 35.5f, 0.0f);
        }
        if (screenRatio == SCREEN_RATIO.RATIO_16_9)
        {
            mercGrid.transform.localPosition = new Vector3(-360, 35.5f, 0.0f);
        }
    }
}
