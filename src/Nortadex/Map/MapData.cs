/*
 * Map event data as Grand parses it from TextData/mapEvent, plus MapWrapper, which pairs it with
 * the MapBaseData named by mapTag. Grand uses mapName for the entry banner, casts mapMusicType to
 * MapMusicType, and spawns a character for each entry in npcs. The remaining classes nest the
 * tasks, moods, conditions and operations attached to NPCs and properties.
 */
using System;
using System.Collections.Generic;
using Nortadex.Util;

namespace Nortadex.Map {
    public class MapWrapper 
    {
        public MapWrapper() { }
        public MapBaseData mapBaseData { get; set; }
        public MapData mapData { get; set; }
    }

    public class MapData {
        public MapData() { }
		public string tag { get; set; }
		public string mapTag { get; set; }
        public string mapName { get; set; }
        public int mapMusicType { get; set; }
        public Point mapCityPos { get; set; }
        public Point mapAreaPos { get; set; }
        public int mineFight { get; set; }
        public List<Property> propertys { get; set; }
        public List<Npc> npcs { get; set; }
		public Point exitPoint { get; set; }
        public string forbidFly;
        /// <summary>
        /// Linear search that returns the first NPC whose heroTag equals tag, or null when none
        /// matches. An NPC with a null heroTag makes Equals throw before any later entry is
        /// checked.
        /// </summary>
        public Npc findInNpcs(string tag)
        {
            foreach(Npc npc in npcs)
            {
                if (npc.heroTag.Equals(tag))
                {
                    return npc;
                }
            }
            return null;
        }
    }

    public class Building
    {
        public Building() { }
        public string spriteName { get; set; }
        public Point point { get; set; }
        public int depth { get; set; }
    }

    public class Property
    {
        public Property() { }
        public Point point { get; set; }
        public List<HeroTask> tasks { get; set; }
    }

    /// <summary>
    /// heroTag names the spawned object and is the key for findInNpcs. heroCode selects the
    /// HeroInfo and names the sprite child. The two condition tasks decide whether Grand shows the
    /// NPC when the map loads.
    /// </summary>
    public class Npc
    {
        public Npc() { }
        public string heroTag { get; set; }
        public string heroName { get; set; }    
		public string heroCode {get; set;}
        public Point birthPoint { get; set; }
        public List<Mood> mood { get; set; }
        public int moveRadius { get; set; }
        public TaskInfo showConditionTask { get; set; }
        public TaskInfo disapperConditionTask { get; set; }
        public List<HeroTask> execTasks { get; set; }
    }

    public class Mood
    {
        public Mood() { }
        public string type { get; set; }
        public string startTask { get; set; }
        public string endTask { get; set; }
    }

    public class HeroTask
    {
        public HeroTask() { }
        public string trigger { get; set; }
        public List<TaskInfo> conditionTasks { get; set; }
        public TaskInfo endTask { get; set; }
        public List<Operation> operation { get; set; }
    }

    public class TaskInfo
    {
        public TaskInfo() { }
        public string taskTag { get; set; }
        public int order { get; set; }
    }

    public class Operation
    {
        public object bindData;
        public Operation() { }
        public int order { get; set; }
        public string taskType { get; set; }
        public string tag { get; set; }
        public string data { get; set; }
    }
}
