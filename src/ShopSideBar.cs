using UnityEngine;

/// <summary>
/// Shop side bar.
/// </summary>
public class ShopSideBar : MonoBehaviour {
    /// <summary>
    /// The shop page.
    /// </summary>
    public ShopPage shopPage;

    /// <summary>
    /// Raises the click zb event.
    /// </summary>
    public void OnClick_zb()
    {
        // The side bar maps buttons to shop types 1, 2, 6, 3, 4, 5 in that order.
        this.shopPage.ShowShopType(1);
    }
    /// <summary>
    /// Raises the click wp event.
    /// </summary>
    public void OnClick_wp()
    {
         this.shopPage.ShowShopType(2);
    }
    /// <summary>
    /// Raises the click sz event.
    /// </summary>
    public void OnClick_sz()
    {
        this.shopPage.ShowShopType(6);
    }
    /// <summary>
    /// Raises the click hs event.
    /// </summary>
    public void OnClick_hs()
    {
        this.shopPage.ShowShopType(3);
    }

    /// <summary>
    /// Raises the click gx event.
    /// </summary>
    public void OnClick_gx()
    {
        this.shopPage.ShowShopType(4);
    }
    /// <summary>
    /// Raises the click gh event.
    /// </summary>
    public void OnClick_gh()
    {
        this.shopPage.ShowShopType(5);
    }
}
