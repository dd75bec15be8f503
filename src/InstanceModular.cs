/*
 * One button per difficulty group on the instance page. InstancePage assigns its type and open
 * state, and a click fetches that group's list and hands it to a freshly opened
 * InstanceChangePage.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;
using LitJson;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;

public class InstanceModular : ManagerFinder{
	//具体某个难度
	public int type;
	
	public GameObject mask;
	private int isOpen;
	
	public void OnClick(){
		// A type of 0 means no group was assigned yet, and an isOpen of 0 means the group is
		// closed.
		if(type == 0 || isOpen == 0)	return;

		InstancePostData data = new InstancePostData();
		
		data.playerId = gameManager.dataManager.player.playerId+"";
		
		data.type = type+"";
		
        StartCoroutine(HttpHelper.instanceDiffList(this, data, InstanceDiffFromWWW));
	}
	
	//具体某个难度
	public void InstanceDiffFromWWW(InstanceReturnData returnData)
	{
		//解析处理
		GameObject choose = gameManager.uiController.showThirdLayerPage("instanceChange_4_8_1");
		// type is set before parsing so the page already knows its group while handling the
		// response.
		choose.GetComponent<InstanceChangePage>().type = type;
		choose.GetComponent<InstanceChangePage>().InstanceChangeFromWWW(returnData);
	}
	
	//难度类型副本是否开放
	//0表示未开放,1表示已开放,2或者3表示开放了若干个
	public void ShowAll(int isOpen)
	{
		this.isOpen = isOpen;
		
		// Any non-zero value, including 2 or 3, hides the lock mask.
		if(isOpen == 0)
		{
			mask.SetActive(true);
		}else{
			mask.SetActive(false);
		}
	}
}
