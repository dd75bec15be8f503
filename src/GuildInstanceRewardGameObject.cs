/*
 * One row of the instance reward table. ShowAll writes the rank number, then fills one sprite and
 * count label per reward by index and hooks the matching detail widget when one exists. The caller
 * must pass no more rewards than there are sprite and label slots, or indexing throws.
 */
using System.Collections.Generic;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;
using Com.Belveza.Sgyy.Init;

public class GuildInstanceRewardGameObject : ManagerFinder
{
    public UISprite[] rewardSprites;
    public UILabel[] rewardLabels;
    public UILabel rankLB;
    public ItemShowDetails[] isd;

    public void ShowAll(List<Reward> LR,int rankNum)
    {
        rankLB.text = rankNum + "";
        for (int i = 0; i < LR.Count; i++)
        {
            rewardSprites[i].gameObject.SetActive(true);
            // The sprite name is cleared before ShowReward draws the reward.
            rewardSprites[i].GetComponent<UISprite>().spriteName = "";

            UISprite sprite = rewardSprites[i].GetComponent<UISprite>();
            UILabel label = rewardLabels[i].GetComponent<UILabel>();

            RewardsShowInBG.ShowReward(LR[i], sprite, label, gameManager, rewardSprites[i].transform.parent.gameObject);


            // The count text is always written, but its label is only made visible when num is
            // above 0. Otherwise the label keeps its prefab visibility.
            label.text = LR[i].num+"";
            if (LR[i].num != null && LR[i].num.Value > 0)
            {
                label.gameObject.SetActive(true);
            }
            // Rewards beyond the length of isd get no detail widget.
            if (i < isd.Length)
            {
                isd[i].ShowAll(LR[i].code, LR[i].type);
            }
        }
    }
}
