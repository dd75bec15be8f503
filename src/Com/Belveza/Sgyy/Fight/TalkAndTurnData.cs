/*
 * Keeps turns paused while the talk dialog is open and unpauses them when it is clicked, before
 * continuing the chain or calling back.
 */
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
    public class TalkAndTurnData : TalkData
    {
        public TalkAndTurnData(string content,int heroid=-1):base(content,heroid)
        {
            // Sets TalkData's pauseFight, which base.play writes to the turn flag.
            pauseFight=true;
        }

        public ActionData nextActionData;

        public override void play(FightView fightView, object value, Util.delegate_void back)
        {
            fightView.logic.puaseTurn=true;
            base.play(fightView,value,()=>{
                fightView.logic.puaseTurn=false;
                if(nextActionData!=null) {
                    this.nextActionData.play(fightView,value,back);
                }else{
                    back();
                }
            });
        }
    }
}
