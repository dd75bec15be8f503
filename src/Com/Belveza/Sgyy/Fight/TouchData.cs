/*
 * Puts a hint overlay over the view and waits for a tap on one named button. The tap restores the
 * button, removes the overlay and calls back, and if turns are paused it restarts them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
    public class TouchData : ActionData
    {
        public TouchData(string btnname){
            this.btnname=btnname;
            // The delegate is made once so the same instance can be removed from the button's
            // onClick later.
            btnEvent=new EventDelegate(this.onHintClick);
        }

        public string btnname;
        private Transform btnObject;
        private Transform btnParent;
        private GameObject hintObject;
        private EventDelegate btnEvent;
        private Util.delegate_void back;
        private Hero hero;

        public override void play(FightView fightView, object value, Util.delegate_void back)
        {
            this.back=back;
            // value must be a boxed int hero id.
            hero=fightView.logic.getHero((int)value);
            hintObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/hint")) as GameObject;
            HintWidget hintWidget=hintObject.GetComponent<HintWidget>();
            MyUtil.initOneObject(hintObject,fightView.transform.parent.gameObject);
            hintObject.transform.localPosition=new Vector3(0,0,0);
            hintWidget.maskObject.GetComponent<UIWidget>().depth=0;
            BoxCollider2D box=hintWidget.maskObject.AddComponent<BoxCollider2D>();
            box.size=new Vector2(720,1280);
            // The named child must exist and carry a UIButton; its old parent is kept so
            // onHintClick can put it back.
            btnObject=MyUtil.findChild(fightView.transform,btnname);
            btnParent=btnObject.parent;
            btnObject.parent=hintObject.transform;
            hintWidget.mainObject.transform.localPosition=new Vector3(btnObject.transform.localPosition.x,btnObject.transform.localPosition.y,btnObject.transform.localPosition.z);
            hintWidget.reset(ManagerFinder.instance);
            UIButton ubtn=btnObject.GetComponent<UIButton>();
            if(ubtn.GetComponent<UIWidget>()!=null){
                GameObject.Destroy(ubtn.GetComponent<UIWidget>());
            }
            // The button gets a fresh UIWidget at depth 1, above the mask's depth 0.
            btnObject.gameObject.AddComponent<UIWidget>().depth=1;
            ubtn.onClick.Add(btnEvent);
        }

        /// <summary>
        /// Undoes play in reverse: restores the parent, detaches this handler, destroys the
        /// overlay, then calls back.
        /// </summary>
        private void onHintClick(){
            btnObject.parent=btnParent;
            btnObject.GetComponent<UIButton>().onClick.Remove(btnEvent);
            GameObject.Destroy(hintObject);
            if(back!=null) {
                back();
            }
            // Turns restart only when a hero was found and FightLogic is still paused, so an
            // action that already unpaused is not resumed twice.
            if(hero!=null&&FightLogic.instance.puaseTurn){
                FightLogic.instance.puaseTurn=false;
                FightLogic.instance.fightByTurn();
            }

        }
    }
}
