using System;
using UnityEngine;

/// <summary>
/// The "not enough currency" popup (prefab Shop/OpenShopCurrencyPack): refused, or validated to open the
/// currency shop. The shop sells nothing here: there is no billing.
/// </summary>
public class OpenShopCurencyPage : MonoBehaviour
{
    public Action RefuseAction;
    public Action ValidateAction;
    public int Page;
    public int Pack;

    /// <summary>
    /// The shop page and pack the popup leads to.
    /// </summary>
    public void Initialise(int page, int pack)
    {
        Page = page;
        Pack = pack;
    }

    public void OnRefuse()
    {
        RefuseAction();
    }

    public void OnValidate()
    {
        ValidateAction();
    }

    /// <summary>
    /// Opens the currency shop, then hands its root to onOpen.
    /// </summary>
    public void OnOpenShop(Action<ShopRootUI> onOpen)
    {
        ShopRootUI shop = new GameObject("ShopRoot", typeof(ShopRootUI)).GetComponent<ShopRootUI>();
        shop.Grey = new GameObject("Grey", typeof(UISprite));
        shop.Grey.transform.parent = shop.transform;
        shop.Grey.GetComponent<UISprite>().enabled = false;
        onOpen(shop);
    }
}
