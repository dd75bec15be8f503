/*
 * Shows a talk dialog; when it is clicked, a TouchData waits for the player to tap the named
 * button before the chain continues.
 */
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
    public class TalkAndTouchData : TalkData
    {
        public TalkAndTouchData(string content,string btnname,int heroid=-1):base(content,heroid)
        {
            this.btnname=btnname;
        }

        public ActionData nextActionData;
        public string btnname;
        public bool pauseFight=true;

        public override void play(FightView fightView, object value, Util.delegate_void back)
        {
            base.play(fightView,value,()=>{
                TouchData t=new TouchData(btnname);
                t.play(fightView,value,()=>{
                    if(nextActionData!=null) {
                        this.nextActionData.play(fightView,value,back);
                    }else{
                        back();
                    }
                });

            });
            // This runs after base.play has set the flag from TalkData's own pauseFight. As a
            // result, this class's pauseFight, true by default, is the value that stays.
            fightView.logic .puaseTurn=pauseFight;
        }
    }
}
