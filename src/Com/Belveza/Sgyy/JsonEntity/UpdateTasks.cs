/*
 * A task update holds a player id, a list of new task strings and one FinishTask, which pairs a
 * tag with a nullable order.
 */
using System;
using System.Collections.Generic;


namespace Com.Belveza.Sgyy.JsonEntity
{
    public class UpdateTasks
    {
        public UpdateTasks()
        {
        }

        public int? playerId { get; set; }
        public List<String> newTasks { get; set; }
        public FinishTask finishTask { get; set; }
    }

    public class FinishTask
    {
        public FinishTask()
        {
        }

        public string tag { get; set; }
        public int? order { get; set; }
    }

}
