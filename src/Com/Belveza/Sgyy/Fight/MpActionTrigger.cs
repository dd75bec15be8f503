/*
 * Fires when the key matches and the value, cast to int, is at least the stored threshold. With a
 * threshold of 100, a value of 120 fires and 99 does not.
 */
namespace Com.Belveza.Sgyy.Fight
{
    public class MpActionTrigger : ActionTrigger
    {
        public MpActionTrigger(string key,int value,int heroid):base(key)
        {
            this.key=key;   
            this.heroid=heroid;    
            this.value=value;     
        }

        private int heroid=0;
        private int value=0;

        public override bool trigger(string triggerKey, object value)
        {
            if(base.trigger(triggerKey,value)) {
                int value_int=(int)value;
                if(value_int>=this.value) {
                    return true;
                }
            }
            return false;
        }
    }
}
