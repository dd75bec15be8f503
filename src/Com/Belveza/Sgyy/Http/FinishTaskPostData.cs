/*
 * Request body for finishing a task: player id, tag, order and a list of new task strings, added
 * to PostBaseData.
 */
using System.Collections.Generic;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http {
	public class FinishTaskPostData : PostBaseData {
        public string playerId { get; set; }
        public string tag { get; set; }
        public string order { get; set; }
        public List<string> newTasks { get; set; }
	}
}
