/*
 * Fills the item detail popup from a type string and a code. Currency-like types such as silver,
 * gold, exp or honor ignore the code and show a fixed icon, name and intro. The hero, equip and
 * prop types build an AllHeadWidget under head and read names from gameManager tables keyed by the
 * code. Equipment swaps the single intro label for a list of attribute labels. A type that matches
 * no branch leaves the popup unchanged.
 */
using Com.Belveza.Sgyy.Init;
using UnityEngine;
using Nortadex.Page;
using System;

public class ItemDetails : ManagerFinder
{
    /// <summary>
    /// 图片
    /// </summary>
    public GameObject head;
    /// <summary>
    /// 道具名称
    /// </summary>
    public UILabel nameLB;
    /// <summary>
    /// 道具介绍
    /// </summary>
    public UILabel infoLB;
    /// <summary>
    /// Parent of the per-attribute labels, shown only for equipment.
    /// </summary>
    public GameObject equipInfoLBs;


    //显示所有信息。
    public void ShowAll(string code, string type)
    {
        // Each currency branch passes a fixed icon code to ShowPropPictrue and writes fixed name
        // and intro text.
        if (type.Equals("silver")) //银币
        {
            string silverCode = "xt_yinbi";
            //道具图片填充
            HeroPictrueShow.ShowPropPictrue(head, silverCode);
            nameLB.text = "银币";
            infoLB.text = "游戏中最常用的货币，买装备和道具必备";
        }
        else if (type.Equals("gold")) //元宝
        {
            string goldCode = "xt_yuanbao";
            //道具图片填充
            HeroPictrueShow.ShowPropPictrue(head, goldCode);
            nameLB.text = "元宝";
            infoLB.text = "游戏中最值钱的货币，用于购买各种贵重物品";
        }
        else if (type.Equals("guildPoint"))//公会币
        {
            string goldCode = "xt_ghb";
            //道具图片填充
            HeroPictrueShow.ShowPropPictrue(head, goldCode);
            nameLB.text = "公会币";
            infoLB.text = "公会专用货币，用于购买公会商店中的物品";
        }
        else if (type.Equals("hero")) //武将 code = 武将编码
        {
            if (!string.IsNullOrEmpty(code))
            {
                // The hero name gets an NGUI colour tag, and the intro is cleared because heroes
                // have no intro text here.
                nameLB.text = "[fff954]" + gameManager.heroInfoDict[code].heroName + "[-] ";
                GameObject obj = Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
                MyUtil.initOneObject(obj, head);
                AllHeadWidget widget = obj.GetComponent<AllHeadWidget>();
                widget.ShowHead(code, ItemPictureWidget.HeadPictureShowType.hero,ItemPictureWidget.HeadNumType.None,0);
                infoLB.text = string.Empty;
            }

        }
        else if (type.Equals("equip")) //装备 code = 装备id
        {
            // The equip code is an equipment id that keys equipDic; an empty code shows nothing.
            if (!string.IsNullOrEmpty(code))
            {
                
                GameObject obj = Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
                MyUtil.initOneObject(obj, head);
                AllHeadWidget widget = obj.GetComponent<AllHeadWidget>();
                widget.ShowHead(code, ItemPictureWidget.HeadPictureShowType.Equip, ItemPictureWidget.HeadNumType.None, 0);
                Equip currEquip = gameManager.equipDic[code];
                nameLB.text = currEquip.equipName;
                infoLB.gameObject.SetActive(false);
                equipInfoLBs.gameObject.SetActive(true);
                //英雄属性取得
                for (int i = 0; i < currEquip.heroAttributes.Length; i++)
                {
                    // Attribute i goes to child i of equipInfoLBs, so that object needs at least
                    // as many children as heroAttributes has entries, and intValues must be at
                    // least as long. For example, two attributes fill children 0 and 1, each with
                    // a name, " +" and a value.
                    equipInfoLBs.transform.GetChild(i).GetComponent<UILabel>().text = ShowEquipInfoName.ShowName(currEquip.heroAttributes[i]) + " +" + currEquip.intValues[i];
                }
            }

        }
        else if (type.Equals("prop") || type.Equals("heroToStone")) //道具 code = 道具code
        {
            // heroToStone follows the prop path and reads its name and intro from propDic.
            if (!string.IsNullOrEmpty(code))
            {
                GameObject obj = Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
                MyUtil.initOneObject(obj, head);
                AllHeadWidget widget = obj.GetComponent<AllHeadWidget>();
                widget.ShowHead(code, ItemPictureWidget.HeadPictureShowType.Prop, ItemPictureWidget.HeadNumType.None, 0);

                nameLB.text = gameManager.propDic[code].propName;
                infoLB.text = gameManager.propDic[code].intro;
            }

        }
        else if (type.Equals("exp"))//主公经验
        {
            string goldCode = "xt_jingyan";
            //道具图片填充
            HeroPictrueShow.ShowPropPictrue(head, goldCode);
            nameLB.text = "主公经验";
            infoLB.text = "主公的经验值，用于增加主公的等级";
        }
        else if (type.Equals("vitality"))//体力
        {
            string goldCode = "xt_tili";
            //道具图片填充
            HeroPictrueShow.ShowPropPictrue(head, goldCode);
            nameLB.text = "体力";
            infoLB.text = "主公的行动能力，用于练兵和野外消灭敌人";
        }
        else if (type.Equals("taskPoint"))//令牌
        {
            string goldCode = "xt_lingpai";
            //道具图片填充
            HeroPictrueShow.ShowPropPictrue(head, goldCode);
            nameLB.text = "令牌";
            infoLB.text = "身份的象征，用于通关剧情和抢矿使用";
        }
        else if (type.Equals("honor"))//功勋
        {
            string goldCode = "xt_gongxun";
            //道具图片填充
            HeroPictrueShow.ShowPropPictrue(head, goldCode);
            nameLB.text = "功勋";
            infoLB.text = "很贵重的货币，用于购买功勋商店中的物品";
        }

    }
    /// <summary>
    /// Closes through uiController, as the other popups do.
    /// </summary>
    public void OnClick_close()
    {

        gameManager.uiController.closePopupObject();
    }


}
