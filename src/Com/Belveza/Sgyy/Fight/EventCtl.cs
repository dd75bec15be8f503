/*
 * A process-wide event hub. Dealers register under a hash code, and each holds a map from event
 * name to handler. broadEvent calls the matching handler of each live dealer. While a broadcast
 * runs, register and unregister calls are queued instead of changing the dealer table, so handlers
 * can add or remove dealers without breaking the loop. The outermost broadcast applies the queue
 * when it ends, removals first.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
    public class EventCtl
    {
        public delegate void D_EventDealBack(object data);
       
        #region 处理器

        public class EventDealer
        {
            /// <summary>
            /// Keyed by event name; registering the same name twice on one dealer makes
            /// Dictionary.Add throw.
            /// </summary>
            private Dictionary<string, D_EventDealBack> m_eventList = new Dictionary<string, D_EventDealBack>();
            private int m_hashcode;
            public int id;
            /// <summary>
            /// Set to false when the dealer is removed during a broadcast, so later events in that
            /// same broadcast skip it.
            /// </summary>
            public bool isLive = true;

            public EventDealer(int hashcode)
            {
                this.m_hashcode = hashcode;
            }

            public int hashcode
            {
                get { return m_hashcode; }
            }

            public Dictionary<string, D_EventDealBack> eventList
            {
                get { return m_eventList; }
            }

            public void registerEventDealBacker(string eventName, D_EventDealBack back)
            {
                m_eventList.Add(eventName, back);
            }

            public void clear()
            {
                m_eventList.Clear();
            }
        }

        #endregion
        private static EventCtl m_instance;

        private readonly Dictionary<int, EventDealer> EventDealers = new Dictionary<int, EventDealer>();
        private bool sync;
        private List<EventDealer> syncAddList;
        private List<int> syncDelList;

        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public static EventCtl instance
        {
            get
            {
                if (m_instance == null) m_instance = new EventCtl();
                return m_instance;
            }
        }

        public void clear()
        {
            EventDealers.Clear();
        }

        public void broadEvent(FEvent e)
        {
            // Saving the previous flag lets a handler broadcast again: the inner call restores
            // true and returns early, leaving the queues to the outermost call.
            var outerSync = sync;
            sync = true;
            foreach (var dealer in EventDealers.Values)
                if (dealer.isLive && dealer.eventList.ContainsKey(e.name))
                {
                    // A non-zero flitId sends the event only to the dealer whose id matches; 0
                    // sends it to every dealer with a handler for the name.
                    if (e.flitId != 0)
                    {
                        if (e.flitId == dealer.id) dealer.eventList[e.name](e.bindData);
                    }
                    else
                    {
                        dealer.eventList[e.name](e.bindData);
                    }
                }

            // sync is restored before the queues are replayed, so the unregister and Add calls
            // below take the immediate path.
            sync = outerSync;
            if (outerSync) return;

            if (syncDelList != null)
            {
                foreach (var code in syncDelList)
                    unregisterEventDealer(code);
                syncDelList.Clear();
                syncDelList = null;
            }

            if (syncAddList != null)
            {
                foreach (var dealer in syncAddList)
                    EventDealers.Add(dealer.hashcode, dealer);
                syncAddList.Clear();
                syncAddList = null;
            }
        }

        public EventDealer getEventDealer(int code)
        {
            if (EventDealers.ContainsKey(code)) return EventDealers[code];
            // Dealers queued during a broadcast are not yet in the table but are still found here.
            if (syncAddList != null)
                foreach (var dealer in syncAddList)
                    if (dealer.hashcode == code)
                        return dealer;
            return null;
        }

        public void registerEventDealer(EventDealer dealer)
        {
            if (sync)
            {
                if (syncAddList == null) syncAddList = new List<EventDealer>();
                syncAddList.Add(dealer);
            }
            else
            {
                // A hash code already in the table makes Dictionary.Add throw; a queued duplicate
                // throws when replayed.
                EventDealers.Add(dealer.hashcode, dealer);
            }
        }

        public void unregisterEventDealer(EventDealer dealer)
        {
            unregisterEventDealer(dealer.hashcode);
        }

        public void unregisterEventDealer(int code)
        {
            if (sync)
            {
                // Only dealers already in the table are marked and queued.
                if (EventDealers.ContainsKey(code))
                {
                    EventDealers[code].isLive = false;
                    if (syncDelList == null) syncDelList = new List<int>();
                    syncDelList.Add(code);
                }
            }
            else
            {
                if (EventDealers.ContainsKey(code))
                {
                    EventDealers[code].clear();
                    EventDealers.Remove(code);
                }
            }
        }
    }
}
