/*
 * Post body listing hero codes for the left side and for the right side.
 */
using System.Collections.Generic;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Fight
{
    public class TestFightPostData : PostBaseData
    {
        public List<string> leftHeroCodes;
        public List<string> rightHeroCodes;
    }
}
