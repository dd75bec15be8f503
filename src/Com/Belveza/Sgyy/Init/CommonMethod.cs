/*
 * Static UI helpers shared by game pages, each reading hero, equipment and UI-controller state
 * from the shared manager `instance`. Hero lists travel as '|'-joined code strings. getHeroCodes
 * builds one from an array, ShowFightHeros splits one and draws a head into each parent slot, and
 * ChangeHeroCodes strips a trailing star digit from codes the player does not own. The other
 * helpers sort equipment by power, format large numbers, open rule, prompt and recharge popups
 * through uiController, toggle a grid's anchor, and trim input text to a weighted length.
 */
namespace Com.Belveza.Sgyy.Init{
    using Com.Belveza.Sgyy.JsonEntity;
	using UnityEngine;
	using System;
	using System.Collections.Generic;
	using mmvc.manager;
	using Nortadex.Monotype.Scripts;
	
	public class CommonMethod : ManagerFinder
	{
		//流程图4.10.3共用-展示英雄
        public static void ShowFightHeros(GameObject[] fathers , string heros , bool ShowStar = true)
        {
            // heros is split on '|', and entry i is drawn into fathers[i], so fathers needs a slot
            // for every entry that gets drawn.
            string[] temp = heros.Split('|');
            for (int i = 0; i < temp.Length; i++)
            {
                // Only indices 0 to 4 are drawn; a sixth or later entry ends the method.
                if (i > 4)
                {
                    return;
                }
                int starlv = 1;
                string tempcode = temp[i];
                // An empty code, as a trailing '|' leaves, draws nothing in its slot.
                if (string.IsNullOrEmpty(tempcode))
                {
                    continue;
                }
                // The code '?' shows the secret_hero_head picture in its slot, with no head prefab
                // and no stars.
                if (tempcode == "?" || tempcode.Equals("?"))
                {
                    HeroPictrueShow.ShowHeroPictrue("secret_hero_head", fathers[i], false);
                }
                else
                {
                    // A code missing from heroInfoDict is read as a base code plus a one-digit
                    // star level. For example, "1013" gives starlv 3 and code "101". A known code
                    // keeps starlv 1. int.Parse throws if that last character is not a digit.
                    if (!instance.heroInfoDict.ContainsKey(tempcode))
                    {
                        starlv = int.Parse(tempcode.Substring(tempcode.Length - 1));
                        tempcode = tempcode.Substring(0, tempcode.Length - 1);
                    }
                    // A new allHead prefab is created and placed in the slot through
                    // MyUtil.initOneObject; this method does not remove heads already in the slot.
                    GameObject go = (Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject);
                    MyUtil.initOneObject(go, fathers[i]);
                    AllHeadWidget heroHead = go.GetComponent<AllHeadWidget>();
                    heroHead.ShowHead(tempcode, ItemPictureWidget.HeadPictureShowType.hero_type, ItemPictureWidget.HeadNumType.None, 0);
                    if (ShowStar)
                    {
						YouWantHeadType type = new YouWantHeadType();//new 出来一个YouWantHeadType对象"type"
						type.starLevel = starlv;//赋属性
						type.postionFather = go;//赋属性
						type.headType = YouWantHeadType.HeadType.Star;//赋属性
                        heroHead.HeadFactory(type);
                    }
                }

            }
        }

        /// <summary>
        /// Sorts lpe in place, highest first, and returns the same list. Hero types 3 and 4 sort by
        /// equipDic magicalValue, and any other type by physicalValue. Every equipCode must be a
        /// key in equipDic.
        /// </summary>
        public static List<PlayerEquip> ShowEquipByPower(List<PlayerEquip> lpe, int heroType)
        {
            // A type of 0 or below, or above 4, falls back to 1, which means physical sorting.
            if (heroType <= 0 || heroType > 4)
            {
                heroType = 1;
            }
            // For each i, any later item with a greater value is swapped into i, so position i
            // ends up holding the largest of the rest. Physical values [5,9,7] become [9,5,7],
            // then [9,7,5]. Equal values are never swapped.
            for (int i = 0; i < lpe.Count - 1; i++)
            {
                for (int j = i + 1; j < lpe.Count; j++)
                {
                    var check = false;
                    if (heroType > 2)//先判断是不是法师，是的话用魔法值排序
                    {
                        if (instance.equipDic[lpe[i].equipCode].magicalValue < instance.equipDic[lpe[j].equipCode].magicalValue)
                        {
                            check = true;
                        }
                    }
                    else if (heroType <= 2)//不是就用物理值排序
                    {
                        if (instance.equipDic[lpe[i].equipCode].physicalValue < instance.equipDic[lpe[j].equipCode].physicalValue)
                        {
                            check = true;
                        }
                    }
                    if (check)
                    {
                        PlayerEquip tpe = lpe[j];
                        lpe[j] = lpe[i];
                        lpe[i] = tpe;
                    }
                }
            }
            return lpe;
        }

        // 流程图4.10.3 共用-英雄详情
        public static void ShowHeroInfo(string heroCode)
        {
            // Opens the hero detail page on the fourth layer. If the second layer carries a
            // HeroList, that list is handed to the page. Otherwise the page gets its default list,
            // and the second and third layers are hidden.
            UIController uiController = instance.uiController;
            if (uiController.secondLayerObject != null)
            {
                uiController.SetEnableCollider(uiController.secondLayerObject);
            }
            GameObject go = uiController.showForthLayerPage("heroInfo_3_2_1");
            // secondLayerObject may be null here when no second layer is open.
            HeroList heroList = uiController.secondLayerObject != null ? uiController.secondLayerObject.GetComponent<HeroList>() : null;
            if (heroList != null)
            {
                go.GetComponent<HeroAttribute>().setHeroCodeList(heroList.GetLPH());
            }
            else
            {
                go.GetComponent<HeroAttribute>().setHeroCodeList();
                if (uiController.secondLayerObject != null)
                {
                    uiController.secondLayerObject.gameObject.SetActive(false);
                }
                uiController.thirdLayerObject.gameObject.SetActive(false);
            }
            // ShowAll runs only after setHeroCodeList has given the page its list.
            go.GetComponent<HeroAttribute>().ShowAll(heroCode);
        }

        /// <summary>
        /// Joins the non-empty codes with '|' and adds no trailing separator. For example,
        /// {"a","","b"} gives "a|b", and an empty or all-empty array gives an empty string.
        /// </summary>
        public static string getHeroCodes(string[] heroCodes)
        {
            List<string> tempList = new List<string>();
            for (int i = 0; i < heroCodes.Length; i++)
            {
                if(string.IsNullOrEmpty(heroCodes[i]))
                {
                    continue;
                }
                tempList.Add(heroCodes[i]);
            }
            string tempheroCodes = string.Empty;
            for (int i = 0; i < tempList.Count; i++)
            {
                // Only the last kept code is appended without a separator.
                if (i < tempList.Count - 1)
                {
                    tempheroCodes = tempheroCodes + tempList[i] + "|";
                }
                else
                {
                    tempheroCodes += tempList[i];
                }
            }
            return tempheroCodes;
        }

        /// <summary>
        /// Numbers from 10000 upward are shown in units of ten thousand with a 'w' suffix; smaller
        /// numbers, negatives included, print as they are.
        /// </summary>
        public static string ChangeWealthNum(int num)
        {
            string tempStr = string.Empty;
            if (num >= 1000000)
            {
                // Integer division drops the fraction from a million up, so 1234567 gives "123w".
                tempStr = num / 10000 + "w";
            }
            else if (num >= 10000)
            {
                // Below a million a float ratio keeps the fraction, so 15000 passes 1.5 to
                // MyUtil.getFormatFloatString.
                tempStr = (MyUtil.getFormatFloatString(num / 10000f) + "w");
            }
            else
            {
                tempStr = num + string.Empty;
            }
            return tempStr;
        }

		//流程4.13.3弹出-详细规则页面
        public static void ShowRule(string rule, string name, bool isPop = false)
        {
            string showText = rule;
            string titleName = name;
            // isPop chooses a popup; otherwise the rules open as a third-layer page, and
            // RuleDescription is told false.
            if (isPop)
            {
                GameObject obj = instance.uiController.showPopup("Prefabs/page/ruleDescription_4_1_3");
                obj.GetComponent<RuleDescription>().ShowAll(showText, titleName, isPop);
            }
            else
            {
                GameObject go = instance.uiController.showThirdLayerPage("ruleDescription_4_1_3");
                go.GetComponent<RuleDescription>().ShowAll(showText, titleName, false);
            }
        }

		//流程图4.10.3阵容等级开发
        public static void RefreshGridArrangement(GameObject grid, int number)
        {
            if (grid != null && grid.transform.childCount > 0)
            {
                // With more children than number, the anchor is turned off; at or below number it
                // is turned on. A null grid, or one with no children, is left untouched.
                if (grid.transform.childCount > number)
                {
                    grid.GetComponent<UIAnchor>().enabled = false;
                }			
                else
                {
                    grid.GetComponent<UIAnchor>().enabled = true;//自动挂靠打开true，关闭false,关闭后grid就自动居中排列了。
                }
            }
        }

		//流程图4.10.3提示
        public static void ShowPrompt(string str)
        {
            GameObject prompt = instance.uiController.showPopup("Prefabs/page/prompt");
            prompt.GetComponent<PromptShow>().ShowAll(str, true);
        }

        //效果展示名字超过设定文本长度的话去掉最后一位
        public static void JudgeInputLenght(UIInput nameLB, int maxLenght)
        {
            // Each char that Encoding.Default turns into more than one byte weighs 2, and any
            // other char weighs 1.2. "ab" weighs 2.4, so with maxLenght 2 one char is dropped,
            // leaving 1.2.
            float curLenght = 0;
            char[] assis = new char[1];
            //计算当前已经输入的文本的长度
            for (int i = 0; i < nameLB.text.Length; i++)
            {
                assis[0] = nameLB.text[i];
                if (System.Text.Encoding.Default.GetBytes(assis).Length > 1)
                {
                    curLenght += 2f;
                }
                else
                {
                    curLenght += 1.2f;
                }
            }
            // Drops the last char and subtracts its weight until the total fits, writing each
            // shortened text back to the input's value.
            while (curLenght > maxLenght)
            {
                char[] lastInputAss = (nameLB.text.Substring(nameLB.text.Length - 1, 1)).ToCharArray();
                if (System.Text.Encoding.Default.GetBytes(lastInputAss).Length > 1)
                {
                    curLenght -= 2f;
                }
                else
                {
                    curLenght -= 1.2f;
                }
                if (nameLB.text.Length > 0)
                {
                    nameLB.text = nameLB.text.Substring(0, nameLB.text.Length - 1);
                    nameLB.GetComponent<UIInput>().value = nameLB.text;
                }
            }
            curLenght = 0;
        }

        //流程4.10.3弹出-充值弹窗
        public static void GoToVipShop()
        {
            // The recharge popup and the VIP-info popup share the ConfirmRecruit prefab; each
            // attaches its own component by name and then calls that component's ShowAll.
            GameObject go = instance.uiController.showPopup("Prefabs/page/ConfirmRecruit");
            go.AddComponent("ConfirmBuyGold");
            go.GetComponent<ConfirmBuyGold>().ShowAll();
        }

        //流程4.10.3弹出-:前往vip奖励特权界面页面
        public static void GoToVipInfo(string str)
        {
            GameObject go = instance.uiController.showPopup("Prefabs/page/ConfirmRecruit");
            go.AddComponent("ConfirmGoToVipInfo");
            go.GetComponent<ConfirmGoToVipInfo>().ShowAll(str);
        }

        /// <summary>
        /// Edits tempCodes in place and returns the same array. A code in playerHeros stays as it
        /// is, an empty code stays empty, and any other code loses its last character, so an
        /// unowned "1013" becomes "101".
        /// </summary>
        public static string[] ChangeHeroCodes(string[] tempCodes)
        {
            for (int i = 0; i < tempCodes.Length; i++)
            {
                if (instance.dataManager.playerHeros.ContainsKey(tempCodes[i]))
                {
                    continue;
                }
                if (!string.IsNullOrEmpty(tempCodes[i]))
                {
                    tempCodes[i] = tempCodes[i].Substring(0, tempCodes[i].Length - 1);
                }
            }
            return tempCodes;
        }




	}


}
