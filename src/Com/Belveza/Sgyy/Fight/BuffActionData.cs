/*
 * Shows or hides the buff effect object on every hero of one side, then either continues a chain
 * of actions or ends it. Showing pauses turns and waits one second on the view's coroutine before
 * moving on. Hiding moves on at once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
    public class BuffActionData : ActionData
    {
        public BuffActionData(int side, bool visiable)
        {
            this.side = side;
            this.visiable = visiable;
        }

        private int side;
        private bool visiable;
        public ActionData nextActionData;

        public override void play(FightView fightView, object value, Util.delegate_void back)
        {
            // Side 1 picks the left heroes; any other value picks the right ones.
            Dictionary<int,Hero> heros=this.side==1?fightView.leftHeros:fightView.rightHeros;
            foreach (Hero h in heros.Values)
            {
                h.objBuffEffect.SetActive(visiable);
            }
            if(visiable==false) {
                if(nextActionData!=null) {
                    this.nextActionData.play(fightView,value,back);
                } else {
                    fightView.logic.puaseTurn=false;
                    back();
                }
            }else{
                fightView.logic.puaseTurn=true;
                fightView.StartCoroutine(fightView.waitFor(()=>{
                    if(nextActionData!=null) {
                        this.nextActionData.play(fightView,value,back);
                    } else {
                        // When showing, the end of the chain also restarts turn play with
                        // fightByTurn before calling back.
                        fightView.logic.puaseTurn=false;
                        fightView.logic.fightByTurn();
                        back();
                    }
                },1f));
            }
        }
    }
}
