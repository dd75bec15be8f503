/*
 * Eager singleton that owns the ViewManager and forwards each update tick to the current view
 * unless puaseGame is set.
 */
using UnityEngine;

namespace mmvc.manager
{
    /**
     * 游戏管理类
     * 负责游戏的开始和游戏数据的加载
     * 实现View和MainGame anagerController之间的桥梁
     */
    public class GameManager
    {
        /*不响应之间游戏的逻辑，仅响应表现层的*/
        public bool puaseGame = false;
        public ViewManager viewManager
        {
            get
            {
                return m_viewManager;
            }
        }


        #region ------- Singleton Fields -------
        private static GameManager m_instance = new GameManager();

        private ViewManager m_viewManager = new ViewManager();


        #endregion
        
        public static GameManager instance
        {
            get
            {
                return m_instance;
            }
        }
        public void update(float delt)
        {
            if (puaseGame)
            {
                return;
            }
            // A view must have been set through changeView first, since currentView is null until
            // then.
            m_viewManager.currentView.onUpdate(delt);
        }
    }
}
