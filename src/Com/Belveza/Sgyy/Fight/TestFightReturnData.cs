/*
 * Server reply whose data holds the hero lists for the left and right sides.
 */
using Nortadex.Www.System;
using System.Collections.Generic;

namespace Com.Belveza.Sgyy.Fight
{
    public class TestFightReturnData : ReturnBaseData
    {
        public HerosData data;
    }
    public class HerosData
    {
        public List<HeroData> leftHeros;
        public List<HeroData> rightHeros;
    }
}
