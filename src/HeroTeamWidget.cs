/*
 * Team slot widget whose click handlers look at which child objects are active to decide what to
 * forward. OnTeamClick and OnSetDefaultTeamClick hand the slot's PlayerFormation to heroTeam, and
 * OnArenaHeroSpriteClick hands it to arena. heroTeam, arena and teamName are inspector references
 * and must be set before the matching click arrives.
 */
using UnityEngine;

using mmvc.view;

using Com.Belveza.Sgyy.JsonEntity;

public class HeroTeamWidget:Widget
{
	public int teamNumber;
	public UILabel teamName;
	public HeroTeam heroTeam;
	public Arena arena;
	public int isArenaTeam=0;
	public PlayerHero playerHero = new PlayerHero();
	public PlayerFormation playerFormation = new PlayerFormation();



	public int inTeamNuber = -1;

	public void OnTeamInfoGameObjClick()
	{
		Debug.Log ("OnTeamInfoGameObjClick");
		if (!this.gameObject.transform.FindChild ("heroHeadMask").gameObject.activeSelf) {
			Debug.Log(playerFormation.scene+"aaaaaaaaaaaaaaaaaaaaaaaaaaaa");
		} else {
			if(inTeamNuber >=0)
			{
			}
		}
	}

	public void OnTeamClick () {
		// An active first grandchild of heroPictrue marks a slot that shows a hero, and then the
		// formation is passed without further checks.
		if ( transform.FindChild("heroPictrue").GetChild(0).GetChild(0).gameObject.activeSelf ) {
			heroTeam.OnTeamClick (teamName.text,playerFormation);
		}
		else{
			// An empty slot still passes its formation if the formation has an id; otherwise only
			// the team name is sent.
			if(playerFormation!=null&&playerFormation.playerFormationId!=null){
				heroTeam.OnTeamClick (teamName.text,playerFormation);
			}else{
				heroTeam.OnTeamClick (teamName.text);
			}
			
		}
	}

	public void OnSetDefaultTeamClick(){
		if (transform.FindChild ("heroPictrue").GetChild (0).GetChild (0).gameObject.activeSelf) {
			heroTeam.OnChangeDefaultTeamClick (playerFormation);
		} else {
			Debug.Log ("参数可能有错误，当前点击的阵容没有英雄");
		}
		
	}

	public void OnArenaHeroSpriteClick () {
		arena.OnHeroPictrueClick(playerFormation);
	}

	public override void flush(object data){
		PlayerPvp playerPvp = data as PlayerPvp;
	}

}
