/*
 * Formation overview page listing the player's three team formations, marking which one is default
 * and offering to change it. ShowAll clears the slot objects, then walks the formations in
 * dictionary order, filling the UI arrays by position and recording the default formation's id in
 * defaultTeamNumber. OnChangeDefaultTeamClick sends that recorded id as the one to cancel, so
 * ShowAll has to have run first. The response updates player data, and ShowAll redraws the page.
 * The OnTeamClick overloads open the team edit page, the second one in change mode.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using System;

public class HeroTeam : HintBase
{
	/// <summary>
	/// The hero pictrue.
	/// </summary>
	public GameObject[] heroPictrue;
	/// <summary>
	/// The hero power value.
	/// </summary>
	public UILabel[] heroPowerValue;
	/// <summary>
	/// The name of the team.
	/// </summary>
	public UILabel[] teamName;

	/// <summary>
	/// sprite
	/// </summary>
	public GameObject[] defaultSprite;

	/// <summary>
	/// lable
	/// </summary>
	public UILabel[] defaultlb;


	/// <summary>
	/// Id of the formation last seen as default in ShowAll; it keeps its previous value (0 at
	/// start) when no formation is default.
	/// </summary>
	private int defaultTeamNumber;

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start ()
	{
		base.Start ();
	}

	/// <summary>
	/// Shows all.
	/// </summary>
	public void ShowAll ()
	{
		// Three teams of five slots each; removes any object placed under each slot's first child,
		// so a redraw starts empty.
		for (int i=0; i<3; i++)
		{
			for (int j=0; j<5; j++)
			{
				if (heroPictrue [i].transform.GetChild (j).GetChild (0).transform.childCount > 0) {
					GameObject.Destroy (heroPictrue [i].transform.GetChild (j).GetChild (0).GetChild (0).gameObject);
				}
			}	

			//默认指示标志的显示
			defaultSprite[i].gameObject.SetActive(false);
			defaultlb[i].gameObject.SetActive(false);
		}



		int index = 0;
		// index follows enumeration order, so each UI array needs one entry per formation; more
		// than three formations would index past them.
		foreach (KeyValuePair<int, PlayerFormation> pair in gameManager.dataManager.PlayerFormation)
		{
			PlayerFormation playerFormation = pair.Value;
            int? nullable = playerFormation.isDefault;
            // Equivalent to isDefault == 1; a null isDefault counts as not default.
            if ((nullable.GetValueOrDefault() == 1) && nullable.HasValue)
            {
				defaultlb[index].gameObject.SetActive(true);
				defaultSprite[index].gameObject.SetActive(false);
				defaultTeamNumber=playerFormation.playerFormationId.Value;
            }
			else if (playerFormation.playerHeroCodes == null || playerFormation.playerHeroCodes.Equals (string.Empty))
			{
				defaultlb[index].gameObject.SetActive(false);
				defaultSprite[index].gameObject.SetActive(false);

				//有武将则显示 该武将是可以设置成默认武将布阵的
             }
             else
             {
                 defaultlb[index].gameObject.SetActive(false);
                 defaultSprite[index].gameObject.SetActive(true);
                }
            
			nullable = playerFormation.sumPowerValue;
			// sumPowerValue must have a value; zero or less hides the power label.
			if (nullable.Value > 0)
			{
				this.heroPowerValue [index].gameObject.SetActive (true);
			}
			else
			{
				this.heroPowerValue [index].gameObject.SetActive (false);
			}
			if (playerFormation.playerHeroCodes == null || playerFormation.playerHeroCodes.Equals (string.Empty))
			{
				// An empty formation is only attached to its TeamModular, without drawing heroes.
				this.heroPictrue [index].GetComponentInParent<TeamModular> ().playerFormation = playerFormation;
			}
			else
			{
				this.heroPictrue [index].GetComponentInParent<TeamModular> ().ShowAll (playerFormation);
			}

			++index;
		}
	}
   

	#region 触发点击事件
	/// <summary>
	/// Raises the team click event.
	/// </summary>
	public void OnTeamClick (string teamName)
	{
		GameObject gameObject = gameManager.uiController.showThirdLayerPage ("heroTeamChange_3_5_1");
		gameObject.GetComponent<HeroTeamInfo> ().SetTeamName (teamName);
		gameObject.GetComponent<HeroTeamInfo> ().ShowAll ();
	}

	/// <summary>
	/// 修改原有非系统布阵的名字 传值 playerformation对象
	/// Raises the team click event.
	/// </summary>
	/// <param name="teamName">Team name.</param>
	/// <param name="playerFormation">PlayerFormation.</param>
	public void OnTeamClick (string teamName,PlayerFormation playerFormation)
	{
		GameObject gameObject = gameManager.uiController.showThirdLayerPage ("heroTeamChange_3_5_1");
		gameObject.GetComponent<HeroTeamInfo> ().SetTeamName (teamName);
        gameObject.GetComponent<HeroTeamInfo>().ShowAll(playerFormation,null);
		//添加修改阵型传值标识
		gameObject.GetComponent<HeroTeamInfo>().isChangeTeam = true;

	}

	/// <summary>
	/// Raises the close event.
	/// </summary>
	public void OnClose ()
	{
        gameManager.uiController.showHeroList();
		gameManager.uiController.excuteUIEventHint ();
	}

	/// <summary>
	/// Raises the team click event.
	/// 
	///  设置或者取消默认布阵被点击的时候执行
	/// </summary>
	/// <param name="playerFormation">PlayerFormation.</param>
	public void OnChangeDefaultTeamClick (PlayerFormation playerFormation)
	{
		ChangeDefaultTeamPostData changeDefaultTeamPostData = new ChangeDefaultTeamPostData ();
		changeDefaultTeamPostData.playerId = gameManager.dataManager.player.playerId + "";
		// Relies on the id that ShowAll recorded; joining an int? with "" turns a null id into an
		// empty string.
		changeDefaultTeamPostData.cancelDefaultId =defaultTeamNumber + "";
		changeDefaultTeamPostData.setDefaultId = playerFormation.playerFormationId + "";

		//http
		StartCoroutine(HttpHelper.changeDefaultTeamUpdata (this, changeDefaultTeamPostData, ChangeDefaultTeamFromWWW));
	}

	
	
		private void ChangeDefaultTeamFromWWW (ChangeDefaultTeamReturnData returnData)
		{
		Debug.Log("ChangeDefaultTeamFromWWW+++++++++");

			UpdatePlayer up = new UpdatePlayer ();
			// Refreshes player data first, so the ShowAll that follows reads the new default
			// flags.
			up.UpdateData (returnData.data);

		ShowAll();
	}


	#endregion
}
