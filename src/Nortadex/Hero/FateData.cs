/*
 * Plain data record for one fate, read from JSON into a list. It holds a code, a name, an intro,
 * string arrays, and arrays of nullable integer and percent values.
 */
namespace Nortadex.Hero
{
    public class FateData
    {
        public FateData() {
        }

        public string fateCode { get; set; }

        public string fateName { get; set; }

        public string intro { get; set; }

        public string[] heroCodes { get; set; }
        public string[] reflectFindHeros { get; set; }
        public int?[] intValues { get; set; }
        public int?[] percentValues { get; set; }
        public string[] reflectHeroAttributes { get; set; }

    }
}
