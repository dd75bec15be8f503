/*
 * Map layout as Grand parses it from TextData/mapData: the size in cells, the pixel size of one
 * cell, and the layer data. bg1, bg2, fg1 and barrier are flat row-major lists of width × height
 * entries, while fg2 lists placed images with their own cell and depth. getPrefabName gives the
 * same template name for every map.
 */
using System.Collections.Generic;
using Nortadex.Util;


namespace Nortadex.Map {
    public class MapBaseData {
        public MapBaseData() { }
        public int mapType { get; set; }
        public Description description { get; set; }
        public Map map { get; set; }
        public string getPrefabName()
        {
            return "wfg";
        }
    }

    public class Description
    {
        public Description() { }
        public int mapUnitWidth { get; set; }
        public int mapUnitHeight { get; set; }
    }

    public class Map
    {
        public Map() { }
        public string name { get; set; }
        public int width { get; set; }
        public int height { get; set; }
        public List<string> bg1 { get; set; }
        public List<string> bg2 { get; set; }
        public List<string> fg1 { get; set; }
        public List<DepthImage> fg2 { get; set; }
        public List<int> barrier { get; set; }
    }

    public class DepthImage
    {
        public DepthImage() { }
        /// <summary>
        /// x is the column and y the row; Grand draws this image at sprite depth 3 * (depth + 1) +
        /// 1.
        /// </summary>
        public int x { get; set; }
        public int y { get; set; }
        public string name { get; set; }
        public int depth { get; set; }
    }
}
