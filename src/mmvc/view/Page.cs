/*
 * Base for UI pages. open prepares an NGUI panel and a screen-sized 2D collider, hooks the close
 * button, then calls the subclass's onOpen. close calls onClose and destroys the page object. View
 * sets the depth and collider state after open.
 */
using UnityEngine;
using mmvc.controller;
using mmvc.manager;
using mmvc.model;
using mmvc.model.eventdelegate;
namespace mmvc.view
{
    public abstract class Page :MonoBehaviour
    {
        public GameObject mask;
        public UIButton btnClose;
        private UIPanel panel;
        private BoxCollider2D boxCollide;
        public abstract void onOpen();
        public abstract void onClose();
        public abstract void bindController(Controller controller);
        public abstract void flushPage(object data);
        protected Page() { }

        /// <summary>
        /// Does nothing until init has found or added the panel, so it takes effect only after
        /// open.
        /// </summary>
        public void setDepth(int depth)
        {
            if (panel != null)
            {
                panel.depth = depth;                
            }
        }
        public void setCollideEnbale(bool enable)
        {
            if (boxCollide != null)
            {
                boxCollide.enabled = enable;
            }
        }
        public virtual void close()
        {
            onClose();
            GameObject.Destroy(this.gameObject);
        }
        /// <summary>
        /// open is the only caller of init shown here, so a page that is never opened has no panel
        /// or collider reference set.
        /// </summary>
        public virtual void open()
        {
            init();
            onOpen();
        }
        public void init()
        {
            panel = GetComponent<UIPanel>();
            if (panel == null)
            {
                panel = this.gameObject.AddComponent<UIPanel>();
            }
            boxCollide = GetComponent<BoxCollider2D>();
            if (boxCollide == null)
            {
                boxCollide = this.gameObject.AddComponent<BoxCollider2D>();
            }
            // Uses the screen size from MMVCUnityManager, which must exist by now. The defaults
            // are 720 by 1280.
            boxCollide.size = new Vector2(MMVCUnityManager.instance.ScreenWidth, MMVCUnityManager.instance.ScreenHeight);
            if (btnClose != null)
            {
                btnClose.onClick.Add(new EventDelegate(close));
            }
      
        }
    }
}
