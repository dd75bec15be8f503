/*
 * Holds the relative server route for the item purchase request.
 */
using System;

namespace Com.Belveza.Sgyy.Http
{
    public class BuyEquipConstant
    {
        public static readonly String buyItem = "ShopController/buyItem";
    }
}
