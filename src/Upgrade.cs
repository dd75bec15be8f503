/*
 * Shows the level-up popup. ShowAll writes the old and new levels and a hint about the next
 * feature to unlock, and ShowEffect replaces whatever effect sits under effectPostion. Closing is
 * blocked until the popup has been active for 2 seconds.
 */
using UnityEngine;

public class Upgrade : ManagerFinder {
	public GameObject effectPostion;
	public UILabel lastLevelLB;
	public UILabel currLevelLB;
	public UILabel lastHeroLevelLB;
	public UILabel currHeroLevelLB;
	public UILabel playInfoLB;
	public bool canClose;
	private float closeTime;
	void Update(){
		// closeTime grows every frame while active; OnClose resets it to 0 when it hides the
		// popup.
		if((closeTime+=Time.deltaTime)>2){
			canClose=true;
		}
	}
	public void ShowEffect(){
		if(effectPostion.transform.childCount>0){
			// Unity's Destroy takes effect at the end of the frame, so childCount does not shrink
			// while this loop runs.
			for(int i=0;i<effectPostion.transform.childCount;i++){
				Destroy(effectPostion.transform.GetChild(i).gameObject);
			}
		}
		
		GameObject obj=Com.Belveza.Sgyy.Init.ShowLJEffect.ShowEffect(effectPostion,"levelUp",5,false);
		obj.transform.localScale=new Vector3(4.5f,4.5f,1);
	}
	
	/// <summary>
	/// Raises the close event.
	/// </summary>
	public void OnClose(){
		if(canClose){
			gameObject.SetActive(false);
			canClose=false;
			closeTime=0;
		}
	}
	
	public void ShowAll(int playerLevel,int lastLevel){
		lastLevelLB.text=lastLevel+"";
		currLevelLB.text=playerLevel+"";
		lastHeroLevelLB.text=lastLevel+"";
		currHeroLevelLB.text=playerLevel+"";
		string playinfo=string.Empty;
		// Picks the first unlock level above playerLevel: level 11 shows the level-12 hint. From
		// level 30 up the hint is empty.
		if(playerLevel<5){
			playinfo="5级开放新玩法  采矿";
		}else if(playerLevel>=5&&playerLevel<10){
			playinfo="10级开放新玩法  竞技";
		}else if(playerLevel>=10&&playerLevel<12){
			playinfo="12级开放新玩法  副本";
		}else if(playerLevel>=12&&playerLevel<14){
			playinfo="14级开放新玩法  通天塔";
		}else if(playerLevel>=14&&playerLevel<16){
			playinfo="16级开放新玩法  公会";
		}else if(playerLevel>=16&&playerLevel<18){
			playinfo="18级开放新玩法  熔炼";
		}else if(playerLevel>=18&&playerLevel<21){
			playinfo="21级开放新玩法  远征";
		}else if(playerLevel>=21&&playerLevel<30){
			playinfo="30级开放新玩法  争霸";
		}
		
		playInfoLB.text=playinfo;
	}
}
