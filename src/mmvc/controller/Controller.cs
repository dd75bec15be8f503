/*
 * Base for controllers that hold one Model and an optional Page, and dispatch model updates to
 * callbacks registered under string keys. Callers register ModelUpdate delegates with
 * registerUpdateEvent, and handleEvent invokes every delegate under a key with the given data.
 */
using mmvc.model;
using mmvc.model.eventdelegate;
using mmvc.view;
using System.Collections.Generic;
namespace mmvc.controller
{

    public abstract class Controller
    {

        /* 需要什么model就在构造方法中传入 */
        public Controller(Model model)
        {
            this.model = model;
        }

        /*为controller可以控制的page对象 子Controller绑定后的所有页面都可以调用*/
        public Page getPage()
        {
            return page;
        }

        public Model getModel()
        {
            return this.model;
        }

        /* state页面处理*/
        public virtual void setPage(Page page)
        {
            this.page = page;
        }

        /* controller对应的model数据更新后会自动调用modelupdate */
        public void registerUpdateEvent(string key, ModelUpdate mu)
        {

            // A key's list is created on its first registration. The same delegate can be added
            // twice and then runs twice per event.
            List<ModelUpdate> updateList = null;

            if (modelUpdateEvents.ContainsKey(key))
            {
                updateList = modelUpdateEvents[key];
            }
            else
            {

                updateList = new List<ModelUpdate>();
                modelUpdateEvents.Add(key, updateList);
            }

            updateList.Add(mu);
        }

        public void unregisterUpdateEvent(string key, ModelUpdate mu)
        {
            if (modelUpdateEvents.ContainsKey(key))
            {
                // List.Remove drops only the first matching delegate, and unknown keys are
                // ignored.
                modelUpdateEvents[key].Remove(mu);
            }
        }

        /// <summary>
        /// Handlers must not register or unregister under the same key during dispatch, since
        /// changing a List inside foreach throws.
        /// </summary>
        public void handleEvent(string key, object data)
        {
            if (modelUpdateEvents.ContainsKey(key))
            {
                //循环更新
                foreach (ModelUpdate mu in modelUpdateEvents[key])
                {
                    mu(data);
                }
            }
        }


        private Model model;
        private Page page;
        private Dictionary<string, List<ModelUpdate>> modelUpdateEvents = new Dictionary<string, List<ModelUpdate>>();

    }
}
