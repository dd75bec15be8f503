/*
 * Red packet popup with three views switched by ShowType: the pre-open animation, an opening view
 * with the sender's details, and a result view. ShowAll asks whether a packet is waiting. If one
 * is, the sender is shown; otherwise the result view shows the nothing-received marker.
 * OnClick_getMoney then claims the packet, runs UpdateData, sums the reward amounts and hides the
 * red packet button.
 */
using System;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;
using UnityEngine;

public class RedEnvelopePage : ManagerFinder {

	public GameObject before;
	public GameObject all;
	public GameObject over;
	public GameObject opening;
	public UILabel nameLB;
	public GameObject head;
	public UILabel infoLB;
	public UILabel setNumberLB;
	public UILabel blessingLB;
	public UILabel getMoneyNum;
	public GameObject noGet;

	public void ShowBefore() {
		this.ShowType(1);
		// The tween is enabled and rewound on each call, so the intro plays from its start every
		// time the view opens.
		this.before.GetComponentInChildren<TweenScale>().enabled = true;
		this.before.GetComponentInChildren<TweenScale>().ResetToBeginning();
	}

	public void TweenOverShow() {
		// The button is re-shown only if it exists; the popup is then closed through CloseBefore.
		if (this.gameManager.uiController.RNAR.redMoneyBtn != null) {
			GameObject t = this.gameManager.uiController.RNAR.redMoneyBtn;
			t.SetActive(true);
		}
		this.CloseBefore();
	}

	public void ShowAll() {
		GetRedPacketPostData prd = new GetRedPacketPostData();
		prd.playerId = this.gameManager.dataManager.player.playerId + string.Empty;
		StartCoroutine(HttpHelper.redPacketComming(this, prd, getRedPacketBeforeFromWWW));
	}

	public void getRedPacketBeforeFromWWW(GetRedPacketReturnData returnData) {
		if (returnData.data.redPacket != null) {
			this.ShowType(2);
			RedPacketData rData = returnData.data.redPacket;
			this.nameLB.text = rData.nickName + " [5e0000]" + rData.subDesc + "[-]";
			this.infoLB.text = "发送   " + rData.desc;
			// The portrait is drawn only when head is a key in heroInfoDict; otherwise the head
			// object is left as is.
			if (this.gameManager.heroInfoDict.ContainsKey(rData.head)) {
				HeroPictrueShow.ShowHeroPictrue(rData.head + "_head", this.head, true);
			}
		} else {
			this.ShowType(3);
			this.getMoneyNum.gameObject.SetActive(false);
			this.noGet.SetActive(true);
			this.gameManager.uiController.RNAR.redMoneyBtn.SetActive(false);
		}
	}

	public void OnClose() {
		gameManager.uiController.closePopupObject();
		// Closing here also resumes the hero's walk, which CloseBefore does not.
		this.gameManager.hero.resumeWalk();
	}

	public void CloseBefore() {
		this.gameManager.uiController.closePopupObject();
	}

	public void OnClick_getMoney() {
		GetRedPacketPostData prd = new GetRedPacketPostData();
		prd.playerId = this.gameManager.dataManager.player.playerId + string.Empty;
		StartCoroutine(HttpHelper.getRedPacket(this, prd, getRedPacketFromWWW));
	}

	private void getRedPacketFromWWW(GetRedPacketReturnData returnData) {
		UpdatePlayer up = new UpdatePlayer();
		up.UpdateData(returnData.data);
		this.ShowType(3);
		int num = 0;
		if (returnData.data.rewards != null && returnData.data.rewards.Count > 0) {
			List<Reward> rewards = returnData.data.rewards;
			for (int i = 0; i < rewards.Count; i++) {
				// Amounts are totalled across all rewards, so rewards of 5 and 12 show as X17.
				num += rewards[i].num.Value;
			}
			this.getMoneyNum.gameObject.SetActive(true);
			this.noGet.SetActive(false);
			this.getMoneyNum.text = "X" + num;
			// Range with int arguments excludes the upper bound, so the index is 0 to 3 into
			// REDPAGE_LABEL.
			int rndNum = UnityEngine.Random.Range(0, 4);
			this.blessingLB.gameObject.SetActive(true);
			this.blessingLB.text = FixedString.REDPAGE_LABEL[rndNum];
		} else {
			this.getMoneyNum.gameObject.SetActive(false);
			this.noGet.SetActive(true);
		}
		this.gameManager.uiController.RNAR.redMoneyBtn.SetActive(false);
	}

	private void ShowType(int type) {
		switch (type) {
		case 1:
			this.before.SetActive(true);
			this.all.SetActive(false);
			break;
		case 2:
			this.before.SetActive(false);
			this.all.SetActive(true);
			this.opening.SetActive(true);
			this.over.SetActive(false);
			break;
		case 3:
			this.before.SetActive(false);
			this.all.SetActive(true);
			this.opening.SetActive(false);
			this.over.SetActive(true);
			break;
		}
	}

}
