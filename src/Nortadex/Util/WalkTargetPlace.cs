/*
 * Holds one process-wide auto-walk target as an OrderItem: mark stores it, clear drops it, and
 * isMarked tests for it. check compares the current map tag and position with the target and
 * returns what the walker should head for next. GameManagerController.outStory uses isMarked to
 * choose between starting and ending auto-walk.
 */
using System;
using Nortadex.Task;

namespace Nortadex.Util
{
    public class WalkTargetPlace
    {
        static WalkTargetPlace _instance = new WalkTargetPlace();

        public static WalkTargetPlace INSTANCE { get { return _instance; }}

        /// <summary>
        /// Private constructor, so _instance is the only object.
        /// </summary>
        WalkTargetPlace() {}

        /// <summary>
        /// 是否存在行走标记
        /// </summary>
        /// <returns></returns>
        public bool isMarked()
        {
            return orderItem != null;
        }

        /// <summary>
        /// 存储 行走目标
        /// </summary>
        /// <param name="orderItem"></param>
        public void mark(OrderItem orderItem)
        {
            this.orderItem = orderItem;
        }

        public void clear()
        {
            this.orderItem = null;
        }

        public OrderItem orderItem { get; set; }

        public WalkTargetResult check(string tag, Point p)
        {
            if (isMarked())
            {
                // 城市
                if (orderItem.mapCityPos != null && tag.Equals(orderItem.mapCityPos.tag))
                {
                    // Tags must have at least six characters, since check reads the first four and
                    // the two after them. When those two are 00, mapCityPos.point is the goal;
                    // otherwise mapHousePos is, and an empty mapHousePos counts as arrived.
                    if (!tag.Substring(4, 2).Equals("00"))
                    {
                        if (!string.IsNullOrEmpty(orderItem.mapHousePos))
                        {
                            Point p2 = new Point(orderItem.mapHousePos);
                            if (p == p2)
                            {
                                return WalkTargetResult.REACHED;
                            }
                            return WalkTargetResult.TO_THIS_POS;
                        }
                        return WalkTargetResult.REACHED;
                    }
                    else if (p == orderItem.mapCityPos.point)
                    {
                        return WalkTargetResult.REACHED;
                    }
                    return WalkTargetResult.TO_CITY_POS;
                }
                else if (orderItem.mapCityPos != null && tag.Substring(0, 4).Equals(orderItem.mapCityPos.tag.Substring(0, 4)))
                {
                    if (!tag.Substring(4, 2).Equals("00"))
                    {
                        return WalkTargetResult.TO_EXIT;
                    }
                    return WalkTargetResult.TO_CITY_POS;
                }
                else if (orderItem.mapAreaPos == null)
                {
                    return WalkTargetResult.TO_EXIT;
                }
                else if (tag.Equals(orderItem.mapAreaPos.tag))
                {
                    // Reaching the area point counts only when no city is targeted; otherwise the
                    // area is a waypoint.
                    if (orderItem.mapCityPos == null && p == orderItem.mapAreaPos.point)
                    {
                        return WalkTargetResult.REACHED;
                    }
                    return WalkTargetResult.TO_AREA_POS;
                }
                return WalkTargetResult.TO_EXIT;
            }
            return WalkTargetResult.NO_TARGET;
        }

    }
}
