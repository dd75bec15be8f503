using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
    /// <summary>
    /// Keeps turns paused for as long as the dialogue is open.
    /// </summary>
    public class TalkAndTurnData : TalkData
    {
        public TalkAndTurnData(string content,int heroid=-1):base(content,heroid)
        {
        }

        public ActionData nextActionData;

        public override void play(FightView fightView, object value, Util.delegate_void back)
        {
            fightView.logic.puaseTurn=true;
            bool finished=false;
            base.play(fightView,value,()=>{
                finished=true;
                // Only clears the flag; turns are not restarted here.
                fightView.logic.puaseTurn=false;
                if(nextActionData!=null) {
                    this.nextActionData.play(fightView,value,back);
                }else{
                    back();
                }
            });
            if(!finished) fightView.logic.puaseTurn=true;
        }
    }
}
