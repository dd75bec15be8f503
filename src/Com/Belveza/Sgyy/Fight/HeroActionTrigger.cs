/*
 * Fires when the key matches and the value, an int hero id, equals the stored id; a stored id of
 * -1 matches any hero.
 */
namespace Com.Belveza.Sgyy.Fight
{
    public class HeroActionTrigger : ActionTrigger
    {
        public HeroActionTrigger(string key,int heroid):base(key)
        {
            this.key=key;   
            this.heroid=heroid;         
        }

        private int heroid=0;
        public override bool trigger(string triggerKey, object value)
        {
            if(base.trigger(triggerKey,value)) {
                // The value must be a boxed int; any other type makes the cast throw.
                int heroid=(int)value;
                if(this.heroid==-1||this.heroid==heroid) {
                    return true;
                }
            }
            return false;
        }
    }
}
