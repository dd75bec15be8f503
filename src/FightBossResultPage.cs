/*
 * The result panel that FightBossPage.requestResult fills. It hides its reward info panel on each
 * enable and shows it on request, and back only hides the panel.
 */
using UnityEngine;

public class FightBossResultPage : MonoBehaviour {
    public HurtRankWidget selfRankWidget;
    public RewardListWidget selfRewardListWidget;
    public HurtRankWidget[] roleRanks;
    public ImageTextWidget imageTextWidget;
    public UILabel labelLastHit;
    public UILabel labelMaxHurt;
    public GameObject objectLastHit;

    void OnEnable(){
        imageTextWidget.gameObject.SetActive(false);
    }
    public void rewardInfo(){
        imageTextWidget.gameObject.SetActive(true);
    }

    public void back(){
        this.gameObject.SetActive(false);
    }
}
