/*
 * Server reply whose data is a list of heroes, each with code, name, side, quality and army type.
 */
using System.Collections.Generic;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Fight
{

    public class TestGetHerosReturnData : ReturnBaseData {
        public List<HeroInfoData> data;
    }

    public class HeroInfoData
    {
        public string heroCode;
        public string heroName;
        public int heroSide;
        public int heroQuality, heroArmyType;
    }
}
