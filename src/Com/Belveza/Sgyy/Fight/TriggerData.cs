/*
 * Base for triggers: holds a key, and trigger decides whether an event key and value fire it.
 */
namespace Com.Belveza.Sgyy.Fight
{
    public abstract class TriggerData
    {
        public TriggerData(string key)
        {
            this.key=key;            
        }

        public string key;
        public abstract bool trigger(string triggerKey,object value);
    }
}
