using UnityEngine;

/// <summary>
/// The root of the opened shop, with its grey backdrop.
/// </summary>
public class ShopRootUI : MonoBehaviour
{
    public GameObject Grey;
}
