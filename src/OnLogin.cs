/*
 * Handles login and first-time character creation. OnClick posts the typed passport id with an
 * empty nickname, and the server reply goes to login. When the reply has no player, login hands
 * off to the setNickName instance. Otherwise it loads the player, task progress, heroes, props,
 * equipment and formations into dataManager and picks the next scene. On the nickname panel,
 * GreateName fills in a random name and OnOpenGameClick posts it through the same login callback.
 */
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;

using LitJson;

using UnityEngine;

public class OnLogin : ManagerFinder
{
	public UIInput etUserName;
	public UIInput greateName;
	public string passportid;
	public OnLogin setNickName;
	
	
	public OnLogin ()
	{
	}

	void Start ()
	{

		if (etUserName != null) {

			etUserName.value = PlayerPrefs.GetString (ConstantController.PASSPORT_ID);

		}	

	}

	void login (LoginReturnData data)
	{
		
		Debug.Log ("login");
		
		if (data.data.player == null) {
			
			Debug.Log ("player is null");

			setNickName.gameObject.SetActive(true);
			// The trimmed passport id is handed over so that the later nickname request reuses the
			// typed account.
			setNickName.passportid = etUserName.value.Trim();
			setNickName.GreateName();
			
			// Hides the parent panel of the login button once the nickname panel is shown.
			gameObject.transform.parent.gameObject.SetActive(false);

		} else {

			Player p = data.data.player;

			dataManager.player = data.data.player;
			
			// The saved position and map tag are keyed per passport and player. The recorded
			// position is overwritten only when both values are non-empty.
			string birthPoint = PlayerPrefs.GetString (string.Format ("{0}_{1}_{2}", p.passportId, p.playerId, ConstantController.CURRENT_POS));
			string mapTag = PlayerPrefs.GetString (string.Format ("{0}_{1}_{2}", p.passportId, p.playerId, ConstantController.CURRENT_MAP_TAG));
			
			Debug.Log ("birthPoint:" + birthPoint + ",mapTag:" + mapTag);
			
			if (!birthPoint.Equals (string.Empty) && !mapTag.Equals (string.Empty)) {

				dataManager.player.recordPosition = string.Format ("{0}:{1}", mapTag, birthPoint);

			}

			PlayerPrefs.SetString (ConstantController.PLAYER_ID, p.playerId.ToString ());

			Debug.Log (p.tasks);

			// Task progress arrives as a JSON object that maps task id to current order number,
			// which the auto-walk code later reads.
			dataManager.taskOrderDic = JsonMapper.ToObject<System.Collections.Generic.Dictionary<string, int>> (p.tasks);
			
			foreach (PlayerHero h in data.data.heros) {
				dataManager.playerHeros.Add (h.heroCode, h);
			}
			
			foreach (PlayerProp pp in data.data.props) {
				dataManager.playerProps.Add (pp.propCode, pp);
			}
			
			foreach (PlayerEquip pe in data.data.equips) {
				dataManager.playerEquips.Add (pe.equipCode, pe);
			}

			foreach(PlayerFormation form in data.data.formations)
			{
					dataManager.PlayerFormation.Add(form.playerFormationId.Value,form);	
			}

			// A pending level story sends the player to the "level_1" intro scene; otherwise play
			// goes straight to "main".
			dataManager.loadLevelStory ();

			if (dataManager.checkLevelStory () != null) {

				Application.LoadLevel ("level_1");

			} else {

				Application.LoadLevel ("main");			

			}

		}

	}

	void OnClick ()
	{

		LoginPostData postData = new LoginPostData ();
		
		postData.passportId = etUserName.value;
		postData.nickname = string.Empty;
		
		StartCoroutine (HttpHelper.startGame (this, postData, login));


	}

	public void GreateName ()
	{


		int adjRandom = Random.Range (0, NickNameData.ADJ_ARRAY.Length - 1);
		int nounRandom = Random.Range (0, NickNameData.NOUN_ARRAY.Length - 1);
		
		
		string noun;
		// Nouns shorter than three characters get 的 prefixed before the adjective is joined on.
		if (NickNameData.NOUN_ARRAY [nounRandom].Length < 3) {
			noun = "的" + NickNameData.NOUN_ARRAY [nounRandom];
		} else {
			noun = NickNameData.NOUN_ARRAY [nounRandom];
		}
		
		string name = NickNameData.ADJ_ARRAY [adjRandom] + noun;

		greateName.value = name;

	}

	public void OnOpenGameClick ()
	{

		// 获取姓名
		LoginPostData postData = new LoginPostData ();
		
		// Appending an empty string turns a null passportid into an empty string.
		postData.passportId = passportid + string.Empty;
		postData.nickname = greateName.value;
		
		StartCoroutine (HttpHelper.startGame (this, postData, login));

	}

}
