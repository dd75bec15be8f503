/*
 * Fills a prompt panel with a message and, optionally, a name and an item icon. It also remembers
 * whether the panel was opened as a popup, so closing uses the matching close call.
 */
using UnityEngine;

using Nortadex.Page;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;

public class PromptShow : ManagerFinder
{
    public UILabel info;
    public UILabel name;
    public UISprite picture;
    public GameObject head;
    public UIAtlas wpAtlas;//武器图集
    public UIAtlas zbAtlas;//装备图集
    /// <summary>
    /// Defaults to false, so OnClose closes the fourth layer unless an overload sets it.
    /// </summary>
    private bool isPopup = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowAll(string str)
    {
        info.text = str;
    }

    public void ShowAll(string str, bool isPopup)
    {
        this.info.text = str;
        this.isPopup = isPopup;
    }

    /// <summary>
    /// 单独显示
    /// </summary>
    public void ShowAll(string str, string nameStr, string pictureCode, ItemPictureWidget.HeadPictureShowType headType)
    {
        this.info.text = str;
        this.name.text = nameStr;
        // With no picture code the method returns before building an icon, and isPopup keeps its
        // previous value.
        if (string.IsNullOrEmpty(pictureCode))
            return;

        GameObject obj1 = Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
        MyUtil.initOneObject(obj1, head);
        AllHeadWidget ahw = obj1.GetComponent<AllHeadWidget>();

        ahw.ShowHead(pictureCode, headType, ItemPictureWidget.HeadNumType.None, 0);

        isPopup = true;
    }



    public void OnClose()
    {
        if (isPopup)
        {
            gameManager.uiController.closePopupObject();
        }
        else
        {
            gameManager.uiController.closeForthLayer();
        }
    }
}
