/*
 * Top-level instance page. Fetching the list passes each group's open flag to its InstanceModular
 * button, and closing the page also runs pending UI event hints.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;
using LitJson;
using Com.Belveza.Sgyy.JsonEntity;

public class InstancePage : ManagerFinder {
	public InstanceModular[] ims;
	
	public void InstanceFromWWW(InstanceReturnData returnData)
	{
		if(returnData.data.isOpens != null){
			for(int i=0;i<ims.Length;i++)
			{
				// Groups are numbered from 1 by array position. isOpens needs at least ims.Length
				// entries, and each entry must hold a value.
				ims[i].type = i+1;
				ims[i].ShowAll(returnData.data.isOpens[i].Value);
			}
		}
	}


	public void OnClickShowInstance(){
		
		InstancePostData data = new InstancePostData();
		
        StartCoroutine(HttpHelper.instanceList(this, data, InstanceFromWWW));
	}
	
	public void OnClose()
	{
		gameManager.uiController.closeSecondLayer();
		
		gameManager.uiController.excuteUIEventHint();
	}
	
	public void OnRuleClick(){
		string title = "副本规则";
		CommonMethod.ShowRule(Rule.INSTANCERULE, title, false);
	}

}
