/*
 * Drives a nickname-editing dialog. A random name can be generated into the input label, and
 * confirming posts that label's text to the server. The reply updates the local player and closes
 * the dialog. Closing refreshes the SetMenu on the second layer before the third layer is closed.
 */
using System;
using Com.Belveza.Sgyy;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Nortadex.Page;

public class EditNickName : ManagerFinder {
	public UILabel inputLB;

	public void ChangeNickName()
	{
	    // Range with int arguments excludes its upper bound, so both indices are valid, but each
	    // array must be non-empty.
	    var index_1 = UnityEngine.Random.Range(0, NickNameData.ADJ_ARRAY.Length);
	    var index_2 = UnityEngine.Random.Range(0, NickNameData.NOUN_ARRAY.Length);
	    String joinString;
	    // Nouns shorter than three characters are joined with 的, so a two-character noun gives
	    // adjective + 的 + noun; longer nouns follow the adjective directly.
	    if (NickNameData.NOUN_ARRAY[index_2].Length < 3)
	    {
	        joinString = "的" + NickNameData.NOUN_ARRAY[index_2];
	    }
	    else
	    {
	        joinString = NickNameData.NOUN_ARRAY[index_2];
	    }
	    var name = NickNameData.ADJ_ARRAY[index_1] + joinString;
        inputLB.text = name;
	}

	public void OnCilckEdit()
	{
        // With less than 100 gold the click does nothing and shows no message.
        if (gameManager.dataManager.player.gold.Value < 100)
        {
            return;
        }
	    String name = inputLB.text;
	    if (!String.IsNullOrEmpty(name))
	    {
            var postData = new EditNickNamePostData();
            postData.playerId = string.Empty + gameManager.dataManager.player.playerId;
            postData.nickName = inputLB.text;
            StartCoroutine(HttpHelper.editNickName(this, postData, editNickNameFromWWW));
	    }
	}

    private void editNickNameFromWWW(EditNickNameReturnData returnData)
    {
        UnityEngine.Debug.Log("editNickNameFromWWW+++++++++");
        var updatePlay = new UpdatePlayer();
        updatePlay.UpdateData(returnData.data);
        OnClose();
    }

	public void OnClose()
	{
        gameManager.uiController.secondLayerObject.GetComponent<SetMenu>().ShowAll();
        gameManager.uiController.closeThirdLayer();
	}

    public void JudgeInputLenght()
    {
        // The input is checked against a limit of 10 by CommonMethod.JudgeInputLenght.
        CommonMethod.JudgeInputLenght(inputLB.GetComponent<UIInput>(), 10);
    }
}
