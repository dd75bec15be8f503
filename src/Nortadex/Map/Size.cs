/*
 * Map entry record read from JSON into a string-keyed dictionary: name, integer width and height,
 * and three public string fields.
 */
namespace Nortadex.Map {
    public class Size {
        public Size() {
        }

        public string yzId;

        public string yzHouse;

        public string yzPos;

        public string name { get; set; }

        public int width { get; set; }

        public int height { get; set; }
    }
}
