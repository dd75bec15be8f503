/*
 * Shows or hides one named child of the fight view, then plays the next action or calls back.
 */
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
    public class VisiableActionData : ActionData
    {
        public VisiableActionData(string gameobjectName,bool visiable)
        {
            this.gameobjectName=gameobjectName;
            this.visiable=visiable;
        }

        public ActionData nextActionData;

        private string gameobjectName;
        private bool visiable;

        public override void play(FightView fightView, object value, Util.delegate_void back)
        {
            Transform t=MyUtil.findChild(fightView.transform,gameobjectName);
            // A name that finds nothing is skipped, and the chain still continues.
            if(t!=null){
                t.gameObject.SetActive(visiable);
            }
            if(nextActionData!=null) {
                this.nextActionData.play(fightView,value,back);
            }else{
                back();
            }
        }
    }
}
