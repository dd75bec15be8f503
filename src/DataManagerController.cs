/*
 * Keeps the player's client-side data in one component: task read and order tables, cached heroes,
 * props, equipment and formations, the player and instance records, and the level story table
 * loaded from a text asset. initData resets the session id and the player state. It must run
 * before the formation methods, because it creates playerFormations and player. Formations are
 * saved in PlayerPrefs under keys such as 42_pvp_p and mirrored in playerFormations;
 * loadPlayerFormations and getPlayerFormation read them, and flushPlayerFormations writes them.
 */
using Nortadex.Www;
using Nortadex.Entity.LevelStroy;
using Nortadex.Task;
using Com.Belveza.Sgyy.JsonEntity;
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using Nortadex.Www.GetAllInfo;

/// <summary>
/// 数据管理类
/// </summary>
public class DataManagerController : MonoBehaviour
{
    /// <summary>
    /// 任务读取结果字典
    /// </summary>
    public Dictionary<int, List<string>> taskReadDic = new Dictionary<int, List<string>>();
    /// <summary>
    /// 任务排序字典
    /// </summary>
    public Dictionary<string, int> taskOrderDic = new Dictionary<string, int>();
    /// <summary>
    /// 佣兵技能列表
    /// </summary>
    public Dictionary<string, int> guildSkillsList = new Dictionary<string, int>();

    #region 用于缓存服务器过来的玩家数据中的玩家属性数据
    public Dictionary<string, PlayerHero> playerHeros = new Dictionary<string, PlayerHero>();
    public Dictionary<string, PlayerProp> playerProps = new Dictionary<string, PlayerProp>();
    public Dictionary<string, PlayerEquip> playerEquips = new Dictionary<string, PlayerEquip>();
    public Dictionary<int, PlayerFormation> PlayerFormation = new Dictionary<int, PlayerFormation>();
    #endregion

    /// <summary>
    /// 玩家数据
    /// </summary>
    public Player player;
    /// <summary>
    /// 副本数据
    /// </summary>
    public InstanceData instanceData;
    /// <summary>
    /// 阵型数据
    /// </summary>
    Dictionary<string, PlayerFormation> playerFormations;

    /// <summary>
    /// 全部资源信息
    /// </summary>
    public List<Resc> assetResList;
    /// <summary>
    /// 关卡剧情数据
    /// </summary>
    public Dictionary<string, Data> levelStoryDic;

    /// <summary>
    /// 获取任务未读数
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int getUnReadTask(int type)
    {
        // Counts the ids listed for the type; a type with no entry counts as 0.
        if (taskReadDic.ContainsKey(type))
        {
            return taskReadDic[type].Count;
        }
        return 0;
    }

    /// <summary>
    /// 任务是否已读
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool isTaskRead(int type, string id)
    {
        if (taskReadDic.ContainsKey(type))
        {
            // An id counts as read when it is absent from its type's list, and every id of an
            // unknown type counts as read.
            return (taskReadDic[type].IndexOf(id) == -1);
        }
        return true;
    }

    /// <summary>
    /// 添加新任务到任务未读列表
    /// </summary>
    /// <param name="gameManager"></param>
    /// <param name="id"></param>
    /// <param name="add"></param>
    public void addNewTask(GameManagerController gameManager, string id, int add)
    {
        // type becomes the key of the first taskSystem group that contains id. The key is parsed
        // with int.Parse, which throws FormatException on a non-numeric key. type stays 0 when no
        // group holds the id.
        int type = 0;
        foreach (KeyValuePair<string, Dictionary<string, Nortadex.Task.TaskInfo>> ll in gameManager.taskSystem)
        {
            if (ll.Value.ContainsKey(id))
            {
                type = int.Parse(ll.Key);
                break;
            }
        }
    }

    /// <summary>
    /// 初始化玩家信息
    /// </summary>
    public void initData()
    {
        // taskReadDic and guildSkillsList are left as they are; everything else here is replaced
        // or emptied.
        GameManagerController.jsessionid = null;
        playerFormations = new Dictionary<string, PlayerFormation>();
        instanceData = new InstanceData();
        player = new Player();
        taskOrderDic.Clear();
        playerHeros.Clear();
        playerProps.Clear();
        playerEquips.Clear();
        PlayerFormation.Clear();
    }

    public void loadLevelStory()
    {
        string configContent = ResourceLoader.textLoad("TextData/level_story");
        // The text must be a JSON object whose member names become the keys of levelStoryDic.
        levelStoryDic = JsonMapper.ToObject<Dictionary<string, Data>>(configContent);
    }

    public string checkLevelStory()
    {
        // Returns the first key, in dictionary enumeration order, whose order value is 1 and that
        // has a story entry, or null. loadLevelStory must have run first, because levelStoryDic is
        // null until then.
        foreach (KeyValuePair<string, int> ll in taskOrderDic)
        {
            if (ll.Value == 1)
            {
                if (levelStoryDic.ContainsKey(ll.Key))
                {
                    return ll.Key;
                }
            }
        }
        return null;
    }


    public void loadPlayerFormations()
    {
        // Reads player.playerId.Value, so player must hold an id before any formation or PF key
        // method is called.
        int playerId = player.playerId.Value;
        // Cleared first because Dictionary.Add throws on a duplicate key; this lets the method run
        // again after formations are cached.
        playerFormations.Clear();
        string strFormation = PlayerPrefs.GetString(playerId + "_pvp_p");
        if (!string.IsNullOrEmpty(strFormation))
        {
            PlayerFormation pf = new PlayerFormation();
            pf.playerHeroCodes = strFormation;
            playerFormations.Add("pvp", pf);
        }
        strFormation = PlayerPrefs.GetString(playerId + "_pass_p");
        if (!string.IsNullOrEmpty(strFormation))
        {
            PlayerFormation pf = new PlayerFormation();
            pf.playerHeroCodes = strFormation;
            playerFormations.Add("pass", pf);
        }
        strFormation = PlayerPrefs.GetString(playerId + "_tower_p");
        if (!string.IsNullOrEmpty(strFormation))
        {
            PlayerFormation pf = new PlayerFormation();
            pf.playerHeroCodes = strFormation;
            playerFormations.Add("tower", pf);
        }
    }
    public void flushPlayerFormations(string key, PlayerFormation pf)
    {
        int playerId = player.playerId.Value;
        // Removes any cached entry under key, so the following Add cannot throw on a duplicate.
        isContainInstance(key);
        playerFormations.Add(key, pf);
        foreach (KeyValuePair<string, PlayerFormation> pff in playerFormations)
        {
            PlayerPrefs.SetString(playerId + "_" + key + "_p", pf.playerHeroCodes);
        }
    }

    public PlayerFormation getPlayerFormation(string key)
    {
        // Looks in the cache first, then falls back to PlayerPrefs and caches what it finds;
        // returns null when neither has the key.
        if (playerFormations.ContainsKey(key))
            return playerFormations[key];
        int playerId = player.playerId.Value;
        string strFormation = PlayerPrefs.GetString(playerId + "_" + key + "_p");
        if (!string.IsNullOrEmpty(strFormation))
        {
            PlayerFormation pf = new PlayerFormation();
            pf.playerHeroCodes = strFormation;
            playerFormations.Add(key, pf);
            return pf;
        }
        return null;
    }

    public string getPFKey(string key)
    {
        // These keys have no _p suffix, so they never collide with formation entries; for playerId
        // 42 and key x the stored key is 42_x.
        int playerId = player.playerId.Value;
        if (PlayerPrefs.HasKey(playerId + "_" + key))
        {
            string str = PlayerPrefs.GetString(playerId + "_" + key);
            return str;
        }

        return null;
    }

    public void setPFKey(string key, string diff)
    {
        int playerId = player.playerId.Value;
        string tempKey = playerId + "_" + key;
        if (PlayerPrefs.HasKey(tempKey))
        {
            PlayerPrefs.DeleteKey(tempKey);
        }
        PlayerPrefs.SetString(tempKey, diff);
    }

    /// <summary>
    /// Uses the _p suffix, so it deletes a saved formation, not a setPFKey value. Any copy in
    /// playerFormations stays.
    /// </summary>
    public void delectPFKey(string key)
    {
        int playerId = player.playerId.Value;
        string tempKey = playerId + "_" + key + "_p";
        if (PlayerPrefs.HasKey(tempKey))
        {
            PlayerPrefs.DeleteKey(tempKey);
        }
    }

    public void isContainInstance(string key)
    {
        // No effect when key is absent.
        if (playerFormations.ContainsKey(key))
        {
            playerFormations.Remove(key);
        }
    }

}
