/*
 * One reward chest slot. A click passes its 1-based rewasNumber and its waiting effect to
 * Expedition.OnClickRewas, which plays the opening animation on that effect. ShowNowOppon creates
 * the effect and shows its background; CloseArrow hides the arrow sprite.
 */
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;

public class PlayerPassRewas : ManagerFinder {
	//宝箱位置
	public int rewasNumber = 0;
	//箭头
	public UISprite nowOppon;
	//effect
	private GameObject effectObj;

	/// <summary>
	/// 关卡宝箱点击
	/// </summary>
	public void OnChestClick()
	{
		gameManager.uiController.secondLayerObject.GetComponent<Expedition>().OnClickRewas(rewasNumber,effectObj);
	}

	public void ShowNowOppon()
	{
		effectObj = ShowLJEffect.ShowEffect(this.transform.gameObject, "bx_wait", 10, true);
		effectObj.GetComponent<LJEffectGameObject>().bj.gameObject.SetActive(true);
		effectObj.transform.localScale = new Vector3(1.5f,1.5f,1f);
	}
	public void CloseArrow()
	{
		nowOppon.gameObject.SetActive(false);
	}



}
