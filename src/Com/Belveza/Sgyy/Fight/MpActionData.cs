/*
 * Pauses turns and shows the ML mask, then calls back at once. After two seconds it hides the
 * mask, unpauses and starts the next turn.
 */
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
    public class MpActionData : ActionData
    {
        public override void play(FightView fightView, object value, Util.delegate_void back)
        {
            int heroid=(int)value;
            fightView.logic.puaseTurn=true;
            fightView.objMLMask.SetActive(true);
            back();
            fightView.StartCoroutine(fightView.waitFor(()=>{
                fightView.objMLMask.SetActive(false);
                fightView.logic.puaseTurn=false;
                fightView.logic.fightByTurn();
            },2f));
        }
    }
}
