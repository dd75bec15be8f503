/*
 * Lists mines found by searchMines as rob targets. creat fetches the mines, then opens the page.
 * The change button calls flush, which fetches again and sets randFight, and closing the page
 * clears it; MineralsPage.creat reads this flag to decide whether to reopen this list.
 */
using UnityEngine;
using System.Collections.Generic;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;

public class RandMineralListPage : HintBase {



	public UILabel labelFightCount;

	public MineralWidget mineralPre;
	private List<MineralWidget> mineralList = new List<MineralWidget>();

	public static bool randFight = false ;

	/// <summary>
	/// Reuses widgets by index and clones mineralPre for extra entries into two columns 250 apart;
	/// entry 3, for example, lands one column right and one row down from the prefab. Widgets
	/// beyond the new count are hidden.
	/// </summary>
	public MineralListData data{
		set{
			labelFightCount.text = "今日还可免费抢矿" + value.robmineLeft + "次";

			if(mineralList.Count == 0){
				// The prefab itself is always the first widget.
				mineralList.Add(mineralPre);
			}

			// Reactivated even when the list is empty; in that case the hiding loop below turns it
			// off again.
			mineralPre.gameObject.SetActive(true);
			for(int i=0; i<value.miningData.Length; ++i){
				if(i < mineralList.Count){
					mineralList[i].gameObject.SetActive(true);
					mineralList[i].mineralData = value.miningData[i];
					mineralList[i].gameObject.name = "mineral_" + (i+1);
				}else{
					GameObject go = (GameObject)Instantiate(mineralPre.gameObject);
					MyUtil.initOneObject(go, mineralPre.transform.parent.gameObject);
					go.transform.localPosition =  new Vector3(mineralPre.transform.localPosition.x + (i%2) * 250, mineralPre.transform.localPosition.y - (i/2) * 250, 0);
					MineralWidget mineralWidget = go.GetComponent<MineralWidget>();
					mineralWidget.mineralData = value.miningData[i];
					mineralWidget.gameObject.name = "mineral_" + (i+1);
					mineralList.Add(mineralWidget);
				}
			}
			for(int i= value.miningData.Length; i<mineralList.Count; ++i){
				mineralList[i].gameObject.SetActive(false);
			}
		}
	}

	public void onClick_Change(){
		flush ();
	}

	public void onClick_Close(){
		ManagerFinder.instance.uiController.closeThirdLayer ();
		randFight = false;
	}

	/// <summary>
	/// Unlike creat, this refresh sets randFight.
	/// </summary>
	public void flush(){
		CommonPlayerPostData postData = new CommonPlayerPostData ();
		postData.playerId = ManagerFinder.instance.dataManager.player.playerId + "";
		HttpHelper.commonRequest <MineralListReturnData> (this, "PlayerMiningController/searchMines", postData, delegate(MineralListReturnData returndata) {
			data = returndata.data;
			randFight = true;
		});
	}

	public static void creat(MonoBehaviour mono){
		CommonPlayerPostData postData = new CommonPlayerPostData ();
		postData.playerId = ManagerFinder.instance.dataManager.player.playerId + "";
		HttpHelper.commonRequest <MineralListReturnData> (mono, "PlayerMiningController/searchMines", postData, delegate(MineralListReturnData returndata) {
			
			GameObject page = ManagerFinder.instance.uiController.showThirdLayerPage ("minerals/randMineralList");
			
			page.GetComponent<RandMineralListPage>().data = returndata.data;
		});
	}


}
