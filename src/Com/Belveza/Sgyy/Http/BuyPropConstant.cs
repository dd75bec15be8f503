/*
 * Holds the relative server route for buying a normal prop.
 */
using System;

namespace Com.Belveza.Sgyy.Http
{
    public class BuyPropConstant
    {
        public static readonly String buyProp = "ShopController/buyNormalProp";
    }
}
