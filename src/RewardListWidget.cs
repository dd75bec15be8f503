/*
 * Shows a reward list as three counts, silver, gold and honor. Assigning rewardData resets all
 * three to "x0" and fills in the types present; null hides the widget.
 */
using UnityEngine;

public class RewardListWidget : MonoBehaviour {
    public UILabel labelYL;
    public UILabel labelYB;
    public UILabel labelXZ;
    BossData.RewardData[] m_rewardData;

    public BossData.RewardData[] rewardData{
        set{
            m_rewardData = value;
            if(m_rewardData == null)
                gameObject.SetActive(false);
            else{
                gameObject.SetActive(true);
                labelYL.text = "x"+"0";
                labelYB.text = "x"+"0";
                labelXZ.text = "x"+"0";
                // If a type appears twice, the later num wins; silver 50 then gold 5 gives "x50",
                // "x5", "x0".
                foreach(BossData.RewardData item in m_rewardData){
                    switch(item.type){
                    case "silver":
                        labelYL.text = "x"+item.num;
                        break;
                    case "gold":
                        labelYB.text = "x"+item.num;
                        break;
                    case "honor":
                        labelXZ.text = "x"+item.num;
                        break;
                    }
                }
            }
        }
    }
}
