/*
 * Holds head display settings: a parent GameObject and a HeadType that picks which of name, stars
 * and bar appear. It also keeps the bar value, star count and name.
 */
using UnityEngine;

namespace Com.Belveza.Sgyy.JsonEntity
{
    public class YouWantHeadType
    {
        public GameObject postionFather;
        public HeadType headType;
        public float barValue;
        public int starLevel;
        public string name;

        public enum HeadType
        {
            Name_Star , Name_Bar , Star , Star_Bar , Name 
        }
    }
}
