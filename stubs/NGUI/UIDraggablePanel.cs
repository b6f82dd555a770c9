// Stand-in for NGUI's UIDraggablePanel: a panel the player drags while the component is enabled.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
}
