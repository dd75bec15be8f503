/*
 * Switches the single active View, ending the old one before starting the new one.
 */
using UnityEngine;
using mmvc.view;

namespace mmvc.manager
{
    /*负责view层的scene切换*/
    public class ViewManager
    {
        public enum ViewChangeType
        {
            Destory,//scene不显示后直接销毁
            Hide //scene不显示后直接隐藏 但是不销毁
        }
        private View m_currView;

        public View currentView
        {
            get { return m_currView; }
        }

        public void changeView(View view)
        {

            //如果有指定的view先删除
            if (m_currView != null)
            {
                // onFinish runs before the new view's onStart. Passing null only ends the current
                // view and leaves currentView null.
                m_currView.onFinish();
                m_currView = null;

            }

            if (view != null)
            {
                m_currView = view;
                m_currView.onStart();
                
            }
            Debug.Log("-------changeView--"+view);
       
        }
      
       
    }

}
