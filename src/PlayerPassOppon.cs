/*
 * One opponent slot. A click forwards its opponent data and 1-based opponNumber to the Expedition
 * on the second layer. ShowNowOppon attaches a highlight effect scaled to 1.8, and CloseArrow
 * destroys it.
 */
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;

public class PlayerPassOppon : ManagerFinder {
	//位置
	public int opponNumber = 0;
	public UISprite nowOppon;
	public GameObject effectObj;


	public PassOppo passOppo =new PassOppo();

	public void OnHeadClick()
	{
		gameManager.uiController.secondLayerObject.GetComponent<Expedition>().OnHeadSpritClick(passOppo,opponNumber);
	}

	public void ShowNowOppon()
	{
		effectObj = ShowLJEffect.ShowEffect(this.transform.gameObject, "yuanzheng", 10, true);
		effectObj.transform.localScale = new Vector3(1.8f,1.8f,1f);
	}

	public void CloseArrow()
	{
		if(effectObj != null)
		{
			Destroy(effectObj.gameObject);
		}
	}
}
