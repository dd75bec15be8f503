/*
 * Pairs a trigger that decides when to fire with the action to play, plus an inAction flag that
 * starts false.
 */
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
    public class EventData
    {
        public EventData(TriggerData triggerData,ActionData actionData)
        {
            this.triggerData = triggerData;
            this.actionData = actionData;
        }

        public TriggerData triggerData;
        public ActionData actionData;
        public bool inAction=false;
    }
}
