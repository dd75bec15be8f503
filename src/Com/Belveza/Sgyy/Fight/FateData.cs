/*
 * Holds one hero-group definition: code, name, intro, member hero codes and parallel effect
 * arrays, mostly behind get/set pairs. The static getFates takes a lineup of hero codes and one
 * hero code, and walks every FateData in DataManager.instance.fateList. A definition counts when
 * it lists that hero and all of its codes appear in the lineup. getFates flags the codes of each
 * such definition true in the map it returns.
 */
using System;
using System.Collections.Generic;

namespace Com.Belveza.Sgyy.Fight
{
	public class FateData
	{
		public string fateCode;
		public string fateName;
		public string intro;

		public string[] heroCodes;

		/*
	 * 效果
	 */
		public string[] reflectFindHeros;//效果发生的目标
		public int[] intValues;//效果内部数值
		public int[] percentValues;//作用比例数值
		public string[] reflectHeroAttributes;//反射函数，给英雄char，且可执行函数

		public FateData ()
		{
		}

		public void setPercentValues(int[] percentValues) {
			this.percentValues = percentValues;
		}
		
		public string getFateCode() {
			return fateCode;
		}
		
		public void setFateCode(string fateCode) {
			this.fateCode = fateCode;
		}
		
		public string getFateName() {
			return fateName;
		}
		
		public void setFateName(string fateName) {
			this.fateName = fateName;
		}
		
		public string getIntro() {
			return intro;
		}
		
		public void setIntro(string intro) {
			this.intro = intro;
		}
		
		public int[] getIntValues() {
			return intValues;
		}
		
		public void setIntValues(int[] intValues) {
			this.intValues = intValues;
		}
		
		public int[] getPercentValues() {
			return percentValues;
		}
		
		public string[] getHeroCodes() {
			return heroCodes;
		}
		
		public void setHeroCodes(string[] heroCodes) {
			this.heroCodes = heroCodes;
		}
		
		public string[] getReflectFindHeros() {
			return reflectFindHeros;
		}
		
		public void setReflectFindHeros(string[] reflectFindHeros) {
			this.reflectFindHeros = reflectFindHeros;
		}
		
		public string[] getReflectHeroAttributes() {
			return reflectHeroAttributes;
		}
		
		public void setReflectHeroAttributes(string[] reflectHeroAttributes) {
			this.reflectHeroAttributes = reflectHeroAttributes;
		}

		
		public override string ToString() {
			return "Fate [fateCode=" + fateCode + ", fateName=" + fateName + ", intro=" + intro + ", reflectFindHeros=" + reflectFindHeros.ToString()
				+ ", intValues=" + intValues.ToString() + ", doubleValues=" + percentValues.ToString() + ", reflectHeroAttributes=" + reflectHeroAttributes.ToString() + "]";
		}

		/**
		 * 羁绊id集合
		 * @return
		 */
		public static Dictionary<string,bool> getFates(string[] herocodes,string heroup)
		{
			// Keys are the non-empty lineup codes, all false to start; a code appearing twice
			// makes Dictionary.Add throw ArgumentException.
			Dictionary<string,bool> others = new Dictionary<string, bool>();

			List<string> codes = new List<string> ();
			for(int i = 0;i<herocodes.Length;i++)
			{
				if(!string.IsNullOrEmpty(herocodes[i]))
				{
					others.Add(herocodes[i],false);
					codes.Add(herocodes[i]);
				}
			}

			// With fewer than two non-empty codes the map comes back all false without reading
			// fateList, even for a definition of a single hero.
			if(codes.Count<2)
			{
				return others;
			}

			List<FateData> fates = new List<FateData>();
			foreach(FateData fate in mmvc.manager.DataManager.instance.fateList)
			{
				List<string> afatecodes = new List<string>();
				// Copied into a List so Contains and Count can be used.
				foreach(string s in fate.getHeroCodes())
				{
					afatecodes.Add(s);
				}
				//需要包含这个英雄
				if(!afatecodes.Contains(heroup))
				{
					// heroup need not be in the lineup, but if it is absent no definition can pass
					// the count check below, since heroup is one of that definition's own codes.
					continue;
				}

				// index counts definition codes found in the lineup; a code repeated in the
				// definition is counted each time.
				int index = 0;
				foreach(string s in afatecodes)
				{
					if(codes.Contains(s))
					{
						index++;
					}
				}
				// Example: lineup [A, B, ""] and heroup A. Definition [A, B] gives index 2 of 2
				// and sets A and B true, while [A, C] gives 1 of 2 and changes nothing.
				if(index == afatecodes.Count)
				{
					foreach(string s in afatecodes)
					{
						// Each s here is already a key of others, so the indexer updates it. Flags
						// never go back to false, so a hero in several completed definitions stays
						// true.
						others[s] = true;
					}
				}
			}

			return others;
		}
	}
}
