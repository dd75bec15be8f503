/*
 * Builds a small display made of an item picture plus optional name, star and bar rows. Each part
 * is made by instantiating a common prefab from Resources and parenting it under a given object
 * with MyUtil.initOneObject. ShowHead adds one item picture under this object and keeps it in
 * thisHead. HeadFactory reads a YouWantHeadType request, creates a name row and fills its slot one
 * or two with stars or a bar. The created star and bar are kept in thisStar and thisbar, which is
 * how SetBarTabel and SetBarColor reach the bar later, so those two only work after HeadFactory
 * has made a bar.
 */
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;


    public class AllHeadWidget : ManagerFinder
    {

        /// <summary>
        /// Last bar created by HeadFactory; SetBarTabel and SetBarColor need it and expect the bar
        /// prefab to carry a BarWidget.
        /// </summary>
        public GameObject thisbar;
        public GameObject thisStar;
        public GameObject thisHead;

        /// <summary>
        /// numType places the count label or hides it, and num is written only when positive, so
        /// zero or less leaves the label as the prefab set it. Each call adds a new picture and
        /// replaces thisHead without destroying the previous one.
        /// </summary>
        public void ShowHead(string code, ItemPictureWidget.HeadPictureShowType headType, ItemPictureWidget.HeadNumType numType = ItemPictureWidget.HeadNumType.None, int num = 0)
        {
            GameObject obj = Instantiate(Resources.Load("Prefabs/page/common/itemPicture")) as GameObject;
            MyUtil.initOneObject(obj, this.gameObject);
            ItemPictureWidget widget = obj.GetComponent<ItemPictureWidget>();
            widget.ShowAll(code, headType);
            widget.SetNumPostion(numType);
            if (num > 0)
                widget.SetNumLb(num);
            thisHead = obj;
        }


        //设置公共位置
        GameObject ShowCommonPostion(GameObject postionFather, string name = "")
        {
            // Creates the shared name row under postionFather; an empty name leaves the label
            // blank, which the Star case relies on.
            GameObject obj = Instantiate(Resources.Load("Prefabs/page/common/commonPostion")) as GameObject;
            MyUtil.initOneObject(obj, postionFather);
            obj.GetComponent<CommonPostionWidget>().SetNameLB(name);
            return obj;
        }

        /// <summary>
        /// Adds a star row under starFather and has StarWidget show starLevel stars; callers only
        /// pass levels above zero.
        /// </summary>
        GameObject ShowStar(GameObject starFather, int starLevel)
        {
            GameObject obj = Instantiate(Resources.Load("Prefabs/page/common/star")) as GameObject;
            MyUtil.initOneObject(obj, starFather);
            obj.GetComponent<StarWidget>().showStar(starLevel);
            return obj;
        }

        /// <summary>
        /// Adds a bar under barFather and sets its UISlider value directly; callers only pass
        /// values of zero or more.
        /// </summary>
        GameObject Showbar(GameObject barFather, float value)
        {
            GameObject obj = Instantiate(Resources.Load("Prefabs/page/common/greenBar")) as GameObject;
            MyUtil.initOneObject(obj, barFather);
            obj.GetComponent<UISlider>().value = value;
            return obj;
        }



        /// <summary>
        /// Returns early and builds nothing when the request fails its case's check, so thisStar
        /// and thisbar keep their earlier values. For example, a Name_Star request with starLevel 0
        /// creates no row at all, not even the name. Each successful call adds new objects and
        /// replaces the stored references without destroying the older objects.
        /// </summary>
        public void HeadFactory(YouWantHeadType type)
        {

            switch (type.headType)
            {
                case YouWantHeadType.HeadType.Name_Star:
                    {
                        if (string.IsNullOrEmpty(type.name) || type.starLevel <= 0)
                            return;
                        GameObject commonPostion = ShowCommonPostion(type.postionFather, type.name);
                        // Name_Star puts the name in the row's label and the stars in slot two.
                        thisStar = ShowStar(commonPostion.GetComponent<CommonPostionWidget>().two, type.starLevel);
                        break;
                    }

                case YouWantHeadType.HeadType.Name_Bar:
                    {

                        if (string.IsNullOrEmpty(type.name) ||  type.barValue < 0)
                            return;
                        GameObject commonPostion = ShowCommonPostion(type.postionFather, type.name);
                        // Name_Bar likewise puts the bar in slot two beside the name.
                        thisbar = Showbar(commonPostion.GetComponent<CommonPostionWidget>().two, type.barValue);
                        break;

                    }
             

                case YouWantHeadType.HeadType.Name:
                    {
                        if (string.IsNullOrEmpty(type.name) || type.barValue < 0)
                            return;
                         ShowCommonPostion(type.postionFather, type.name);
                        break;
                    }

                case YouWantHeadType.HeadType.Star:
                    {
                        if (type.starLevel <= 0)
                            return;
                        GameObject commonPostion = ShowCommonPostion(type.postionFather, string.Empty);
                        // With no name, the stars take slot one instead.
                        thisStar = ShowStar(commonPostion.GetComponent<CommonPostionWidget>().one, type.starLevel);

                        break;
                    }


                case YouWantHeadType.HeadType.Star_Bar:
                    {
                        if (type.starLevel <= 0 || type.barValue < 0)
                            return;
                        GameObject commonPostion = ShowCommonPostion(type.postionFather, type.name);
                        // Star_Bar is the only case that fills both slots, with the stars in one
                        // and the bar in two.
                        thisStar = ShowStar(commonPostion.GetComponent<CommonPostionWidget>().one, type.starLevel);
                        thisbar = Showbar(commonPostion.GetComponent<CommonPostionWidget>().two, type.barValue);

                        break;
                    }
               
                // Any other head type creates nothing.
                default:
                    break;
            }

        }

        /// <summary>
        /// 设置绿条数值
        /// </summary>
        /// <param name="str"></param>
        public void SetBarTabel(string str)
        {
            // Guards calls made before HeadFactory has built a bar; the problem is only logged,
            // not thrown.
            if (thisbar == null)
            {
                Debug.LogError("当前没有绿条，请先生成绿条再调用方法。");
                return;
            }

            thisbar.GetComponent<BarWidget>().SetBarLabel(str);
        }

        /// <summary>
        /// 设置绿条类型
        /// </summary>
        /// <param name="type"></param>
        public void SetBarColor(BarWidget.BarShowType type)
        {
            if (thisbar == null)
            {
                Debug.LogError("当前没有绿条，请先生成绿条再调用方法。");
                return;
            }
            thisbar.GetComponent<BarWidget>().SetBarType(type);

        }







    }
