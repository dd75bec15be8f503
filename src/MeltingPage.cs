/*
 * Drives the equipment smelting screen: a scrollable list of eligible one-star equipment of a
 * chosen quality, five slots that receive copies taken from that list, and a melt request to the
 * server. Picking a list entry switches the list to that entry's quality and fills the first empty
 * slot, lowering the entry's shown count; removing a slot or rebuilding the list gives the count
 * back. Melting sends the slotted ids, then plays an effect over each slot in turn, refreshes
 * player data, rebuilds the list and shows the produced item plus any returned equipment.
 * itemObjects, itemEquips and itemWidgets are the shared state all these steps keep in step.
 */
using UnityEngine;
using System.Collections;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Fight;
using LitJson;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Init;
using Nortadex.Www.System;
using mmvc.manager;

/// <summary>
/// 熔炼界面
/// </summary>
public class MeltingPage : MonoBehaviour
{
    public GameObject bigItem;//大装备正面
    private GameObject bigItemCreat;//大装备的gameobject

    public GameObject[] items;//五个格子

    public FrameAnimation itemEffect;//格子上动画效果

    public UIScrollView itemListView;             //装备列表
    public GameObject propGrid;  //列表展示地方

    public UILabel labelShowItems;//显示是什么品质装备
    public UILabel labelInfo;//提示说明文字

    public GameObject melInfo;//普通熔炼的区域
    public GameObject melxInfo;//完美熔炼的区域
    public UILabel labelCost;  //熔炼花费金钱
    public UILabel labelGl;//熔炼几率
    public UILabel labelCostx;  //熔炼花费金钱
    public UILabel labelGlx;//熔炼几率

    public UISprite costItem;//3,4品质装备熔炼花费显示元宝，2品质装备显示银币
    public UISprite costItemx;//3,4品质装备熔炼花费显示元宝，2品质装备显示银币


    public GameObject collideMask;  //中间特效播放显示时，用于拦截界面点击的遮罩

    public GameObject resultObject;  //显示熔炼成功，还是失败
    public UISprite resultSprite;   //显示熔炼结果图片

    public UILabel labelCreat;   //显示熔炼产生的装备名字
    public UILabel labelVip; //显示vip等级限制

    public UIButton btnMelx;//完美熔炼按钮

    /// <summary>
    /// Quality of the slotted items. It is captured from the first slot when melting starts and
    /// reused after the reply to rebuild the list.
    /// </summary>
    private int MeltingQuality;//要熔炼产生的装备品质

    /// <summary>
    /// Every slotted PlayerEquip must be a key here, because removing a slot or clearing the grid
    /// looks up its list entry to give the count back.
    /// </summary>
    private Dictionary<PlayerEquip, OnPageEquipItemClick> itemObjects = new Dictionary<PlayerEquip, OnPageEquipItemClick>();//存储所有创建的按钮，控制唯一性
    /// <summary>
    /// -1 means no list has been built yet, so the first initProps call never returns early; 0
    /// means the list shows every quality.
    /// </summary>
    private int quality = -1;//当前列表显示装备的品质
    private int effectindex;
    /// <summary>
    /// Runs parallel to itemWidgets and to the items slots, and a null entry marks an empty slot.
    /// clearGridData creates both arrays, so they stay null until the first initProps.
    /// </summary>
    private PlayerEquip[] itemEquips;//存放格子上的装备
    private GameObject[] itemWidgets;//格子上显示的对象

    void Start()
    {
        // Registers one clip named "effect", which startPlayEffect later plays over each slot. The
        // effect stays hidden until a melt reply arrives.
        this.itemEffect.data = new AnimationData(0);
        this.itemEffect.data.addSpriteData("effect", new SpriteData(0, "getItem"));
        this.itemEffect.gameObject.SetActive(false);

        this.resultObject.SetActive(false);
        this.collideMask.SetActive(false);

        if (ManagerFinder.instance.dataManager.player.vipLevel.Value > 6)
        {//vip等级高于6才可使用完美熔炼
            btnMelx.isEnabled = true;
            labelVip.gameObject.SetActive(false);
        }
        else
        {
            btnMelx.isEnabled = false;
            labelVip.gameObject.SetActive(true);
        }
    }


    public void show()
    {
        // Starts with the all-qualities list. Calling it again while that list is shown does
        // nothing, because initProps returns early.
        initProps(0);
    }

    /// <summary>
    /// 点击列表中的装备，执行显示数据
    /// </summary>
    /// <param name="playerEquip"></param>
    void OnPageEquipItemClick(PlayerEquip playerEquip)
    {
        // Ignores clicks from entries that are no longer in the list.
        if (itemObjects.ContainsKey(playerEquip))
        {
            GameManagerController instance = ManagerFinder.instance;
            if (instance.equipDic.ContainsKey(playerEquip.equipCode))
            {
                Nortadex.Page.Equip equip = instance.equipDic[playerEquip.equipCode];
                // Switching the list to the clicked item's quality clears the slots whenever the
                // quality changes, which keeps every slotted item at one quality. The rebuilt list
                // comes from the same inventory objects, so the lookup below finds the new entry.
                initProps(equip.equipQuality);
                ItemPictureWidget ipw = itemObjects[playerEquip].GetComponentInChildren<ItemPictureWidget>();
                if (ipw.getNum() <= 0)
                {//列表里没有该装备了
                    return;
                }
                // Fills only the first empty slot; if every slot is taken, the click does nothing.
                for (int i = 0; i < itemWidgets.Length; i++)
                {
                    if (itemWidgets[i] == null)
                    {
                        onItemUp(i, ipw, playerEquip, equip);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 将装备上到指定位置上
    /// </summary>
    /// <param name="index">位置</param>
    /// <param name="widget">格子</param>
    /// <param name="playerEquip">装备</param>
    /// <param name="equip">静态装备数据</param>
    private void onItemUp(int index, ItemPictureWidget widget, PlayerEquip playerEquip, Nortadex.Page.Equip equip)
    {
        // A result from the previous melt is still shown in the large display, and it is removed
        // once anything is slotted again.
        if (bigItemCreat != null)
        {//删除产生的装备
            Destroy(bigItemCreat);
            bigItemCreat = null;
        }
        if (itemWidgets[index] != null)
        {
            Destroy(itemWidgets[index]);
        }
        // Takes one copy out of the list entry. At zero the entry is masked, and further clicks on
        // it stop at the count check in OnPageEquipItemClick.
        widget.SetNumLb(widget.getNum() - 1);
        if (widget.getNum() <= 0)
        {
            widget.ShowHeadMask();
        }

        GameObject objHead = creatItem(items[index].gameObject, playerEquip, equip, false,false);
        objHead.transform.localScale = new Vector3(0.8f, 0.8f, 1f);

        UISprite[] sps = objHead.GetComponentsInChildren<UISprite>();
        if (sps != null)
        {
            foreach (var sp in sps)
            {
                // Raising every child sprite's depth by 10 makes the icon draw above sprites left
                // at lower depths in NGUI's ordering.
                sp.depth += 10;
            }
        }

        itemWidgets[index] = objHead;
        itemEquips[index] = playerEquip;

        costItem.gameObject.SetActive(true);
        labelInfo.text = string.Empty;
        melInfo.SetActive(true);
        melxInfo.SetActive(true);
        // Cost, currency icon and chance come from the quality of the item just added. For
        // example, a quality-3 item shows 100 and 150 in the premium currency with a 60% chance,
        // and the perfect option always shows 100%.
        labelCost.text = string.Empty + MeltingCost(equip.equipQuality);
        labelCostx.text = string.Empty + MeltingxCost(equip.equipQuality);
        costItem.spriteName = MeltingCostSprite(equip.equipQuality);
        costItemx.spriteName = MeltingCostSprite(equip.equipQuality);
        labelGl.text = MeltingRand(equip.equipQuality) + "%";
        labelGlx.text = "100%";

        // Names the quality one step higher as the outcome; for example, slotting quality 2 names
        // quality 3.
        labelCreat.text = "可熔炼出\n" + qualityStr(equip.equipQuality + 1) + "装备";
    }

    /// <summary>
    /// 得到品质符合要求的装备列表
    /// </summary>
    /// <param name="quality">品质，传入0，则获取所有品质的装备</param>
    /// <returns>符合要求的装备列表</returns>
    private Dictionary<PlayerEquip, Nortadex.Page.Equip>
        getEqusByQuality(int quality)
    {
        // Keeps only entries whose code is known, whose count is positive, whose star level is 1
        // and whose quality is not 5. Unless quality is 0, the entry must also match the requested
        // quality exactly.
        Dictionary<PlayerEquip, Nortadex.Page.Equip> d =
         new Dictionary<PlayerEquip, Nortadex.Page.Equip>();
        GameManagerController instance = ManagerFinder.instance;

        foreach (var playerEquip in instance.dataManager.playerEquips.Values)
        {

            if (instance.equipDic.ContainsKey(playerEquip.equipCode))
            {
                Nortadex.Page.Equip equip = instance.equipDic[playerEquip.equipCode];

                if (!playerEquip.num.HasValue || playerEquip.num.Value <= 0)
                    continue;

                if (equip.starLevel != 1)
                    continue;

                if (equip.equipQuality == 5)//金色装备不支持熔炼
                    continue;
                
                if (quality != 0 && equip.equipQuality != quality)
                    continue;

                d.Add(playerEquip, equip);
            }

        }

        return d;
    }

    /// <summary>
    /// 清理整个格子数据
    /// </summary>
    private void clearGridData()
    {
        // Destroying the slot icons is not enough on its own. Each occupied slot also gives one
        // copy back to its list entry and removes that entry's mask, so the counts match the
        // inventory again.
        if (itemWidgets != null)
        {
            foreach (var item in itemWidgets)
            {
                Destroy(item);
            }
        }

        if (itemEquips != null)
        {
            foreach (var item in itemEquips)
            {
                if (item != null)
                {
                    ItemPictureWidget ipw = itemObjects[item].GetComponentInChildren<ItemPictureWidget>();
                    ipw.SetNumLb(ipw.getNum() + 1);
                    ipw.destoryHeadMask();
                }
            }
        }

        // Fresh arrays sized to the slot count leave every slot empty, and both cost panels stay
        // hidden until a slot is filled.
        itemWidgets = new GameObject[items.Length];
        itemEquips = new PlayerEquip[items.Length];
        labelInfo.text = "选择5样同品质装备\n成功可熔炼出一件高品质装备";
        labelCreat.text = string.Empty;
        melInfo.SetActive(false);
        melxInfo.SetActive(false);
    }

    private void initProps(int quality)
    {
        // Callers that must rebuild anyway, such as the melt reply, set quality to -1 first so
        // this check cannot stop them.
        if (this.quality == quality)
        {//如果品质与上次的一致，则直接返回
            return;
        }
        //清理格子数据
        clearGridData();

        // Old list entries are destroyed only after clearGridData has used them to give the
        // slotted counts back.
        if (itemObjects.Count > 0)
        {
            foreach (var go in itemObjects.Values)
            {
                Destroy(go.gameObject);
            }
            itemObjects.Clear();
        }
        this.quality = quality;
        labelShowItems.text = qualityStr(quality);

        int i = 0;
        Dictionary<PlayerEquip, Nortadex.Page.Equip> equs = getEqusByQuality(quality);

        foreach (KeyValuePair<PlayerEquip, Nortadex.Page.Equip> item in equs)
        {
            PlayerEquip playerEquip = item.Key;
            Nortadex.Page.Equip equip = item.Value;

            // Each entry is a new instance of the bag's equipment cell, wired to
            // OnPageEquipItemClick and named after its equipment code.
            GameObject obj = Instantiate(Resources.Load("Prefabs/page/bag/gridEquipItem")) as GameObject;


            OnPageEquipItemClick bboiic = obj.GetComponent<OnPageEquipItemClick>();
            bboiic.equipItemClickEvent = OnPageEquipItemClick;
            bboiic.playerEquip = playerEquip;


            MyUtil.initOneObject(obj, itemListView.gameObject);

            obj.name = playerEquip.equipCode;

            // The cells are laid out five per row, 100 units apart across and 125 down. For
            // example, the eighth item (i = 7) lands at (0, -125).
            itemObjects.Add(playerEquip, bboiic);

            //初始化UI位置
            obj.transform.localPosition = new Vector3(-200 + i % 5 * 100, 0 - (i / 5) * 125, 0);
            obj.transform.localScale = new Vector3(0.8f, 0.8f, 1f);

            //创建装备

            creatItem(obj, playerEquip, equip,true,true);
            i++;
        }
        //显示容器列表
        itemListView.ResetPosition();
    }

    /// <summary>
    /// Builds the shared head icon under obj. showNum reads equ.num.Value, so it is passed as true
    /// only for list entries, which always have a count; slot and result icons pass false for both
    /// flags.
    /// </summary>
    private GameObject creatItem(GameObject obj, PlayerEquip equ, Nortadex.Page.Equip equip,bool showNum=true,bool showName=true)
    {
        GameObject objHead = Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
        MyUtil.initOneObject(objHead, obj);
        AllHeadWidget ahw = objHead.GetComponent<AllHeadWidget>();

        if (showNum)
        {
            ahw.ShowHead(equ.equipCode, ItemPictureWidget.HeadPictureShowType.Equip, ItemPictureWidget.HeadNumType.Num, equ.num.Value);
        }else
        {
            ahw.ShowHead(equ.equipCode, ItemPictureWidget.HeadPictureShowType.Equip, ItemPictureWidget.HeadNumType.None, 0);
        }

        if (showName)
        {         
           //显示文字信息
            YouWantHeadType yi = new YouWantHeadType();
            yi.name = equip.equipName;
            yi.postionFather = objHead;
            yi.headType = YouWantHeadType.HeadType.Name;
            ahw.HeadFactory(yi);
        }
        return objHead;
    }

    /// <summary>
    /// 点击格子上的装备
    /// </summary>
    /// <param name="go"></param>
    public void onClick_itemGrid(GameObject go)
    {
        // Slot objects carry a one-based number after an underscore in their name, so a name
        // ending in "_3" maps to index 2. Clicking an empty slot does nothing.
        string[] numbs = go.name.Split(new char[] { '_' });
        int index = int.Parse(numbs[1]) - 1;
        if (itemWidgets[index] != null)
        {
            Destroy(itemWidgets[index]);
            itemWidgets[index] = null;
            // The copy is returned to its list entry before the slot's equipment reference is
            // cleared, because the lookup needs that reference.
            ItemPictureWidget ipw = itemObjects[itemEquips[index]].GetComponentInChildren<ItemPictureWidget>();
            ipw.SetNumLb(ipw.getNum() + 1);
            ipw.destoryHeadMask();
            itemEquips[index] = null;
        }
    }

    public void onClick_Melting(GameObject obj)
    {
        MeltingQuality = 0;
        // The perfect-melt button is recognised by a name ending in x. It sends 2 instead of 1 and
        // uses the higher cost at a 100% chance.
        int perfactMelt = obj.name.EndsWith("x") ? 2: 1; //是否为完美熔炼 2完美熔炼

        string[] ids = new string[itemEquips.Length];

        // Any empty slot stops here with a tip before a request is built. The quality is read from
        // the first slot, since every slot shares one quality.
        for (int x = 0; x < itemEquips.Length; x++)
        {
            if (itemEquips[x] == null)
            {
                CommonDialog.showTipDialog("需要放入5件装备后才可熔炼");
                return;
            }
            ids[x] = itemEquips[x].playerEquipId.ToString();
            if (MeltingQuality == 0)
            {
                Nortadex.Page.Equip equip = ManagerFinder.instance.gameManager.equipDic[itemEquips[x].equipCode];
                MeltingQuality = equip.equipQuality;
            }
        }

        // Only qualities 3 and 4 cost the premium currency, so only they ask for confirmation,
        // while quality 2 melts at once. Both paths send the same body: player id, quality, the
        // playerEquipId strings and the melt mode.
        if(MeltingCostSprite(MeltingQuality) == "m0_yuanbao"){
            CommonDialog.showDialog("你将用 [ff4400]"+ (perfactMelt==2? MeltingxCost(MeltingQuality) : MeltingCost(MeltingQuality))  + "元宝[-] 进行熔炼，成功率为[ff4400]" + (perfactMelt==2?100:MeltingRand(MeltingQuality)) + "%[-]。是否熔炼？", new CommonDialog.Button("确定", delegate(object data)
            {
                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict.Add("playerId", ManagerFinder.instance.dataManager.player.playerId.ToString());
                dict.Add("quality", MeltingQuality + string.Empty);
                dict.Add("playerEquipIds", ids);
                dict.Add("perfactMelt", perfactMelt + string.Empty); 
                HttpRequest<MeltingReturnData> manager = new HttpRequest<MeltingReturnData>(result_Melting, "PlayerEquipController/melt", LitJson.JsonMapper.ToJson(dict));
                StartCoroutine(NetManager.instance.sendRequestData<MeltingReturnData>(manager));
            }, null), new CommonDialog.Button("取消", null, null));
        }else{
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("playerId", ManagerFinder.instance.dataManager.player.playerId.ToString());
            dict.Add("quality", MeltingQuality + string.Empty);
            dict.Add("playerEquipIds", ids);
            dict.Add("perfactMelt", perfactMelt + string.Empty); 
            HttpRequest<MeltingReturnData> manager = new HttpRequest<MeltingReturnData>(result_Melting, "PlayerEquipController/melt", LitJson.JsonMapper.ToJson(dict));
            StartCoroutine(NetManager.instance.sendRequestData<MeltingReturnData>(manager));
        }
    }


    private void result_Melting(MeltingReturnData data)
    {
        // The mask blocks clicks on the screen while the slot effect plays.
        this.collideMask.SetActive(true);
        this.itemEffect.gameObject.SetActive(true);
        // The effect starts on slot 0 and chains through every slot, emptying each one, before the
        // callback below runs.
        startPlayEffect(0, delegate()
        {
            if (data.data != null)
            {
                new UpdatePlayer().UpdateData(data.data);//其他数据刷新
                // Resetting quality keeps initProps from returning early, so the list is rebuilt
                // from the refreshed data at the melted quality.
                quality = -1;
                initProps(MeltingQuality);
            }

            if (data.data != null && data.data.changeInfo != null && data.data.changeInfo.rewards != null)
            {
                // Only the first reward is displayed, in the large item area.
                Reward reward = data.data.changeInfo.rewards[0];

                // A bare PlayerEquip holding just the code is enough here, because creatItem is
                // called with count and name display turned off.
                PlayerEquip player = new PlayerEquip();
                player.equipCode = reward.code;

                Nortadex.Page.Equip equip = ManagerFinder.instance.gameManager.equipDic[reward.code];

                if (bigItemCreat != null)//如果有一个已经显示了，则删除
                {
                    UnityEngine.Object.Destroy(bigItemCreat);
                }

                labelCreat.text = string.Empty;

                bigItemCreat = creatItem(bigItem.gameObject, player, equip,false,false);
              

                UISprite[] sps = bigItemCreat.GetComponentsInChildren<UISprite>();
                if (sps != null)
                {
                    foreach (var sp in sps)
                    {
                        sp.depth += 10;
                    }
                }

                this.showResult(true, equip, data.data.getBack);
            }
            else
            {
                // A failed melt can still put returned equipment back when the reply carries data;
                // with no data there is nothing to return.
                this.showResult(false, null, data.data != null ? data.data.getBack : null);
            }
        });
    }

    /// <summary>
    /// 根据装备编号，获取装备
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private PlayerEquip getPlayerEquipByid(string id)
    {
        foreach (var pe in ManagerFinder.instance.gameManager.dataManager.playerEquips.Values)
        {
            if (pe.playerEquipId.ToString() == id)
            {
                return pe;
            }
        }
        return null;
    }

    private void showResult(bool vec, Nortadex.Page.Equip equip, List<string> getBack)
    {
        this.resultObject.SetActive(true);
        // The success or failure picture stays up for 2 seconds before the returned equipment is
        // placed and the mask is lifted.
        this.resultSprite.spriteName = vec ? "m6_rl_cg" : "m6_rl_sb";

        StartCoroutine(waitTo(2, delegate()
        {
            // Returned ids are looked up in the current inventory and placed by position, so the
            // first id goes into slot 0. An id that is not found is skipped, and its slot index
            // stays empty.
            if (getBack != null && getBack.Count > 0)
            {
                for (int i = 0; i < getBack.Count; i++)
                {
                    PlayerEquip pe = getPlayerEquipByid(getBack[i]);
                    if (pe == null)
                    {
                        continue;
                    }
                    Nortadex.Page.Equip perfeAeq = ManagerFinder.instance.gameManager.equipDic[pe.equipCode];
                    ItemPictureWidget ipw = itemObjects[pe].GetComponentInChildren<ItemPictureWidget>();
                    onItemUp(i, ipw, pe, perfeAeq);
                }
            }
            this.resultObject.SetActive(false);
            this.collideMask.SetActive(false);
        }));
    }

    /// <summary>
    /// Coroutine that waits the given number of seconds, then runs the callback once.
    /// </summary>
    IEnumerator waitTo(float time, EventDelegate.Callback back)
    {
        yield return new WaitForSeconds(time);
        back();
    }

    void startPlayEffect(int index, EventDelegate.Callback back)
    {
        this.effectindex = index;
        Transform tran = this.items[index].transform;
        // The single effect object is moved onto the current slot each time.
        this.itemEffect.transform.localPosition = new Vector3(tran.localPosition.x, tran.localPosition.y, 0);
        this.itemEffect.play("effect", delegate()
        {
            GameObject.Destroy(itemWidgets[index]);
            itemWidgets[index] = null; itemEquips[index] = null;
            // The last slot ends the chain by hiding the effect and calling back; every earlier
            // slot starts the effect on the next one.
            if (index == this.itemEquips.Length - 1)
            {
                this.itemEffect.gameObject.SetActive(false);
                back();
            }
            else
            {
                startPlayEffect(index + 1, back);
            }
        }, 1);
    }


    /// <summary>
    /// 关闭
    /// </summary>
    public void onClick_Close()
    {
        // Closing hands control back to the bag screen.
        ManagerFinder.instance.uiController.showBag();
    }

    /// <summary>
    /// 切换成下一个品质列表
    /// </summary>
    public void onClick_ShowItemList()
    {
        // Cycles through qualities 1 up to QUALITYNAME.Length - 2, then back to 0, the
        // all-qualities list. For example, with six names the order is 0, 1, 2, 3, 4, 0.
        if (quality == QualityName.QUALITYNAME.Length - 2)
        {
            initProps(0);
        }
        else
        {
            initProps(quality + 1);
        }
    }

    private bool fastPut(int quality)
    {
        // needCount is five minus the slots already filled, and a full grid counts as success
        // without touching the list.
        int needCount = 5;
        foreach (var item in itemEquips)
        {
            if (item != null)
            {
                needCount--;
            }
        }

        if (needCount == 0)
        {
            return true;
        }

        Dictionary<PlayerEquip, Nortadex.Page.Equip> equs = getEqusByQuality(quality);
        int count = 0;

        // The first pass only checks that the list counts add up to needCount, stopping once they
        // do. Nothing is placed unless they are enough.
        foreach (var item in equs.Keys)
        {
            ItemPictureWidget ipw = itemObjects[item].GetComponentInChildren<ItemPictureWidget>();
            if (ipw.getNum() <= 0)
            {
                continue;
            }
            count += ipw.getNum();
            if (count >= needCount)
            {
                break;
            }
        }

        if (count >= needCount)
        {
            int j = 0;

            count = 0;

            foreach (KeyValuePair<PlayerEquip, Nortadex.Page.Equip> item in equs)
            {
                PlayerEquip playerEquip = item.Key;

                ItemPictureWidget ipw = itemObjects[playerEquip].GetComponentInChildren<ItemPictureWidget>();

                // The second pass places copies entry by entry into empty slots, and j carries
                // across entries so each slot is scanned once. For example, with slots 0 and 1
                // filled and an entry showing 4, three copies go into slots 2, 3 and 4.
                for (int i = ipw.getNum(); i > 0; i--)
                {
                    for (; j < itemEquips.Length; j++)
                    {
                        if (itemEquips[j] == null)
                        {
                            onItemUp(j, ipw, playerEquip, item.Value);
                            count++;
                            if (count == needCount)
                            {
                                return true;
                            }
                            break;
                        }
                    }

                }
            }

        }

        return false;
    }


    public void onClick_FastPut()
    {
        if (quality == 0)
        {
            // In the all-qualities list, tries each quality number from 1 upward and stops at the
            // first one that can fill the slots.
            for (int i = 1; i < QualityName.QUALITYNAME.Length - 1; i += 1)
            {
                if (fastPut(i))
                {
                    return;
                }
            }
            CommonDialog.showTipDialog("没有足够的装备可以熔炼");
        }
        else
        {
            if (fastPut(quality))
            {
                return;
            }
            CommonDialog.showTipDialog("没有足够的" + qualityStr(quality) + "装备可以熔炼");
        }

    }

    public void onClick_Rule()
    {
        CommonMethod.ShowRule("1、熔炼可以产出更高品质的装备\n2、每次熔炼需要消耗5件同样品质的1星装备和一定数量的货币\n"
            + "3、熔炼有一定的成功率，具体见界面说明\n4、如果熔炼成功，则会生成1件高一级品质的装备\n5、如果熔炼失败，则会退还2件进行熔炼的装备\n"
            + "6、如果装备已经强化过（1星以上），则需先到背包中进行分解后方可熔炼\n", "熔炼规则", false);
    }

    //显示名字
    private static string qualityStr(int quality)
    {
        // Quality 0 names the all-qualities list. Any other value indexes QUALITYNAME directly, so
        // it must lie within the array's bounds.
        return quality == 0 ? "所有" : QualityName.QUALITYNAME[quality] + "色";
    }

    /// <summary>
    /// 获得熔炼几率
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    private static int MeltingRand(int quality)
    {
        // Success percentage for a normal melt: 70 for quality 2, 60 for 3, 50 for 4 and 100 for
        // anything else.
        switch (quality)
        {
            case 2: return 70;
            case 3: return 60;
            case 4: return 50;
        }
        return 100;
    }

    /// <summary>
    /// 获得熔炼，元宝消耗
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    private static string MeltingCost(int quality)
    {
        // Normal melt cost as display text. Quality 2 is paid in silver, and 3 and 4 in the
        // premium currency, as MeltingCostSprite decides.
        switch (quality)
        {
            case 2: return "3000";
            case 3: return "100";
            case 4: return "200";
        }
        return "0";
    }

    /// <summary>
    /// 获得完美熔炼，元宝消耗
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    private static string MeltingxCost(int quality)
    {
        // Perfect melt cost, which always has a 100% chance; for example, quality 4 costs 500
        // instead of the normal 200.
        switch (quality)
        {
            case 2: return "5000";
            case 3: return "150";
            case 4: return "500";
        }
        return "0";
    }

    /// <summary>
    /// 获得熔炼花费的资源
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    private static string MeltingCostSprite(int quality)
    {
        // Any quality other than 3 or 4 maps to the silver icon. onClick_Melting compares this
        // name to decide whether to ask for confirmation.
        switch (quality)
        {
            case 3:
            case 4:
                return "m0_yuanbao";
        }
        return "m0_qianbi";
    }

}

public class MeltingReturnData : ReturnBaseData
{
    public MeltingData data;
}
public class MeltingData : BaseData
{
    /// <summary>
    /// Ids of the equipment handed back after a melt, as strings that showResult matches against
    /// playerEquipId.
    /// </summary>
    public List<string> getBack;
}
