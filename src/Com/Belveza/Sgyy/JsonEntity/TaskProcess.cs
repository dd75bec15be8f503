/*
 * Holds one task's progress: type, reward code, name, description, nullable current and finish
 * values, and its Reward list.
 */
using System.Collections.Generic;

namespace Com.Belveza.Sgyy.JsonEntity
{
    public class TaskProcess
    {
        public TaskProcess()
        {
        }

        public int? type { get; set; }
        public string rewardCode { get; set; }
        public string name { get; set; }
        public string desc { get; set; }
        public int? current { get; set; }
        public int? finish { get; set; }
        public List<Reward> rewards { get; set; }
    }

}
