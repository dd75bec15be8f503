using System;
using UnityEngine;

namespace Com.Belveza.Sgyy.Init 
{
	public class ShowLJEffect:ManagerFinder
	{
		/// <summary>
		/// Shows the effect.
		/// </summary>
		/// <returns>The effect.</returns>
		/// <param name="effectFather">Effect father.</param>
		/// <param name="effectName">Effect name.</param>
		/// <param name="speed">Speed.</param>
		/// <param name="isAgain">是否再来一遍Is again.</param>
		public static GameObject ShowEffect (GameObject effectFather, string effectName, int speed = 10,bool isAgain = false)
		{
			GameObject effect = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/common/effectGameObject")) as GameObject;
			MyUtil.initOneObject(effect, effectFather);
			effect.GetComponent<LJEffectGameObject>().picture.spriteName = effectName + "1";
			effect.GetComponent<LJEffectGameObject>().ShowAll (effectName, speed,isAgain);
			
			return effect;
		}
		
	}
}
