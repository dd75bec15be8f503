/*
 * Base for a screen-level view. It stacks Page objects with rising depths, creates pages from
 * prefabs under its root object, and runs registered Updater objects on each tick from
 * GameManager.update. Subclasses supply onStart and onFinish, which ViewManager calls when
 * switching.
 */
using UnityEngine;
using mmvc.controller;
using mmvc.model;
using mmvc.manager;
using System.Collections.Generic;

namespace mmvc.view
{
    /**
     * 控制界面上的显示对象，类似加载了一个集合： 
     * Page[] page
     * 
     * View可以创建自己的Widget（可以自己定义，也可以在Widget类中增加），Widget属于具体的项目路相关
     * 
     * View不负责修改上层的逻辑，仅负责按照接受的view层数据做出相应的表现
     * 
     * controller作为数据的处理层，接受消息后，对相应的数据进行处理修改，再调用onupdate方法出发view层的显示
     * ＊＊＊ 基础UI功能在基层的Page类中已经定义了！！ 新建的Page类从基层继承！
     */
    public abstract class View
    {
        public abstract void onStart();//当你调用变换场景之后，会自动调用onStart();当你调用变幻场景的时候可以初始化这些界面所需的东西
        public abstract void onFinish();
        private GameObject obj;
        private int startPageDepth = 10;
        private int pageDepthSpace = 10;
        private List<Page> pageList = new List<Page>();
        private List<Updater> updaterList = new List<Updater>();
        public View(GameObject obj)
        {
            this.obj = obj;
        }
        /* 表现 更新，把变化呈现出来
         */
        public void onUpdate(float delt)
        {
            foreach (Updater item in updaterList)
            {
                // Updaters that are not playing are skipped but kept. The list must not change
                // during this loop.
                if (item.isPlay())
                {
                    
                    item.onUpdate(delt);
                }
            }
        }

        public void addUpdater(Updater u)
        {
            updaterList.Add(u);
        }

        public void clearUpdaters()
        {
            updaterList.Clear();
        }



        public void showPage(Page page,Controller controller = null)
        {

            page.bindController(controller);
            page.open();
            // Depth is 10 plus 10 per open page, so the third page gets 30. It uses the current
            // count, so after a lower page closes, a new page can share a depth with one still
            // open.
            page.setDepth(startPageDepth + pageDepthSpace * pageList.Count);
            page.setCollideEnbale(true);
            pageList.Add(page);
        }

        public void showPage(string prefab, Controller controller = null)
        {
            // The prefab path is relative to Resources/Prefabs, and its root must carry a Page
            // component.
            Page page = AsstesManager.creatGameObject<Page>(obj,prefab, new Vector3(0,0,startPageDepth));
            showPage(page,controller);
        }

        public void closePage(Page page)
        {
            page.close();
            pageList.Remove(page);
        }


    }
}
