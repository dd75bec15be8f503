/*
 * One row of the boss-fight ranking. Assigning rankData fills the labels or hides the row on null,
 * and effectAbility pulses the ability label.
 */
using UnityEngine;

public class HurtRankWidget : MonoBehaviour {
    public UILabel labelName;
    public UILabel labelRank;
    public UILabel labelHurt;
    public UILabel labelAblity;
    public UILabel labelGold;
    BossData.RankData m_rankData;
    public BossData.RankData rankData{
        set{
            m_rankData = value;
            if(m_rankData == null)
                gameObject.SetActive(false);
            else{
                gameObject.SetActive(true);
                // Each label is optional, so the same widget can serve rows that show only some
                // fields.
                if(labelName!=null)
                    labelName.text = m_rankData.nickname;
                if(labelHurt!=null)
                    labelHurt.text = m_rankData.damage+"";
                if(labelRank!=null)
                    labelRank.text = m_rankData.rank+"";
                if(labelAblity!=null)
                    labelAblity.text = "+"+(m_rankData.ability-100)+"%";
                if(labelGold!=null)
                    labelGold.text = m_rankData.gold+"";
            }
        }
    }

    public void effectAbility(){
        // The label grows to 1.5x in 0.5 seconds, and the finish callback shrinks it back;
        // clearing onFinished lets the callback run only once per effect.
        TweenScale ts = TweenScale.Begin(labelAblity.gameObject,0.5f,new Vector3(1.5f,1.5f,1));
        ts.onFinished.Add(new EventDelegate(delegate() {
            TweenScale.Begin(labelAblity.gameObject,0.5f,new Vector3(1f,1f,1));
            ts.onFinished.Clear();
        }));
        // Ignoring time scale keeps the pulse playing even when game time is slowed or paused.
        ts.ignoreTimeScale = true;
        ts.from = Vector3.one;
    }
}
