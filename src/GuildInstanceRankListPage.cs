/*
 * Damage ranking page reached from an instance detail page. ShowAll keeps the instance id and
 * draws a ranking from whichever list the reply fills: guild damage first, otherwise world damage.
 * The chosen type also decides the page title and which damage field each row shows. OnClose uses
 * the stored id to reload and reopen the detail page, and falls back to closing the third layer.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;

public class GuildInstanceRankListPage : ManagerFinder
{
    public UILabel nameLB;
    private List<GuildRankDamage> my_guildRanks;
    /// <summary>
    /// -1 means no instance was given, and OnClose then just closes the layer.
    /// </summary>
    private int instanceId=-1;
    public GameObject scrollView;
    private GameObject dpsGrid;

    /// <summary>
    /// When both lists are null, nothing is drawn and the title is unchanged, but the id is still
    /// stored for OnClose.
    /// </summary>
    public void ShowAll(GuildInstanceReturnData returnData,int instanceId)
    {
        this.instanceId = instanceId;
        if (returnData.data.guildDamage != null)
        {
            my_guildRanks = returnData.data.guildDamage;
            ShowList(1);
            SetName(1);
        }
        else if (returnData.data.worldGuildDamage !=null)
        {
            my_guildRanks = returnData.data.worldGuildDamage;
            ShowList(2);
            SetName(2);
        }
     }

    /// <summary>
    /// type 1 rows show damage and type 2 rows show historyDamage. Other values draw rows with only
    /// a name and a rank.
    /// </summary>
    private void ShowList(int type)
    {
        // A null or empty list keeps the previous grid, since deleteAllranks runs only inside this
        // check.
        if (my_guildRanks != null && my_guildRanks.Count > 0)
        {
            deleteAllranks();

            dpsGrid = Instantiate(Resources.Load("Prefabs/page/guild/gridGuild")) as GameObject;
            MyUtil.initOneObject(dpsGrid, scrollView);
            // Every bar is scaled against the first row. maxDamage is taken from its damage, or
            // from historyDamage when damage is null, whatever the type. For example, a first row
            // of 2000 and a row of 500 give a bar of 0.25.
            float maxDamage = 0;
            for (int i = 0; i < my_guildRanks.Count; i++)
            {
                GameObject dps = Instantiate(Resources.Load("Prefabs/page/guild/dpsGameObject")) as GameObject;
                MyUtil.initOneObject(dps, dpsGrid);
                // The head picture is set only when the head code is a known hero.
                if (gameManager.heroInfoDict.ContainsKey(my_guildRanks[i].head))
                {
                    HeroPictrueShow.ShowHeroPictrue(my_guildRanks[i].head + "_head",
                    dps.transform.FindChild("head").gameObject, true);
                }

                if (i == 0)
                {
                    if (my_guildRanks[0].damage != null)
                    {
                        maxDamage = my_guildRanks[0].damage.Value;
                    }
                    else if (my_guildRanks[0].historyDamage !=null)
                    {
                        maxDamage = my_guildRanks[0].historyDamage.Value;
                    }
                }
                dps.transform.FindChild("dps").GetChild(0).GetComponent<UILabel>().text = my_guildRanks[i].nickname;
                // Ranks are 1-based and follow the list's order.
                dps.transform.FindChild("ranking").GetComponent<UILabel>().text = (i + 1) + "";
                if (type == 1)
                {
                    dps.transform.FindChild("dps").GetChild(1).GetComponent<UILabel>().text = my_guildRanks[i].damage + "";
                    // damage.Value throws for any row whose damage is null.
                    dps.transform.FindChild("greenBar").GetComponentInChildren<UISlider>().value = my_guildRanks[i].damage.Value / maxDamage;
                }
                else if (type==2)
                {
                    dps.transform.FindChild("dps").GetChild(1).GetComponent<UILabel>().text = my_guildRanks[i].historyDamage + "";
                    dps.transform.FindChild("greenBar").GetComponentInChildren<UISlider>().value = my_guildRanks[i].historyDamage.Value / maxDamage;
                }
                
            }
            CommonMethod.RefreshGridArrangement(dpsGrid, 5);
        }
    }

    public void OnClose()
    {
        // A stored id reloads that instance, and the reply reopens the detail page in place of
        // this one.
        if (instanceId >= 0)
        {
            GuildInstanceInfoPostData postData = new GuildInstanceInfoPostData();
            postData.playerId = gameManager.dataManager.player.playerId.ToString();
            postData.guildId = gameManager.dataManager.player.guildId.ToString();
            postData.instanceId = instanceId.ToString();
            StartCoroutine(HttpHelper.getGuildInstanceInfo(this, postData, getGuildInstanceInfoFromWWW));
        }
        else
        {
            gameManager.uiController.closeThirdLayer();
        }
        
    }

    private void getGuildInstanceInfoFromWWW(GuildInstanceReturnData returnData)
    {
        GameObject info = gameManager.uiController.showThirdLayerPage("guildInstanceInfo_2_1_1");
        // The detail page is filled through its public reply handler, exactly as its own request
        // would fill it.
        info.GetComponent<GuildInstanceInfoPage>().getGuildInstanceInfoFromWWW(returnData);
    }

    /**
     * 删除所有的rank的游戏物体
     **/
    public void deleteAllranks()
    {
        if (dpsGrid != null)
        {
            Destroy(dpsGrid);
        }
    }

    /**
     * 为界面设定名字
     **/
    public void SetName(int type)
    {
        if (type == 1)
        {
            nameLB.text = "公会伤害排行榜";
        }
        else if (type == 2)
        {
            nameLB.text = "世界伤害排行榜";
        }
        else
        {
            nameLB.text = "排行榜";
        }
    }
}
