/*
 * Holds one activity entry: codes, name and intro text, and numeric progress, limit, worth, price
 * and status. These are nullable ints, so an unset value stays null rather than 0.
 */
using System.Collections.Generic;

namespace Com.Belveza.Sgyy.JsonEntity
{
    public class ActivityContent
    {
        public ActivityContent()
        {
        }

        public string activeCode { get; set; }
        public string rewardCode { get; set; }
        public string name { get; set; }
        public string intro { get; set; }
        public int? currentValue { get; set; }
        public int? limitValue { get; set; }
        public int? worth { get; set; }
        public int? price { get; set; }
        public int? status { get; set; }
        /// <summary>
        /// Null until assigned; no empty list is created for it.
        /// </summary>
        public List<Reward> reward { get; set; }
    }

}
