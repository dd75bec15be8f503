/*
 * Turns a ChangeInfo's reward list into on-screen reward entries. ShowAllRewardS opens the rewards
 * dialog when no target is given and adds a grid under its ScrollView. For each reward with a
 * positive count, it instantiates an entry prefab and passes that entry's sprite, label and frame
 * to ShowReward. ShowReward chooses a picture and a colored label by reward type. Currencies use
 * fixed prop icons, while heroes, equipment and props look up names and qualities in
 * GameManagerController's dictionaries and set a quality frame. Unknown types are only logged.
 */
using System;
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.Init 
{
	public class RewardsShowInBG : ManagerFinder
	{
		/// <summary>
		/// 直接通过奖励弹出框展示传递进来的奖励
		/// </summary>
		/// <param name="changeInfo">Change info.</param>
		/// <param name="objReward">Object reward.</param>
		public static void ShowAllRewardS (ChangeInfo changeInfo,GameManagerController gameManager,GameObject objReward = null)
		{
			// Without a caller-supplied dialog, a new popup is shown, placed 153 units down, and
			// given CommonClose and UIButton components.
			if (objReward == null) {
				objReward = gameManager.uiController.showPopup ("Prefabs/dialogRewards");
				objReward.transform.localPosition = new Vector3 (0, -153.0f, 0);
				objReward.AddComponent<CommonClose>();
				objReward.AddComponent<UIButton>();

			}
			
			// A new grid is added on every call, so passing an existing objReward adds another
			// grid alongside any earlier entries.
			GameObject grid11 = UnityEngine.Object.Instantiate (Resources.Load ("Prefabs/page/common/reward/gridReward")) as GameObject;
			MyUtil.initOneObject (grid11, objReward.transform.FindChild ("ScrollView").gameObject);
			
			foreach (Reward reward in changeInfo.rewards) {
				// Rewards with a zero or negative count get no entry.
				if(reward.num.Value>0){
					GameObject gameObject= UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/common/reward/rewardGameObject")) as GameObject;
					MyUtil.initOneObject(gameObject,grid11);
					
					UISprite picture1 = gameObject.transform.FindChild("picture").FindChild("Sprite").GetComponent<UISprite>();
					UILabel number = gameObject.transform.FindChild("Label").GetComponent<UILabel>();
					
					// The picture object also serves as the quality frame, while its Sprite child
					// receives the icon.
					ShowReward(reward,picture1,number,gameManager,gameObject.transform.FindChild("picture").gameObject);
				}
			}
		}
		/// <summary>
		/// 通过奖励动态生成其展示的形式
		/// </summary>
		/// <param name="reward">Reward.</param>
		/// <param name="pictureFrame">Picture frame.</param>
		public static void ShowReward (Reward reward,UISprite picture,UILabel number,GameManagerController gameManager,GameObject pictureFrame=null)
		{
			
			// Types match by exact string. Each branch sets an icon and an NGUI color-tagged
			// label; for example, 500 silver gives "[fff954]银币 X[-] [ffc560]500[-]".
			if (reward.type.Equals ("silver")) {
				
				string rewardPictrue = "xt_yinbi";
				HeroPictrueShow.ShowPropPictrue (picture.gameObject, rewardPictrue);
				
				number.text = "[fff954]银币 X[-] [ffc560]" + reward.num.Value + "[-]";
			} else if (reward.type.Equals ("gold")) {
				
				string rewardPictrue = "xt_yuanbao";
				HeroPictrueShow.ShowPropPictrue (picture.gameObject, rewardPictrue);
				
				number.text = "[fff954]元宝 X[-] [ffc560]" + reward.num.Value + "[-]";
			} else if (reward.type.Equals ("guildPoint")) {
				string rewardPictrue = "xt_ghb";
				HeroPictrueShow.ShowPropPictrue (picture.gameObject, rewardPictrue);
				
				number.text = "[fff954]公会币 X[-] [ffc560]" + reward.num.Value + "[-]";
			} else if (reward.type.Equals ("hero")) {
				
				// The hero head goes into the heroHead sibling of the picture sprite, and the
				// label shows no count.
				HeroPictrueShow.ShowHeroPictrue (gameManager.heroInfoDict [reward.code].headPrefix, picture.transform.parent.FindChild ("heroHead").gameObject);
				
				number.text = "[fff954]" + gameManager.heroInfoDict [reward.code].heroName + "[-] ";
				// The frame changes only if the player already owns the hero, using m0_wjk plus
				// that hero's quality.
				if (pictureFrame != null && gameManager.dataManager.playerHeros.ContainsKey (reward.code)) {
					pictureFrame.GetComponent<UISprite> ().spriteName = "m0_wjk" + gameManager.dataManager.playerHeros [reward.code].heroQuality;
				}
			} else if (reward.type.Equals ("equip")) {
				
				// Equipment uses zbAtlas directly instead of an icon prefab. The sprite name drops
				// the code's last character, so code "abc1" shows sprite "abc".
				picture.atlas=gameManager.uiController.RNAR.zbAtlas;
				picture.spriteName = reward.code.Substring (0, reward.code.Length - 1);
				
				number.text = "[fff954]" + gameManager.equipDic [reward.code].equipName + " X[-] [ffc560]" + reward.num.Value + "[-]";
				if (pictureFrame != null && gameManager.equipDic.ContainsKey (reward.code)) {
					// For example, equipQuality 3 gives frame sprite m0_wpk3.
					pictureFrame.GetComponent<UISprite> ().spriteName = "m0_wpk" + gameManager.equipDic [reward.code].equipQuality;
				}
			} else if (reward.type.Equals ("prop")||reward.type.Equals("heroToStone")) {//如果是武将就展示神将图片
				HeroPictrueShow.ShowPropPictrue (picture.gameObject, reward.code);
				// propType 2 makes the prop also show a hero head with an overlay.
				if(gameManager.propDic [reward.code].propType == 2){//如果是武将 在头上盖个已经拥有
					// The hero code is the prop code minus its first three characters, so "xxxh01"
					// gives "h01".
					string heroCode = reward.code.Substring(3,reward.code.Length-3);
					HeroPictrueShow.ShowHeroPictrue (gameManager.heroInfoDict [heroCode].headPrefix, picture.transform.parent.FindChild ("heroHead").gameObject);
					
					GameObject propmask = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/hero/HSMask")) as GameObject;
					MyUtil.initOneObject(propmask,picture.transform.parent.FindChild ("heroHead").gameObject);
					// Depth 4 puts the mask above the hero icon, which ShowHeroPictrue sets to
					// depth 3.
					propmask.GetComponent<UISprite>().depth = 4;
					
					if (pictureFrame != null && gameManager.propDic.ContainsKey (reward.code)) {
						// Hero-type props use the hero frame family m0_wjk with the prop's
						// quality.
						pictureFrame.GetComponent<UISprite> ().spriteName = "m0_wjk" + gameManager.propDic [reward.code].propQuality;
					}
				}
				
				number.text = "[fff954]" + gameManager.propDic [reward.code].propName + " X[-] [ffc560]" + reward.num.Value + "[-]";
			} else if (reward.type.Equals ("exp")) {
				string rewardPictrue = "xt_jingyan";
				HeroPictrueShow.ShowPropPictrue (picture.gameObject, rewardPictrue);
				
				number.text = "[fff954]主公经验 X[-] [ffc560]" + reward.num.Value + "[-]";
			} else if (reward.type.Equals ("vitality")) {
				
				string rewardPictrue = "xt_tili";
				HeroPictrueShow.ShowPropPictrue (picture.gameObject, rewardPictrue);
				
				number.text = "[fff954]体力 X[-] [ffc560]" + reward.num.Value + "[-]";
				
			} else if (reward.type.Equals ("taskPoint")) {
				string rewardPictrue = "xt_lingpai";
				HeroPictrueShow.ShowPropPictrue (picture.gameObject, rewardPictrue);
				
				number.text = "[fff954]令牌 X[-] [ffc560]" + reward.num.Value + "[-]";
				
			} else if (reward.type.Equals ("honor")) {
				string rewardPictrue = "xt_gongxun";
				HeroPictrueShow.ShowPropPictrue (picture.gameObject, rewardPictrue);
				
				number.text = "[fff954]功勋 X[-] [ffc560]" + reward.num.Value + "[-]";
				
			} else {//不是货币
				// An unknown type leaves the picture and label untouched and only logs an error.
				Debug.LogError ("奖励类型不匹配 " + reward.type);
			}
		}
	}
}
