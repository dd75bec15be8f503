/*
 * Shows one row of an enemy or robbery list. Assigning data fills the name, level and portrait,
 * then builds either the hatred view or the robbed-resource view. Clicking the row hands the
 * record back to the owning EnemyListPage, and the video button fetches a fight record over HTTP
 * and starts a replay. The data setter reads robType and showEnemy, so both must be set before
 * data is assigned.
 */
using System;
using Com.Belveza.Sgyy.Fight;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using UnityEngine;

public class EnemyInfoWidget : HintBase
{
    public EnemyListPage enemyListPage;
    public new UILabel labelName;
    public UILabel labelGrade;
    public GameObject head;
    public UILabel labelHate;
    public GameObject videoBtn;
    public GameObject BTN;
    public GameObject enemyObject;
    public GameObject robeObject;
    public UILabel labelRobeNum;
    public UILabel labelRobeTime;
    public UISprite spriteRobeType;
    public int robType; //2表示夺取别人
    private EnemyData m_data;

    /// <summary>
    /// Chooses which view the data setter builds: true shows the hatred panel, false shows the
    /// robbery panel with its video button.
    /// </summary>
    [HideInInspector] public bool showEnemy = true;

    public EnemyData data
    {
        set
        {
            m_data = value;
            labelName.text = m_data.attPlayerName;
            labelGrade.text = m_data.attPlayerLevel + "级";
            if (head != null)
            {
                // Removes the portrait shown before, so reusing the row for another record does
                // not stack heads. A new one is added only when attPlayerHead is non-empty, and
                // that key must exist in heroInfoDict.
                if (head.transform.childCount > 0)
                    Destroy(head.transform.GetChild(0).gameObject);
                if (!string.IsNullOrEmpty(m_data.attPlayerHead))
                    HeroPictrueShow.ShowHeroPictrue(ManagerFinder.instance.heroInfoDict[m_data.attPlayerHead].headPrefix,
                        head, true);
            }

            if (robType == 2)
                BTN.gameObject.SetActive(false);
            else
                BTN.gameObject.SetActive(true);
            if (showEnemy)
            {
                enemyObject.SetActive(true);
                labelHate.text = "仇恨指数:" + m_data.hatred;
                robeObject.SetActive(false);
                videoBtn.SetActive(false);
            }
            else
            {
                enemyObject.SetActive(false);
                robeObject.SetActive(true);
                if (robType == 2)
                    robeObject.transform.FindChild("info").GetComponent<UILabel>().text = "抢夺资源";
                else
                    robeObject.transform.FindChild("info").GetComponent<UILabel>().text = "被抢资源";
                labelRobeNum.text = string.Empty + m_data.robbedNum;
                videoBtn.SetActive(true);
                // mineCode must contain at least one underscore, and the segment after the first
                // one picks the currency icon. For example, a code like "x_silver" gives the
                // silver sprite and anything else gives the other sprite.
                var s = m_data.mineCode.Split(new[] {'_'});
                if (s[1] == "silver")
                    spriteRobeType.spriteName = "m0_qianbi";
                else
                    spriteRobeType.spriteName = "m0_yuanbao";
                labelRobeTime.text = m_data.robDate;
            }
        }
    }

    public void onClick_Widget()
    {
        enemyListPage.showEnemyMines(m_data);
    }

    /// <summary>
    /// 观看录像数据
    /// </summary>
    public void onClick_showVideo()
    {
        if (m_data.attPlayerId != 0) //当未找到对手时，id为0，不允许点击观看录像
        {
            var epd = new EnemyVideoPostData();
            epd.id = m_data.robMineId + string.Empty;
            epd.playerId = gameManager.dataManager.player.playerId + string.Empty;
            // Both ids are sent as strings, and when the request finishes, enemyVideoFromWWW
            // receives the reply.
            StartCoroutine(HttpHelper.getMineVideo(this, epd,
                enemyVideoFromWWW));
        }
    }

    private void enemyVideoFromWWW(EnemyVideoReturnData returnData)
    {
        // Replays the returned fight record in watch-record mode and passes no extra callback.
        FightLogic.instance.startWatchFight(gameManager, returnData.data.fightRecord, FightEnterType.WatchRecord, null);
    }
}
