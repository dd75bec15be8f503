using Nortadex.Www.System;
using System.Collections.Generic;

namespace Nortadex.Www.FinishTask
{
    public class PostData : PostBaseData
    {
        public int playerId;
        public Task finishTask;
        public List<string> newTasks;
    }

    /// <summary>
    /// A task by its tag and the order reached in it.
    /// </summary>
    public class Task
    {
        public string tag;
        public int order;
    }
}
