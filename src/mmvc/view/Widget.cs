/*
 * Reusable part of a page that is shown or hidden by toggling its GameObject and redrawn from data
 * by the subclass's flush.
 */
using UnityEngine;
using mmvc.controller;
namespace mmvc.view
{
    /*
     * 页面上为特殊的一个或几个结构响应，几个结构合在一起组成Page，某个结构可以抽象出来实现动态添加页面
     * */
    public abstract class Widget : MonoBehaviour
    {
       
        protected Widget() { }
        public void show() {
            this.gameObject.SetActive(true);
        }
        public void hide()
        {
            this.gameObject.SetActive(false);
        }
        public abstract void flush(object data);
    }
}
