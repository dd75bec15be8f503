/*
 * Splits a position-keyed hero map into the two sides: keys 5 and below are the left side, keys 6
 * and above the right. Every method builds and returns a new list or map. Callers can add to or
 * remove from the result without changing the input map.
 */
using System.Collections.Generic;

namespace Com.Belveza.Sgyy.Fight
{
    public class FightSide
    {
        /// <summary>
        /// Returns only the heroCode of each hero on the chosen side, in the input map's
        /// enumeration order.
        /// </summary>
        public static List<string> getHeroCodeBySide(bool leftSide, Dictionary<int, HeroData> allHeros)
        {
            if (leftSide)
            {
                List<HeroData> list = getLeftList(allHeros);
                List<string> result = new List<string>();
                foreach (HeroData h in list)
                {
                    result.Add(h.heroCode);
                }
                return result;
            }
            else
            {
                List<HeroData> list = getRightList(allHeros);
                List<string> result = new List<string>();
                foreach (HeroData h in list)
                {
                    result.Add(h.heroCode);
                }
                return result;
            }
        }

        /// <summary>
        /// true selects the left side, false the right.
        /// </summary>
        public static Dictionary<int, HeroData> getMapBySide(bool leftSide, Dictionary<int, HeroData> allHeros)
        {
            if (leftSide)
            {
                return getLeftMap(allHeros);
            }
            else
            {
                return getRightMap(allHeros);
            }
        }
        /// <summary>
        /// Position 5 or below selects the left map; position 7, for example, gets the right side's
        /// heroes, including the one at 7.
        /// </summary>
        public static Dictionary<int, HeroData> getMapByPosition(int position,Dictionary<int, HeroData> allHeros)
        {
            if (position <= 5)
            {
                return getLeftMap(allHeros);
            }
            else
            {
                return getRightMap(allHeros);
            }
        }

        public static List<HeroData> getListBySide(bool leftSide, Dictionary<int, HeroData> allHeros)
        {
            if (leftSide)
            {
                return getLeftList(allHeros);
            }
            else
            {
                return getRightList(allHeros);
            }
        }

        /// <summary>
        /// Key 0 and negative keys also pass this test and count as left.
        /// </summary>
        public static Dictionary<int, HeroData> getLeftMap(Dictionary<int, HeroData> allHeros)
        {
            Dictionary<int, HeroData> result = new Dictionary<int, HeroData>();
            foreach (var item in allHeros)
            {
                if (item.Key <= 5)
                {
                    result.Add(item.Key, item.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Same filter as getLeftMap but drops the keys, so the position of each hero is lost.
        /// </summary>
        public static List<HeroData> getLeftList(Dictionary<int, HeroData> allHeros)
        {
            List<HeroData> result = new List<HeroData>();
            foreach (var item in allHeros)
            {
                if (item.Key <= 5)
                {
                    result.Add(item.Value);
                }
            }
            return result;
        }

        public static Dictionary<int, HeroData> getRightMap(Dictionary<int, HeroData> allHeros)
        {
            Dictionary<int, HeroData> result = new Dictionary<int, HeroData>();
            foreach (var item in allHeros)
            {
                // The two filters together cover every int key, so each hero lands on exactly one
                // side.
                if (item.Key >= 6)
                {
                    result.Add(item.Key, item.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// List order follows the input map's enumeration.
        /// </summary>
        public static List<HeroData> getRightList(Dictionary<int, HeroData> allHeros)
        {
            List<HeroData> result = new List<HeroData>();
            foreach (var item in allHeros)
            {
                if (item.Key >= 6)
                {
                    result.Add(item.Value);
                }
            }
            return result;
        }
    }
}
