/*
 * Merges a server BaseData snapshot into the in-memory state held by
 * ManagerFinder.instance.dataManager and refreshes the top panel labels that mirror it. A player
 * field is applied only when the server sent it (non-null), so an absent field leaves the local
 * value untouched. Props and equipment are merged so that server entries replace local ones with
 * the same code while local-only entries remain. Heroes and formations are replaced or inserted by
 * key. Some branches also drive UI effects: label tweens, the hero list red dot and the level-up
 * callback on the UI controller.
 */
using System.Collections.Generic;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;

public class UpdatePlayer
{

    public UpdatePlayer()
    {
    }

    /// <summary>
    /// Expects the game manager, its dataManager.player and the top panel to exist, because every
    /// block below dereferences them without checks. The blocks run in a fixed order: player
    /// fields, then props, heroes, equipment and formations.
    /// </summary>
    public void UpdateData(BaseData baseData)
    {
        GameManagerController instance = ManagerFinder.instance;
        //如果服务器发生的来的不为空 则覆盖本地的值

        //被动保存到本地内存
        //单个属性直接保存
        if (baseData.player != null)
        {
            Player player = baseData.player;
            // An empty or null station string from the server is treated as not sent, so it never
            // clears the local value.
            if (!string.IsNullOrEmpty(player.openStations))
            {
                instance.dataManager.player.openStations = player.openStations;
            }
            if (player.silver != null)
            {
                // Silver is written and redrawn only when it differs from the local value, so the
                // label pulse plays only on a real change. The local silver must already hold a
                // value because its Value is read here.
                if (instance.dataManager.player.silver.Value != player.silver.Value)
                {
                    instance.dataManager.player.silver = player.silver.Value;
                    instance.topPanel.lbSilver.text = "" + player.silver.Value;
                    // The label first gets the plain number. Large amounts are then abbreviated in
                    // units of 10000 with a w suffix, and values below 10000 keep the plain text.
                    if (instance.dataManager.player.silver >= 1000000)
                    {
                        // At one million or more the amount is divided by 10000 and shown with no
                        // decimals. For example, 1500000 becomes 150w.
                        instance.topPanel.lbSilver.text = player.silver.Value / 10000 + "w";
                    }
                    else if (instance.dataManager.player.silver >= 10000)
                    {
                        // Between 10000 and one million a fractional value is kept and passed to
                        // MyUtil.getFormatFloatString. For example, 25000 gives 2.5 before the w
                        // is appended.
                        float temp = player.silver.Value / 10000.0f;
                        instance.topPanel.lbSilver.text = MyUtil.getFormatFloatString(temp) + "w";
                    }

                    // Enabling the TweenScale and resetting it replays the scale animation from
                    // its start on each change.
                    instance.topPanel.lbSilver.GetComponent<TweenScale>().enabled = true;
                    instance.topPanel.lbSilver.GetComponent<TweenScale>().ResetToBeginning();
                }
            }
            if (player.vitality != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                if (instance.dataManager.player.vitality.Value != player.vitality.Value)
                {
                    instance.dataManager.player.vitality = player.vitality.Value;
                    // At 500 or more the number is wrapped in NGUI color markup so the label is
                    // tinted. Below 500 it is shown plain.
                    if (instance.dataManager.player.vitality >= 500)
                    {
                        instance.topPanel.lbVitality.text = "[fff960]" + player.vitality.Value + "[-]";
                    }
                    else
                    {
                        instance.topPanel.lbVitality.text = "" + player.vitality;
                    }
                    instance.topPanel.lbVitality.GetComponent<TweenScale>().enabled = true;
                    instance.topPanel.lbVitality.GetComponent<TweenScale>().ResetToBeginning();
                }
            }
            if (player.gold != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                if (instance.dataManager.player.gold.Value != player.gold.Value)
                {
                    instance.dataManager.player.gold = player.gold.Value;
                    instance.topPanel.lbGold.text = "" + player.gold.Value;

                    if (instance.dataManager.player.gold >= 1000000)
                    {
                        instance.topPanel.lbGold.text = player.gold.Value / 10000 + "w";
                    }
                    else if (instance.dataManager.player.gold >= 10000)
                    {
                        float temp = player.gold.Value / 10000.0f;
                        instance.topPanel.lbGold.text = MyUtil.getFormatFloatString(temp) + "w";
                    }

                    instance.topPanel.lbGold.GetComponent<TweenScale>().enabled = true;
                    instance.topPanel.lbGold.GetComponent<TweenScale>().ResetToBeginning();
                }
            }
            if (player.level != null)
            {
                //面板某个点开的时候升级 数据会一直增 
                int oldData = instance.dataManager.player.level.Value;
                // Level is always assigned when sent, even if unchanged, and the hero list dot is
                // switched on every time a level arrives.
                int newData = player.level.Value;

                instance.dataManager.player.level = newData;
                //更新UI
                instance.topPanel.lbLevel.text = "" + newData;

                //将英雄列表的点置为true
                instance.uiController.RNAR.heroListDot.gameObject.SetActive(true);
                // The level-up callback receives the old and new levels and fires only on an
                // increase, for example 9 to 10. An equal or lower level only updates the label.
                if (newData > oldData)
                {
                    //升级
                    instance.uiController.onPlayerUplevel(oldData, newData);
                }
            }
            // This field and the ones after it, up to nickname, are copied whenever present,
            // without comparing to the local value and without touching the UI.
            if (player.rpgAbility != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                instance.dataManager.player.rpgAbility = player.rpgAbility.Value;
            }
            if (player.rpgHeroCodes != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                instance.dataManager.player.rpgHeroCodes = player.rpgHeroCodes;
            }
            if (player.markPosition != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                instance.dataManager.player.markPosition = player.markPosition;
            }
            if (player.birthPosition != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                instance.dataManager.player.birthPosition = player.birthPosition;
            }
            // The nickname is stored and shown whenever sent, even when it matches the current
            // one.
            if (player.nickname != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                instance.dataManager.player.nickname = player.nickname;
                instance.topPanel.lbNickname.text = "" + player.nickname;
            }
            // Task points compare the local Value with the server's nullable value. Only a
            // difference updates the label and replays its tween.
            if (player.taskPoint != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                if (instance.dataManager.player.taskPoint.Value != player.taskPoint)
                {
                    instance.dataManager.player.taskPoint = player.taskPoint;
                    instance.topPanel.lbTaskLp.text = "" + player.taskPoint;
                    instance.topPanel.lbTaskLp.GetComponent<TweenScale>().enabled = true;
                    instance.topPanel.lbTaskLp.GetComponent<TweenScale>().ResetToBeginning();
                }
            }
            if (player.honor != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                instance.dataManager.player.honor = player.honor.Value;

            }
            if (player.guildPoint != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                instance.dataManager.player.guildPoint = player.guildPoint.Value;

            }
            if (player.exp != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                instance.dataManager.player.exp = player.exp.Value;

            }
            if (player.expUpgrade != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                instance.dataManager.player.expUpgrade = player.expUpgrade.Value;

            }
            if (player.guildId != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                instance.dataManager.player.guildId = player.guildId.Value;

            }
            if (player.guildRole != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                instance.dataManager.player.guildRole = player.guildRole.Value;

            }
            if (player.guildName != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                instance.dataManager.player.guildName = player.guildName;

            }
            if (player.diff != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                instance.dataManager.player.diff = player.diff.Value;

            }
            if (player.chap != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                instance.dataManager.player.chap = player.chap.Value;

            }
            // Changing the head removes the first child of the picture holder before showing the
            // new portrait, so at most one portrait is added there. The head code must be a key of
            // heroInfoDict or the lookup throws.
            if (player.head != null)
            {
                //只有发生变化的时候才 赋值,且赋值为服务器中的值
                instance.dataManager.player.head = player.head;
                //显示玩家形象头像
                if (instance.topPanel.playerPictrue.transform.childCount > 0)
                {
                    //移除之前的
                    UnityEngine.GameObject.Destroy(instance.topPanel.playerPictrue.transform.GetChild(0).gameObject);
                }
                //现实新头像
                HeroPictrueShow.ShowHeroPictrue(instance.heroInfoDict[player.head].headPrefix, instance.topPanel.playerPictrue.gameObject, true);
            }
        }
        // Merge example: local props {A, B} and server props {B', C} leave netMap as {A, B'} and
        // playerProps as {C}, and the final copy yields {C, A, B'}. Local props the server did not
        // send are never removed.
        if (baseData.props != null)
        {
            //第一步 先将本地的道具数据 转存到临时字典中
            Dictionary<string, PlayerProp> netMap = new Dictionary<string, PlayerProp>();
            // netMap is keyed by each prop's propCode, so two local props sharing a propCode would
            // make Add throw.
            foreach (KeyValuePair<string, PlayerProp> item in instance.dataManager.playerProps)
            {
                PlayerProp oneProp = item.Value;
                netMap.Add(oneProp.propCode, oneProp);
            }
            // Clearing first lets server-only props collect alone. The final copy cannot collide
            // with them because netMap holds only codes that were already local.
            instance.dataManager.playerProps.Clear();
            //开始组合数据，
            foreach (PlayerProp item in baseData.props)
            {
                if (netMap.ContainsKey(item.propCode))
                {
                    netMap[item.propCode] = item;
                }
                else
                {
                    // If the server list repeats a code not held locally, the later entry
                    // overwrites the earlier one instead of throwing.
                    if (instance.dataManager.playerProps.ContainsKey(item.propCode))
                    {
                        instance.dataManager.playerProps[item.propCode] = item;
                    }
                    else
                    {
                        instance.dataManager.playerProps.Add(item.propCode, item);
                    }
                }
            }
            //把netMap 剩余的属性拷贝过去
            foreach (KeyValuePair<string, PlayerProp> item in netMap)
            {
                PlayerProp oneProp = item.Value;
                instance.dataManager.playerProps.Add(oneProp.propCode, oneProp);
            }
            //通知红点显示
            instance.uiController.RNAR.ShowHeroListDot();
        }
        // Remove then Add replaces an existing hero with the server object, while heroes the
        // server omits stay as they were.
        if (baseData.heros != null)
        {
            //服务器返回的是最新的英雄数据 替换本地的数据

            //替换或者新增 服务器中有的，本地没有的则本地不动
            foreach (PlayerHero item in baseData.heros)
            {
                if (instance.dataManager.playerHeros.ContainsKey(item.heroCode))
                {
                    instance.dataManager.playerHeros.Remove(item.heroCode);
                }
                instance.dataManager.playerHeros.Add(item.heroCode, item);
            }
            //通知红点显示
            instance.uiController.RNAR.ShowHeroListDot();

        }
        // Equipment uses the same three-step merge as props, keyed by equipCode. Unlike props, it
        // does not refresh the red dot.
        if (baseData.equips != null)
        {
            //第一步 先将本地的装备数据 转存到临时字典中
            Dictionary<string, PlayerEquip> netMap = new Dictionary<string, PlayerEquip>();
            foreach (KeyValuePair<string, PlayerEquip> item in instance.dataManager.playerEquips)
            {
                PlayerEquip oneProp = item.Value;
                netMap.Add(oneProp.equipCode, oneProp);
            }
            instance.dataManager.playerEquips.Clear();
            //开始组合数据，
            foreach (PlayerEquip item in baseData.equips)
            {
                if (netMap.ContainsKey(item.equipCode))
                {
                    netMap[item.equipCode] = item;
                }
                else
                {
                    if (instance.dataManager.playerEquips.ContainsKey(item.equipCode))
                    {
                        instance.dataManager.playerEquips[item.equipCode] = item;
                    }
                    else
                    {
                        instance.dataManager.playerEquips.Add(item.equipCode, item);

                    }
                }
            }
            //把netMap 剩余的属性拷贝过去
            foreach (KeyValuePair<string, PlayerEquip> item in netMap)
            {
                PlayerEquip oneProp = item.Value;
                instance.dataManager.playerEquips.Add(oneProp.equipCode, oneProp);
            }
        }
        // Formations are keyed by playerFormationId, which must have a value in every entry the
        // server sends. Existing ids are replaced and new ones added.
        if (baseData.formations != null)
        {

            //替换或者新增 服务器中有的，本地没有的则本地不动
            foreach (PlayerFormation item in baseData.formations)
            {
                //存在则删除之前的
                if (instance.dataManager.PlayerFormation.ContainsKey(item.playerFormationId.Value))
                {
                    instance.dataManager.PlayerFormation.Remove(item.playerFormationId.Value);
                }
                instance.dataManager.PlayerFormation.Add(item.playerFormationId.Value, item);
            }
        }
    }
}
