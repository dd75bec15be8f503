/*
 * Shows a message dialog built from the commonDialog prefab under the main camera, with buttons
 * built from Button descriptions. The public show methods all lead to the private showDialog,
 * which creates the dialog and stops the hero walking. setBtns then lays out the buttons. Clicking
 * a button runs its callback and, by default, destroys the whole dialog.
 */
using UnityEngine;
using Nortadex.Www.System;
using Nortadex.Hero;

public class CommonDialog : MonoBehaviour
{
    public UILabel labelTip;
    public UIButton btnPre;
    public void close()
    {
        GameObject.Destroy(this.gameObject);
    }
    public static CommonDialog showTipDialog(string tip)
    {
        // A tip dialog has a single button labelled 确定 with no callback, so clicking it only
        // closes the dialog.
        CommonDialog dialog = showDialog(tip, new Button[] { new Button("确定", null) });
        return dialog;
    }
    public static CommonDialog showDialog(string tip, Button btn)
    {
        return CommonDialog.showDialog(tip, new Button[] { btn });
    }
    public static CommonDialog showDialog(string tip, params Button[] btns)
    {
        CommonDialog dialog = CommonDialog.showDialog(tip);
        dialog.setBtns(btns);
        return dialog;
    }
    private static CommonDialog showDialog(string tip)
    {
        GameObject camera = GameObject.FindGameObjectWithTag(ConstantController.MainCameraTag);
        GameObject obj = Instantiate(Resources.Load("Prefabs/commonDialog")) as GameObject;
        MyUtil.initOneObject(obj, camera);
        CommonDialog dialog = obj.GetComponent<CommonDialog>();
        dialog.labelTip.text = tip;
        if (ManagerFinder.instance != null && ManagerFinder.instance.hero != null)
        {
            //停下 英雄的动作，防止英雄移动，导致尖角处碰撞
            ManagerFinder.instance.hero.stopWalk();
        }
        return dialog;
    }
    public void setBtns(Button[] btns)
    {
        int index = 0;
        foreach (Button item in btns)
        {

            UIButton btn = null; ;
            // The first entry reuses the prefab's own btnPre, and later entries are clones placed
            // under the same parent.
            if (index == 0)
            {
                btn = btnPre;
            }
            else
            {
                GameObject obj = Instantiate(btnPre.gameObject) as GameObject;
                MyUtil.initOneObject(obj, btnPre.transform.parent.gameObject);
                btn = obj.GetComponent<UIButton>();
            }
            // Integer division fixes the start position, with a 300 step between buttons. One
            // button sits at x 0, two at -150 and 150, and three at -150, 150 and 450.
            int x = -btns.Length / 2 * 150;
            btn.transform.localPosition = new Vector3(x + index * 300, btnPre.transform.localPosition.y, btnPre.transform.localPosition.z);
            // Setting parent to the dialog root is what lets click destroy the whole dialog.
            item.parent = this.gameObject;
            btn.onClick.Add(new EventDelegate(item.click));
            btn.GetComponentInChildren<UILabel>().text = item.name;
            index++;
        }
    }
    public class Button
    {
        public delegate void ButtonBack(object data);
        public string name;
        public object data;
        public ButtonBack back;
        public UnityEngine.GameObject parent;
        public bool destoryParent = true;
        public Button(string name, ButtonBack back = null, object data = null)
        {
            this.name = name;
            this.data = data;
            this.back = back;
        }
        /// <summary>
        /// The callback runs before the parent is destroyed. parent stays null until setBtns
        /// assigns it.
        /// </summary>
        public void click()
        {
            if (back != null)
            {
                back(data);
            }
            if (destoryParent)
            {
                GameObject.Destroy(parent);
            }
        }
    }
}
