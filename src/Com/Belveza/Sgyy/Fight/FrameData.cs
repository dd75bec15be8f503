/*
 * Data holders: a per-hero map of named frames, each with a position and an event name.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Com.Belveza.Sgyy.Fight{
	public class HeroFrameData{
		public Dictionary<string,FrameData> frames;
	}
	public class FrameData{
		public string name;//动作名称，skill等
		public int x;
		public int y;
		public string frameEvent;//回调函数
	}
}
