/*
 * Confirmation popup for exchanging a chosen number of one equipment item for honor. ShowAll
 * stores the code, its playerEquipId and the count from EquipToHonorPage, and binds OnClickConfirm
 * to the Confirm button by name. Confirming posts the to-honor request with that count. The
 * callback applies the data, shows rewards if any and redraws EquipToHonorPage.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;

public class ConfirmEquipToHonor : ConfirmFather
{
    private int playerEquipId; //兑换的playerEquipId
    private string equipCode;
    /// <summary>
    /// The count of items to exchange, taken from the page's quantity label and sent as the num
    /// string.
    /// </summary>
    private int number;

    public void ShowAll(string str, string equipCode, int number)
    {
        if (!string.IsNullOrEmpty(equipCode))
        {
            ShowAll(str);
            this.equipCode = equipCode;
            playerEquipId = gameManager.dataManager.playerEquips[equipCode].playerEquipId.Value;
            this.number = number;
            // The string must match the method name OnClickConfirm for the button to reach it.
            EventDelegate Fuc = new EventDelegate(this, "OnClickConfirm");
            Confirm.onClick.Add(Fuc);
        }
        else
        {
            OnClose();
        }
    }

    /// <summary>
    /// 点击确认。发送兑换功勋请求
    /// </summary>
    public void OnClickConfirm()
    {
        EquipToHonorPostData toDecompose = new EquipToHonorPostData();
        toDecompose.playerId = gameManager.dataManager.player.playerId + string.Empty;
        toDecompose.playerEquipId = playerEquipId + string.Empty;
        toDecompose.num = number + string.Empty;
        StartCoroutine(HttpHelper.toHonor(this, toDecompose, equipToHonorFromWWW));
    }

    /// <summary>
    /// 访问网络完成，显示装备兑换功勋页面
    /// </summary>
    /// <param name="returnData"></param>
    private void equipToHonorFromWWW(EquipDecompositionReturnData returnData)
    {
        UpdatePlayer upPlayer = new UpdatePlayer();
        upPlayer.UpdateData(returnData.data);
        // changeInfo and its rewards are each checked before use, so a reply without rewards skips
        // the reward display.
        if (returnData.data.changeInfo != null && returnData.data.changeInfo.rewards != null && returnData.data.changeInfo.rewards.Count > 0)
        {
            Com.Belveza.Sgyy.Init.RewardsShowInBG.ShowAllRewardS(returnData.data.changeInfo, gameManager);
        }
        // The page re-reads the holdings, so the shown count and honor follow the server's reply.
        gameManager.uiController.thirdLayerObject.GetComponent<EquipToHonorPage>().ShowAll(equipCode);
    }
}
