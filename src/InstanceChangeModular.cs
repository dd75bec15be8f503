/*
 * One difficulty tile on the instance selection page. ShowAll stores the entry, slot index and
 * instance type, picks the icon, and locks the tile unless the entry reports isOpen equal to 1. A
 * click posts the 1-based difficulty to ask for details and passes the reply to
 * InstanceChangePage.ShowInfo.
 */
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;

public class InstanceChangeModular : ManagerFinder {

	//这个类用于选择副本的模块
	InstanceData instanceDiffData;
	public UILabel diffName;
	public GameObject mask;//mask页控制是否打开
	public GameObject openCondition;//条件页控制是否打开
	public BoxCollider2D coll;
	public UISprite head;
	public InstanceChangePage instanceChangePage;
	private bool canOpen=false;
	 
	public int num;
	private int type;

	public void ShowAll(InstanceData instanceDiffData,int number,int type){
		this.type = type;
		this.instanceDiffData = instanceDiffData;
		num = number;
		// The icon name is "fb", then type+2, then a digit: slots 0–2 give 1–3, slot 3 gives 1 and
		// slot 4 gives 2.
		if (number+1 > 3) {
			head.spriteName = "fb"+(type+2)+""+(number-2);
		} else {
			head.spriteName = "fb"+(type+2)+""+(number+1);
		}
		bool canOpen = false;
		diffName.text = instanceDiffData.instanceName;
			if (instanceDiffData.isOpen==1) {
			mask.SetActive (false);
			canOpen=true;
			}else{
			mask.SetActive (true);
			canOpen=false;
			}
		openCondition.SetActive (false);
		// Turning the collider off stops clicks on locked tiles.
		if (canOpen) {
			coll.enabled=true;
		} else {
			coll.enabled=false;
		}

	}

	public void OnClick(){
		InstancePostData data = new InstancePostData ();
		data.playerId=gameManager.dataManager.player.playerId + "";
		data.type=type + "";
		data.diff=(num+1) + "";
		StartCoroutine (HttpHelper.instanceDetail (this, data, InstanceInfoFromWWW));
	}

	/// <summary>
	/// wwW返回数据处理
	/// </summary>
	/// <param name="returnData">Return data.</param>
	public void InstanceInfoFromWWW(InstanceReturnData returnData){
		//将玩家选择的instance一些数据传给下一个界面更新,并且赋值show
		int number = num+1;
		instanceChangePage.ShowInfo (returnData, number);
	}
}
