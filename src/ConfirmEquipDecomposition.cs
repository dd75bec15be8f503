/*
 * Confirmation popup for breaking down one equipment item. ShowAll sets the prompt, resolves the
 * item's playerEquipId and binds OnClickConfirm to the Confirm button. Confirming posts the
 * decompose request. The callback applies the returned data, shows any rewards and redraws the
 * EquipDecompositionPage on the third layer.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;

public class ConfirmEquipDecomposition : ConfirmFather
{
    private int playerEquipId; //分解的playerEquipId
    private string equipCode;

	public void ShowAll(string str, string equipCode)
    {
        if (!string.IsNullOrEmpty(equipCode))
        {
            ShowAll(str);
            this.equipCode = equipCode;
            playerEquipId = gameManager.dataManager.playerEquips[equipCode].playerEquipId.Value;
            // EventDelegate finds the handler by this method name, so renaming OnClickConfirm
            // breaks the button. An empty code closes the popup without binding anything.
            EventDelegate Fuc = new EventDelegate(this, "OnClickConfirm");
            Confirm.onClick.Add(Fuc);
        }
        else
        {
            OnClose();
        }
	}

    /// <summary>
    /// 点击确认。发送分解请求
    /// </summary>
    public void OnClickConfirm()
    {
        EquipDecompositionPostData toDecompose = new EquipDecompositionPostData();
        toDecompose.playerId = gameManager.dataManager.player.playerId + string.Empty;
        // The int id is turned into a string by appending string.Empty.
        toDecompose.playerEquipId = playerEquipId + string.Empty;
        StartCoroutine(HttpHelper.decompose(this, toDecompose, decompositionFromWWW));
    }

    /// <summary>
    /// 访问网络完成，显示装备分解页面
    /// </summary>
    /// <param name="returnData"></param>
    private void decompositionFromWWW(EquipDecompositionReturnData returnData)
    {
        UpdatePlayer upPlayer = new UpdatePlayer();
        upPlayer.UpdateData(returnData.data);
        // changeInfo may be absent, as in the honor popup, so it is checked first.
        if (returnData.data.changeInfo != null && returnData.data.changeInfo.rewards != null && returnData.data.changeInfo.rewards.Count > 0)
        {
            Com.Belveza.Sgyy.Init.RewardsShowInBG.ShowAllRewardS(returnData.data.changeInfo, gameManager);
        }

        // Redrawing with the same code updates the page's counts, and the page closes itself once
        // no copies remain.
        gameManager.uiController.thirdLayerObject.GetComponent<EquipDecompositionPage>().ShowAll(equipCode);
    }
}
