/*
 * A confirm popup for refreshing a shop. ShowAll must run first: it finds the label and the two
 * buttons by fixed child paths, sets the prompt text, remembers the shop type and binds the
 * handlers. Confirming posts a shop-list request with isRefresh "1". The reply then updates player
 * data, hands the new listing to the ShopPage on the second layer, and closes the popup.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;


public class ConfirmRefurbishPage : ManagerFinder
{
    public UILabel info;
    public UIButton Confirm;
    public UIButton Cancel;

    //  刷新类型
    private int shopType;


    public void ShowAll(string str,int shopType)
    {
        this.shopType = shopType;
        // Each lookup uses a fixed child path, so renaming a child in the prefab breaks this
        // before any handler is bound.
        info = this.transform.FindChild("centerPanel").FindChild("top").GetChild(0).GetComponent<UILabel>();
        Confirm = this.transform.FindChild("centerPanel").FindChild("confirm").GetComponent<UIButton>();
        Cancel = this.transform.FindChild("centerPanel").FindChild("cancel").GetComponent<UIButton>();

        info.text = str;
        // Handlers are bound by method name and appended to each button's onClick list, not
        // swapped in.
        EventDelegate eventDelegate = new EventDelegate(this, "OnClickConfirm");
        Confirm.onClick.Add(eventDelegate);
        EventDelegate eventDelegate1 = new EventDelegate(this, "OnClose");
        Cancel.onClick.Add(eventDelegate1);

       
    }

    public void OnClickConfirm()
    {
      
        //  发送请求刷新
        ShopListPostData listPostDate = new ShopListPostData();
        listPostDate.playerId = gameManager.dataManager.player.playerId + "";
        // Ids are sent as strings, made by appending an empty string to the number.
        listPostDate.shopType = shopType + "";
        listPostDate.isRefresh = "1";
        // The response goes to shopListFromWWW, which also closes this popup.
        StartCoroutine(HttpHelper.shopList(this, listPostDate, shopListFromWWW));
    }
    
    
    
    //商店请求 
    private void shopListFromWWW(ShopListReturnData returnData) {
        UpdatePlayer updatePlayer = new UpdatePlayer();
        // Player data is updated before the shop page redraws, so the page reads the updated
        // values.
        updatePlayer.UpdateData(returnData.data);

        //  刷新商店
        gameManager.uiController.secondLayerObject.GetComponent<ShopPage>().shopListFromWWW(returnData);
        
        //  关闭当前界面
        OnClose();


    }
    
    
    
    public void OnClose()
    {

        // Closing goes through the UI controller's popup slot rather than destroying this object
        // directly.
        gameManager.uiController.closePopupObject();
    }
}
