/*
 * Routes shop buttons. In two-shop mode the index wraps between 1 and 2 and opens the equipment or
 * prop shop directly. Otherwise it requests the listing for that shop type and hands the reply to
 * the ShopPage on the second layer.
 */
using UnityEngine;
using Nortadex.Page;
using Com.Belveza.Sgyy.Http;

public class ShopFather : ManagerFinder
{

    public void ClickShowShop(int num, bool isSmallTwo)
    {
        if (isSmallTwo)
        {
            // Wraps around: 3 becomes 1 and 0 becomes 2, so next and previous cycle between the
            // two shops.
            if (num > 2)
            {
                num = 1;
            }
            else if (num < 1)
            {
                num = 2;
            }
            switch (num)
            {
                case 1:
                    gameManager.uiController.showEquipShop();
                    break;
                case 2:
                    gameManager.uiController.showPropShop();
                    break;
                default:
                    break;
            }
        }
        else
        {
            ShowShop(num);
        }
    }

    public void ShowShop(int type)
    {
        // isRefresh stays at "0", so this fetches the current listing without refreshing it.
        ShopListPostData data = new ShopListPostData();
        data.playerId = gameManager.dataManager.player.playerId + "";
        data.shopType = type + "";
        StartCoroutine(HttpHelper.shopList(this, data, shopListFromWWW));

    }


    private void shopListFromWWW(ShopListReturnData returnData)
    {

        gameManager.uiController.secondLayerObject.GetComponent<ShopPage>().shopListFromWWW(returnData);

    }


}
