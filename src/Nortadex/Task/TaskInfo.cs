/*
 * Plain data records for a task: an image, a count, tag text and order items keyed by string. Each
 * order item has a description, a city position and an area position (each a tag plus a
 * Util.Point), and a house position kept as a string.
 */
using System.Collections.Generic;

namespace Nortadex.Task {
    public class TaskInfo {
        public TaskInfo() { }

        public string taskImage { get; set; }

        public int count { get; set; }

        public string tagDesc { get; set; }

        public Dictionary<string, OrderItem> orderDescMap { get; set; }

    }
    public class OrderItem {
        public OrderItem() { }

        public string desc { get; set; }

        public MapPos mapCityPos { get; set; }

        public MapPos mapAreaPos { get; set; }

        public string mapHousePos;
    }

    public class MapPos {
        public MapPos() { }

        public string tag { get; set; }

        public Util.Point point { get; set; }

    }

}
