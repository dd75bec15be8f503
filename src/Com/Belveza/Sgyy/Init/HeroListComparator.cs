/*
 * Orders PlayerHero lists with higher values first. After SetIsHead(true), only quality counts.
 * Otherwise heroes sort by level, then star level, then quality, then shorter heroCode.
 */
using System.Collections.Generic;
using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.Init
{
	public class HeroListComparator :IComparer<PlayerHero>
	{
		private bool isHead ;

		public HeroListComparator(){
		}

		public void SetIsHead(bool isHead)
		{
			this.isHead = isHead;
		}
		
		public int Compare (PlayerHero s1, PlayerHero s2) 
		{
			if(isHead){
				if(s1.heroQuality>s2.heroQuality)
				{
					return -1;
				}
			}
			else{
				if(s1.heroLevel>s2.heroLevel)
				{
					return -1;
				}
				else if(s1.heroLevel==s2.heroLevel)
				{
					if(s1.starLevel>s2.starLevel)
					{
						return -1;
					}
					else if(s1.starLevel==s2.starLevel)
					{
						if(s1.heroQuality>s2.heroQuality)
						{
							return-1;
						}
						else if(s1.heroQuality==s2.heroQuality)
						{
							if(s1.heroCode.Length<s2.heroCode.Length)
							{
								return -1;
							}
						}
					}
				}
				
			}
			// Every case not decided above returns 1, including fully equal heroes, so Compare
			// never returns 0.
			return 1;
		}
	}
}
