/*
 * Renders one item tile: a quality frame plus either an atlas sprite or a portrait, chosen by
 * HeadPictureShowType and looked up in gameManager's equip, prop and hero tables. SetNumPostion
 * then places or hides the count label, and SetNumLb writes the count, which getNum returns later.
 * A single headMask slot holds an optional overlay. Both mask methods destroy the previous overlay
 * first, so at most one mask exists at a time.
 */
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;


    public class ItemPictureWidget : ManagerFinder
    {

        public UISprite spriteHeroQuality;

        public UISprite itemPicture;
        /// <summary>
        /// 武将兵种
        /// </summary>
        public UISprite heroType;
        /// <summary>
        /// 武将头像以及道具图片
        /// </summary>
        public GameObject heroHead;
        /// <summary>
        /// 数量
        /// </summary>
        public UILabel level;
        /// <summary>
        /// 装备图集
        /// </summary>
        public UIAtlas zbAtlas;
        /// <summary>
        /// 技能图集
        /// </summary>
        public UIAtlas skillAtlas;
        /// <summary>
        /// 银币元宝图集
        /// </summary>
        public UIAtlas iconAtlas;


        /// <summary>
        /// Last value passed to SetNumLb, including zero or negatives; getNum reads it back.
        /// </summary>
        int num ;

        GameObject headMask;

        public void ShowAll(string code, HeadPictureShowType type)
        {

            //装备头像
            if (type == HeadPictureShowType.Equip)
            {
           
                // The frame name appends equipQuality, and the sprite is the code minus its last
                // character; for example, code e1234 uses sprite e123.
                spriteHeroQuality.spriteName = "m0_wpk" + gameManager.equipDic[code].equipQuality;
                itemPicture.atlas = zbAtlas;
                itemPicture.spriteName = code.Substring(0, code.Length - 1);

            }
            //道具
            else if (type == HeadPictureShowType.Prop)
            {
                // Props draw a portrait in heroHead, so the atlas sprite is hidden.
                itemPicture.gameObject.SetActive(false);

                // Props of propType 2 get a hero-style frame and portrait by dropping the code's
                // first three characters; for example, hs_abc gives abc_head, which mirrors the
                // hs_ key the hero branch builds.
                if (gameManager.propDic.ContainsKey(code)&&gameManager.propDic[code].propType == 2)
                {
                    spriteHeroQuality.spriteName = "m0_wjk" + gameManager.propDic[code].propQuality;
                    HeroPictrueShow.ShowHeroPictrue(code.Substring(3, code.Length - 3) + "_head", heroHead,false);
                    ShowHSMask();
                }
                else
                {
                    spriteHeroQuality.spriteName = "m0_wpk";
                    HeroPictrueShow.ShowPropPictrue(heroHead,code);
                }
            }
            //武将
            else if (type == HeadPictureShowType.hero || type == HeadPictureShowType.hero_type)
            {

                // Hero quality comes from the prop keyed hs_ plus the hero code and falls back to
                // 1 when no such prop exists; for example, hero abc without hs_abc gets frame
                // m0_wpk1.
                spriteHeroQuality.spriteName = "m0_wpk" + (gameManager.propDic.ContainsKey("hs_" + code) ?  gameManager.propDic["hs_" + code].propQuality:1);
                itemPicture.gameObject.SetActive(false);
                 HeroPictrueShow.ShowHeroPictrue(code + "_head", heroHead, false);

                //武将兵种
                if (type == HeadPictureShowType.hero_type && gameManager.heroInfoDict.ContainsKey(code))
                {
                    heroType.gameObject.SetActive(true);
                    switch (gameManager.heroInfoDict[code].armyType)
                    {
                        case 1:
                            heroType.spriteName = "m2_bz_qiang";
                            break;
                        case 2:
                            heroType.spriteName = "m2_bz_qi";
                            break;
                        case 3:
                            heroType.spriteName = "m2_bz_dun";
                            break;
                        case 4:
                            heroType.spriteName = "m2_bz_gong";
                            break;
                        default:
                            heroType.spriteName = string.Empty;
                            break;
                    }
                }

            }
          
            //技能
            else if (type == HeadPictureShowType.skill)
            {

                spriteHeroQuality.spriteName = "m0_icokuang";
                itemPicture.atlas = skillAtlas;
                // Skill sprite names drop the code's last two characters; for example, s1001 gives
                // s10.
                itemPicture.spriteName = code.Substring(0, code.Length - 2);
            }
            //银币元宝
            else if (type == HeadPictureShowType.silver_gold)
            {
                spriteHeroQuality.spriteName = "m0_icokuang";
                itemPicture.gameObject.SetActive(false);
                spriteHeroQuality.spriteName = "m0_wpk";
                HeroPictrueShow.ShowPropPictrue(heroHead, code);
            }
           

        }

        /// <summary>
        /// 设置数据显示位置
        /// </summary>
        /// <param name="type"></param>
        public void SetNumPostion(HeadNumType type)
        {

            // Level puts the label at the bottom left. Num moves it to the bottom right, mirrors
            // its first child horizontally and right-aligns the text. None hides it.
            if (type == HeadNumType.Level)
                level.transform.localPosition = new Vector3(-31.2f, -40f, 0f);
            else if (type == HeadNumType.Num)
            {
                level.transform.localPosition = new Vector3(26.8f, -40f, 0f);
                level.transform.GetChild(0).localScale = new Vector3(-1f, 1f, 1f);
                level.GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;

            }
            else if (type == HeadNumType.None) {
                level.gameObject.SetActive(false);
            }
        }

        //设置数量
        public void SetNumLb(int num)
        {
            this.num = num;
            // A count of zero or less hides the label, so it never shows 0.
            if (num <= 0)
            {
                level.gameObject.SetActive(false);
            }
            else {
                level.gameObject.SetActive(true);
                level.text = num + string.Empty;
            }
            
          
        }
        //人事英雄 火速头像遮罩框
        public void ShowHSMask() {
            // Removing the old mask first keeps a single overlay.
            destoryHeadMask();
            headMask = Instantiate(Resources.Load("Prefabs/page/hero/HSMask")) as GameObject;
      
            MyUtil.initOneObject(headMask, this.gameObject);
            // Depth 5 draws the mask above tile widgets of lower depth.
            headMask.GetComponent<UISprite>().depth = 5;
        }
        //备战头像遮罩框
        public void ShowHeadMask()
        {
            destoryHeadMask();
            headMask = Instantiate(Resources.Load("Prefabs/page/common/heroHeadMask")) as GameObject;
            MyUtil.initOneObject(headMask, this.gameObject);

        }
        public void destoryHeadMask() {
            if (headMask != null)
            {
                Destroy(headMask);
                headMask = null;
            }
        }
        public int getNum()
        {
            return this.num;
        }
        /// <summary>
        /// Where SetNumPostion puts the count label.
        /// </summary>
        public enum HeadNumType 
        {
            Level,
            Num,
            None

        }

        /// <summary>
        /// hero_type is hero plus the army icon.
        /// </summary>
        public enum HeadPictureShowType 
        {
            Prop,
            Equip,
            hero,
            skill,
            silver_gold,
            hero_type

        }
       



    }
