/*
 * Edits the guild's join conditions: a minimum level and an on/off switch for that limit. ShowAll
 * loads the current values, the plus and minus buttons step the level, and holding a button
 * repeats the step from Update. OnClick_confirm posts both values as strings. The reply's guild
 * data is pushed into GuildAdministrationPage so later openings show the new values, and then the
 * layer closes.
 */
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using UnityEngine;
using LitJson;
/// <summary>
/// 公会设置加入公会的条件页面
/// </summary>
public class SetGuildConditionPage : ManagerFinder {

	public UILabel number;
	public GameObject btnBGOpen;
	public GameObject btnBGClose;

	bool pressed = false;
	bool isAdd = false;
	/// <summary>
	/// Hold timer in seconds, reset to 0 on release.
	/// </summary>
	float sudu;
	bool isLimit = true;//是否需要等级限制;
	int limitLevel = 1;

	void Update () {
		if(pressed) {
			// The first repeat fires after 0.6 s of holding; resetting to 0.52 spaces later
			// repeats 0.08 s apart, so steps land at about 0.6, 0.68, 0.76 and so on.
			if((sudu += Time.deltaTime)>0.6f){
				sudu = 0.52f;
				if(isAdd){
					OnClick_Add();
				}else{
					OnClick_minus();
				}
			}
		}
	}
	public void OnPressed () {
		isAdd = true;
		pressed = true;
	}
	public void OnReleased () {
		pressed = false;
		isAdd = false;
		sudu = 0;
	}
	/// <summary>
	/// Starts repeating without touching isAdd, so it repeats minus whenever isAdd is false, as it
	/// is after OnReleased.
	/// </summary>
	public void OnMoreMinus () {
		pressed = true;		
	}
	public void ShowAll (int limitLevel,int isLimit)
	{
		this.limitLevel = limitLevel;
		number.text = limitLevel+"";
		if(isLimit == 0)
		{
			this.isLimit = false;
		}
		else
		{
			this.isLimit = true;
		}
		ShowIsLimitBTN (this.isLimit);
	}

	public void OnClick_confirm()
	{
		Player p = gameManager.dataManager.player;

		ModifyGuildPostData myData = new ModifyGuildPostData () ;
		
		myData.playerId = p.playerId + "";
		myData.guildId = p.guildId + "";
		myData.limitLevel = limitLevel+"";
		if (isLimit) {
			// The server receives "1" for limited and "0" for not limited.
			myData.isLimit = 1 + "";
		} else {
			myData.isLimit = 0 + "";
		}

		StartCoroutine(HttpHelper.modifyGuild(this,myData,modifyGuildFromWWW));
	}
    private void modifyGuildFromWWW (GuildAdministrationReturnData returnData)
	{
		// A reply without guild data skips the update but still closes the page.
		if (returnData.data.myGuild != null) {
			gameManager.uiController.secondLayerObject.GetComponent<MyGuildPage>().guildAdministration.GetComponent<GuildAdministrationPage>().setGuildData(returnData.data.myGuild);
		}
		OnClose ();
	}
	public void OnClose() {
		gameManager.uiController.closeThirdLayer();
	}


	public void OnClick_Add () {
		// Steps keep the level between 16 and 90. A value loaded by ShowAll below 16, such as the
		// default 1, can only be raised.
		if(limitLevel < 90) {
			limitLevel ++;
			number.text = limitLevel +"";
		}
	}

	public void OnClick_minus () {
		if(limitLevel > 16) {
			limitLevel --;
			number.text = limitLevel +"";
		}
	}

	public void setIsLimit ()
	{
		isLimit = !isLimit;
		ShowIsLimitBTN (isLimit);
	}

	private void ShowIsLimitBTN (bool b)
	{
		if (b) {
			btnBGOpen.gameObject.SetActive(true);
			btnBGClose.gameObject.SetActive(false);
		}else {
			btnBGOpen.gameObject.SetActive(false);
			btnBGClose.gameObject.SetActive(true);
		}
	}
	
}
