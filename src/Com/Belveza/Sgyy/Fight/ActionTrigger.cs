/*
 * Fires when the incoming key equals the stored key and ignores the value. Subclasses call this
 * check first and then test the value.
 */
namespace Com.Belveza.Sgyy.Fight
{
    public class ActionTrigger : TriggerData
    {
        public ActionTrigger(string key):base(key)
        {
            this.key=key;            
        }

        private int heroid=0;
        public override bool trigger(string triggerKey, object value)
        {
            if(triggerKey==this.key) {
                return true;
            }
            return false;
        }
    }
}
