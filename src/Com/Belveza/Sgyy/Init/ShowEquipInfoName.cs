/*
 * Maps server attribute keys to short Chinese equipment attribute labels by exact string match.
 */
using System;

namespace Com.Belveza.Sgyy.Init 
{
	/// <summary>
	/// 武将属性和装备属性相互转化
	/// </summary>
	public class ShowEquipInfoName
	{
		public static string ShowName(string str)//根据武将服务器的属性名称转换为装备属性的名称
		{
			string s=null;
			// Null or empty input returns null without logging.
			if(str==null||str.Equals(string.Empty))
			{
				return s;
			}
			if(str=="criticalRate")
			{
				s="暴击";

			}
			else if(str=="magicalAttackValue")
			{
				s="法伤";

			}
			else if(str=="magicalChange")
			{
				s="法免";

			}
			else if(str=="physicalDefense")
			{
				s="护甲";

			}
			else if(str=="magicalDefense")
			{
				s="抗性";

				
			}
			else if(str=="skillLevel")
			{
				s="谋略";

			}
			else if(str=="skillValueNumber")
			{
				s="谋略值";

			}
			else if(str=="addSkillRate")
			{
				s="施法";
				
			}
			else if(str=="speed")
			{
				s="速度";
				
			}
			else if(str=="leadership")
			{
				s="统率";

				
			}
			else if(str=="strength")
			{
				s="武力";
				
			}
			else if(str=="physicalAttackValue")
			{
				s="物攻";
				
			}
			else if(str=="physicalChange")
			{
				s="物免";
				
			}
			else if(str=="intelligence")
			{
				s="智力";

				
			}
			else if(str=="dodgeRate")
			{
				s="闪避";
				
			}
			else {
				UnityEngine.Debug.LogError("装备属性值不对"+str);
			}
			return s;
		}
	}
}
