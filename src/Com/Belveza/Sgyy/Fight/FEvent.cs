/*
 * An event to broadcast through EventCtl: a name, usually one of the string constants here, and an
 * untyped payload passed to each handler.
 */
namespace Com.Belveza.Sgyy.Fight
{
    public class FEvent
    {
        public FEvent(string name, object bindData)
        {
            this.name = name;
            this.bindData = bindData;
        }

        public object bindData;
        public string name;
        /// <summary>
        /// Target filter read by EventCtl.broadEvent: 0, the default, reaches every dealer
        /// listening for the name; any other value reaches only the dealer whose id equals it.
        /// </summary>
        public int flitId;
        /// <summary>
        /// Each constant's value is its own name; EventCtl looks handlers up by this string.
        /// </summary>
        public const string Event_Fight_Talk = "Event_Fight_Talk";
        public const string Event_AttUpdate_Base = "Event_AttUpdate_Base";

        public const string Event_Fight_Start = "Event_Fight_Start"; //战斗开始
        public const string Event_Fight_Over = "Event_Fight_Over"; //战斗结束
        public const string Event_Fight_HeroBack = "Event_Fight_HeroBack"; //角色复活
        public const string Event_Fight_Buff_Add = "Event_Fight_Buff_Add";
        public const string Event_Fight_Buff_Delete = "Event_Fight_Buff_Delete";
        public const string Event_Fight_Buff_Effect = "Event_Fight_Buff_Effect";
        public const string Event_Fight_BigSkill = "Event_Fight_BigSkill";
        public const string Event_Fight_Action = "Event_Fight_Action";
        public const string Event_Att_Action = "Event_Att_Action";
        public const string Event_ML_Action = "Event_ML_Action";
        public const string Event_Fight_Turn = "Event_Fight_Turn";
        public const string Event_Fight_Result = "Event_Fight_Result"; //战斗结果
        public const string Event_Fight_HeroDie = "Event_Fight_HeroDie";
    }
}
