/*
 * Confirmation popup for recruiting a hero with a prop. ShowAll fills the message, stores the prop
 * code and wires the buttons; OnClickConfirm sends the recruit request. recruitHeroFromWWW applies
 * the server data, rebuilds the HeroList on the second layer and opens the hero reveal page.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;
public class ConfirmShow : HintBase
{
	public UILabel info;
	
	public UIButton Confirm;
	
	public UIButton Cancel;
    
    private string HSCode;
	
	// Use this for initialization
	void Start ()
	{
		base.Start();
	}
	
	public void ShowAll(string str, string propCode)
	{	
		// Widgets found by path under centerPanel replace the inspector references, so renaming
		// those children breaks this.
		info = transform.FindChild("centerPanel").FindChild("top").GetChild(0).GetComponent<UILabel>();
		Confirm = transform.FindChild("centerPanel").FindChild("confirm").GetComponent<UIButton>();
		Cancel = transform.FindChild("centerPanel").FindChild("cancel").GetComponent<UIButton>();
	
		info.text = str;
        HSCode = propCode;

        // The delegates are bound by method name, so renaming OnClickConfirm or OnClose would
        // disconnect the buttons.
        EventDelegate click = new EventDelegate(this, "OnClickConfirm");
		//注册按钮事件
		Confirm.onClick.Add(click);
        EventDelegate cancel = new EventDelegate(this, "OnClose");
        Cancel.onClick.Add(cancel);
    }
    private void recruitHeroFromWWW(HeroListRecruitReturnData returnData)
    {
        Debug.Log("recruitHeroFromWWW+++++++++");
        UpdatePlayer up = new UpdatePlayer();
        up.UpdateData(returnData.data);
        
        // The hero code is the prop code minus its first three characters, the same rule
        // HeroList.initProps uses.
        string HeroCode = HSCode.Substring(3,HSCode.Length-3);
        HeroList heroList = gameManager.uiController.secondLayerObject.GetComponent<HeroList>();
        int heroType = heroList.heroListHeroType;
        // Keeps the current type filter if the recruited hero is now owned; otherwise the list is
        // rebuilt showing all types.
        if (gameManager.dataManager.playerHeros.ContainsKey(HeroCode))
        {
            heroList.initHeros(heroType);
        }
        else
        {
            heroList.initHeros(0);
        }
        OnClose();
        GameObject go = gameManager.uiController.showThirdLayerPage("getTheHeroShow_4_4_2");
        go.GetComponent<GetTheHeroShow>().ShowAll(HeroCode,false);
    }
    public void OnClickConfirm()
    {
        Debug.Log("On recruit");
        HeroListRecruitPostData postData = new HeroListRecruitPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        // HSCode must be a key in playerProps.
        postData.playerPropId = gameManager.dataManager.playerProps[HSCode].playerPropId + "";
        StartCoroutine(HttpHelper.recruitHero(this, postData, recruitHeroFromWWW));
    }
    public void OnClose()
    {
        gameManager.uiController.closePopupObject();
    }
}
