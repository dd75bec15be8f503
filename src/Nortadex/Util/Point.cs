/*
 * An integer x,y pair with value equality: Equals, == and GetHashCode all use both coordinates, so
 * equal points hash alike. A point can be built from "x,y" text or copied from another point, and
 * a helper gives which of four directions separates two adjacent points.
 */
using System;
namespace Nortadex.Util {
	/// <summary>
	/// Point.
	/// </summary>
	public class Point {
		public Point(){
		}

		public Point(int x, int y){ 
			this.x = x;
			this.y = y;
		}

		/// <summary>
		/// Expects text such as "3,5". Null, missing parts or non-numeric text are caught and
		/// logged, and any coordinate not yet parsed stays 0; "3,a" gives x=3, y=0.
		/// </summary>
		public Point(string str){
			try{
				string[] strs = str.Split(',');
				x = int.Parse(strs[0]);
				y = int.Parse(strs[1]);
			}
			catch(System.Exception ex){
				UnityEngine.Debug.LogError("error in Nortadex.Util.Point init with "+str+" "+ex.Message);
			}
        }

        public Point(Point p) {
            this.x = p.x;
            this.y = p.y;
        }

		public int x { get; set; }
		public int y { get; set; }

        /// <summary>
        /// HashCode.
        /// </summary>
        public override int GetHashCode () {
			// Derived from the coordinates, matching Equals.
			return unchecked((x * 397) ^ y);
		}

        /// <summary>
        /// Equals.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj == null)
                return false;
            Point p = (Point)obj;
            if ((x == p.x)&&(y == p.y)){
                return true;
            }
            return false;
        }

        public override string ToString() {
            return string.Format("{0},{1}", x, y);
        }

        /// <summary>
        /// Only exact four-way neighbours give a direction; the same point, a diagonal or a farther
        /// point gives None. With mine (2,5) and his (2,4), x matches and 5-4=1, so the result is
        /// UP. A mine.x one greater than his.x with equal y gives LEFT.
        /// </summary>
        public static RoleDir getNearPointDirection(Point mine , Point his) {
            if(mine.x == his.x && (mine.y - his.y == 1)) {           //UP
                return RoleDir.UP;
            }else if (mine.x == his.x && (mine.y - his.y == -1)) {  //down
                return RoleDir.DOWN;
            }else if(mine.x-his.x ==1 && mine.y == his.y) {         //left
                return RoleDir.LEFT;
            }else if (mine.x - his.x == -1 && mine.y == his.y) {    //right
                return RoleDir.RIGHT;
            }
            return RoleDir.None;
        }

        /// <summary>
        /// Reference identity is checked first so that two nulls compare equal. The null tests cast
        /// to object so that this operator does not call itself.
        /// </summary>
        public static bool operator ==(Point a, Point b) {
            // If both are null, or both are same instance, return true.
            try {
                if (System.Object.ReferenceEquals(a, b)) {
                    return true;
                }

                // If one is null, but not both, return false.
                if (((object)a == null) || ((object)b == null)) {
                    return false;
                }

                // Return true if the fields match:
                return (a.x == b.x)&&(a.y==b.y);
            }catch(System.Exception ex) {
                UnityEngine.Debug.LogError(ex.StackTrace);
                return false;
            }
        }

        public static bool operator !=(Point p1, Point p2) {
            return !(p1 == p2);
        }
    }
}
