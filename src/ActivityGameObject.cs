/*
 * One activity case row. ShowAll fills labels, a progress slider, the action button and reward
 * icons from an ActivityContent. OnGetRewardClick forwards a claim or purchase to the owning
 * ActivityInfo. The button's caption and enabled state come from status, and only statuses 2 and 8
 * go on to a request.
 */
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;

public class ActivityGameObject : ManagerFinder {
	public UILabel name;
	public UILabel time;
	public UILabel currfinsh;
	public UISprite[] rewardSprites;
	public UILabel[] rewardLabels;
	public GameObject pickBT;
	public UILabel worthLB;
	public UILabel priceLB;
	public ItemShowDetails[] isd;

	private ActivityContent activityContent;
	private ActivityInfo activityInfo;

	public void OnGetRewardClick() {
		if (this.activityContent != null) {
			int status = this.activityContent.status.Value;
			// These are the two statuses ShowAll leaves enabled; any other status does nothing
			// here.
			if (status == 2 || status == 8) {
				if (this.activityInfo != null) {
					// Status 8 has a gold price. If the player's gold is below it, the VIP shop
					// opens instead of sending the request: for example, gold 50 against a price
					// of 80.
					if (status == 8 && this.gameManager.dataManager.player.gold.Value < this.activityContent.price.Value) {
						CommonMethod.GoToVipShop();
						return;
					}
					this.activityInfo.OnClickGetRewards(this.activityContent.activeCode, this.activityContent.rewardCode);
				}
			}
		}
	}

	public void ShowAll(ActivityContent activityContent, ActivityInfo activityInfo) {
		this.activityContent = activityContent;
		this.activityInfo = activityInfo;
		this.name.text = activityContent.name;
		this.currfinsh.gameObject.SetActive(true);
		this.currfinsh.text = activityContent.currentValue + "/" + activityContent.limitValue;
		// Progress is current over limit as floats, so 3 of 10 puts the slider at 0.3.
		this.currfinsh.GetComponentInChildren<UISlider>().value = (float)activityContent.currentValue.Value / (float)activityContent.limitValue.Value;
		this.time.text = activityContent.intro;
		this.worthLB.text = activityContent.worth + string.Empty;
		// The price label appears only when the content carries a price.
		if (activityContent.price.HasValue) {
			this.priceLB.gameObject.SetActive(true);
			this.priceLB.text = activityContent.price + string.Empty;
		} else {
			this.priceLB.gameObject.SetActive(false);
		}
		int status = activityContent.status.Value;
		UIButton btn = this.pickBT.GetComponent<UIButton>();
		// Statuses 2 and 8 keep the button clickable. Statuses 1, 3, 7 and 9, and any unlisted
		// status, tint it with the button's disabled colour and switch the UIButton off.
		switch (status) {
		case 1:
			this.pickBT.GetComponentInChildren<UILabel>().text = "领取";
			this.pickBT.GetComponent<UISprite>().color = btn.disabledColor;
			btn.enabled = false;
			break;
		case 2:
			this.pickBT.GetComponentInChildren<UILabel>().text = "领取";
			break;
		case 3:
			this.pickBT.GetComponentInChildren<UILabel>().text = "已领取";
			this.pickBT.GetComponent<UISprite>().color = btn.disabledColor;
			btn.enabled = false;
			break;
		case 7:
			this.pickBT.GetComponentInChildren<UILabel>().text = "购买";
			this.pickBT.GetComponent<UISprite>().color = btn.disabledColor;
			btn.enabled = false;
			break;
		case 8:
			this.pickBT.GetComponentInChildren<UILabel>().text = "购买";
			break;
		case 9:
			this.pickBT.GetComponentInChildren<UILabel>().text = "已购买";
			this.pickBT.GetComponent<UISprite>().color = btn.disabledColor;
			btn.enabled = false;
			break;
		default:
			this.pickBT.GetComponentInChildren<UILabel>().text = "领取";
			this.pickBT.GetComponent<UISprite>().color = btn.disabledColor;
			btn.enabled = false;
			break;
		}

		if (activityContent.reward.Count > 0) {
			for (int i = 0; i < activityContent.reward.Count; i++) {
				this.rewardSprites[i].gameObject.SetActive(true);
				// The sprite name is cleared before RewardsShowInBG sets it for this reward.
				this.rewardSprites[i].GetComponent<UISprite>().spriteName = string.Empty;
				UISprite spritePicture = this.rewardSprites[i].GetComponent<UISprite>();
				UILabel rewardNumberLabel = this.rewardLabels[i].GetComponent<UILabel>();
				RewardsShowInBG.ShowReward(activityContent.reward[i], spritePicture, rewardNumberLabel, gameManager, this.rewardSprites[i].transform.parent.gameObject);
				rewardNumberLabel.text = activityContent.reward[i].num + string.Empty;
				// isd may hold fewer slots than there are rewards; extra rewards still get an icon
				// and count but no details.
				if (i < this.isd.Length) {
                    this.isd[i].ShowAll(activityContent.reward[i].code, activityContent.reward[i].type);
				}
			}
		}
	}
}
