// Stand-in for NGUI's UIRoot: the UI's root with its fixed virtual height.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}
