/*
 * Shared helpers: callback delegate types used across the fight code, one static System.Random
 * behind randomDouble and randomInt, and a Resources.Load wrapper.
 */
using UnityEngine;
using System;

namespace Com.Belveza.Sgyy.Fight
{
	public class Util {

		public delegate void delegate_object(object data);

		public delegate void delegate_void();

		private static System.Random random = new System.Random();
		public static double randomDouble()
		{
			return random.NextDouble();
		}

		public static int randomInt(int start,int end)
		{
			// end is exclusive, so randomInt(1, 4) returns 1, 2 or 3; Next throws
			// ArgumentOutOfRangeException if start exceeds end.
			return random.Next(start, end);
		}

		public static UnityEngine.Object Load(string name,string file)
		{
			// Loads by the Resources path given in name.
			return Resources.Load(name);
		}

	}
}
