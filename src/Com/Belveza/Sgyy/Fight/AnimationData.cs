/*
 * Groups named SpriteData entries under one animation id; getSpriteData returns null for a name
 * that was never added.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.Belveza.Sgyy.Fight
{
	public class AnimationData : Data{

		private Dictionary<string,SpriteData> spriteDatas = new Dictionary<string, SpriteData>();//每个动画

		public AnimationData(int id):base(id)
		{

		}

		public void addSpriteData(string name,SpriteData data)
		{
			// Dictionary.Add throws ArgumentException if the name is already present.
			spriteDatas.Add(name,data);
		}

		public SpriteData getSpriteData(string name)
		{
			if(spriteDatas.ContainsKey(name))
			{
				return spriteDatas[name];
			}
			return null;
		}
	}
}
