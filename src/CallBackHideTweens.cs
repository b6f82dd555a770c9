/*
 * Click handler that hands the assigned panel viewer to the panel manager's tween call.
 */
using UnityEngine;

public class CallBackHideTweens : MonoBehaviour
{
    public UIPanelManager m_panelManager ;
    public GameObject panelViewer;

    public void OnClick()
    {
        m_panelManager.CallUITweens(panelViewer);
    }
}
