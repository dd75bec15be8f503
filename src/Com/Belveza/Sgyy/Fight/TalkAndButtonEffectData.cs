/*
 * Shows a talk dialog and, at the same time, a hint overlay that highlights a named button. When
 * the dialog is clicked, the button's effect is applied and the chain continues. The button then
 * returns to its parent and the hint is destroyed.
 */
using System;
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
    public class TalkAndButtonEffectData : TalkData
    {
        public TalkAndButtonEffectData(string content,string btnname,int heroid):base(content,heroid)
        {
            this.btnname=btnname;
        }

        public string btnname;
        public ActionData nextActionData;
        private Transform btnObject;
        private Transform btnParent;
        private GameObject hintObject;

        public override void play(FightView fightView, object value, Util.delegate_void back)
        {
            base.play(fightView,value,()=>{
                // Only the name btnSpeed has an effect here: it turns the play speed setting on.
                if(!string.IsNullOrEmpty(btnname)){
                    if(btnname=="btnSpeed") {
                        fightView.setPlaySpeed(true);
                    }
                }
                if(nextActionData!=null) {
                    this.nextActionData.play(fightView,value,back);
                }else{
                    back();
                }
                // This restore runs after the next action has been started, so that action still
                // finds the button inside the hint.
                if(btnObject!=null) {
                    btnObject.parent=btnParent;
                }
                if(hintObject!=null) {
                    GameObject.Destroy(hintObject);
                }
            });
            // Runs right after base.play has built the dialog, so the hint appears with it; the
            // dialog's click handler only runs later.
            if(!string.IsNullOrEmpty(btnname)){
                hintObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/hint")) as GameObject;
                HintWidget hintWidget=hintObject.GetComponent<HintWidget>();
                MyUtil.initOneObject(hintObject,fightView.transform.parent.gameObject);
                hintObject.transform.localPosition=new Vector3(0,0,0);
                btnObject=MyUtil.findChild(fightView.transform,btnname);
                btnParent=btnObject.parent;
                // The button's old parent is kept so the click handler can put it back.
                btnObject.parent=hintObject.transform;
                hintWidget.mainObject.transform.localPosition=new Vector3(btnObject.transform.localPosition.x,btnObject.transform.localPosition.y,btnObject.transform.localPosition.z);
                hintWidget.reset(ManagerFinder.instance);
                hintWidget.maskObject.GetComponent<UIWidget>().depth=0;
            }
        }
    }
}
