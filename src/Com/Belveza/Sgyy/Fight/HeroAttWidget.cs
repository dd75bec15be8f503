/*
 * Shows one hero's stats above its model: name, level, army-type icon, an HP bar and a row of buff
 * icons. Hero calls flushAtt with its HeroAtt first, and the other handlers read that stored
 * object, so they rely on flushAtt having run.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.Belveza.Sgyy.Fight
{public class HeroAttWidget : MonoBehaviour {
		private static string[] ArmySpriteName= {"m2_3qiang","m2_3qi", "m2_3dun","m2_3gong"};
		public UISprite armySprite;
		public UILabel levelLabel;
		public UILabel nameLabel;
		public ProgressBar hpPro;
		public GameObject buffRoot;
		public BuffWidget buffPre;
		private  HeroAtt heroAtt;
		public void flushAtt (object data)
		{
			heroAtt = (HeroAtt)data;
			hpPro.setValue(heroAtt.hpmax,heroAtt.hp);
			
			nameLabel.text =heroAtt.heroName;
			levelLabel.text = heroAtt.level  +"级";
			// armyType is 1-based: type 1 uses the first sprite name, type 4 the last.
			armySprite.spriteName = ArmySpriteName[ heroAtt.armyType-1];

			clearAllBuff();
		}
		
		
		public void clearAllBuff()
		{
			// With no buffs, the template icon is only hidden; otherwise every buff widget is
			// destroyed and the list emptied.
			if(heroAtt.buffList.Count ==0)
			{
				buffPre.gameObject.SetActive(false);
				return ;
			}
			foreach(BuffData bd in heroAtt.buffList)
			{
				if(bd.dataWidget != null)
				{
					GameObject.Destroy(bd.dataWidget.gameObject);
				}
			}
			heroAtt.buffList.Clear();
		}
		
		public void actionAtt(object data)
		{
			AttData attdata = (AttData) data;
			Att att = attdata.attType;
			switch(att)
			{
				case Att.Hp:
					hpPro.setValue(heroAtt.hpmax,heroAtt.hp,0.2f/FightLogic.instance.fightView.playSpeed);
					break;
			}
		}
		
		public void actionBuffAdd(BuffData data)
		{
			// The template is shown only while it is cloned, so the copy starts active and the
			// template ends hidden again.
			buffPre.gameObject.SetActive(true);
			
			BuffWidget bw=null;
			// Hero adds the buff to the list before calling this, so count-1 is the new buff's
			// slot: the third buff gets count 2 and sits 80 units right of the template.
			int count = heroAtt.buffList.Count-1;
			GameObject obj = NGUITools.AddChild (buffRoot, buffPre.gameObject);
			
			obj.transform.localPosition =new Vector3(buffPre.transform.localPosition.x+count*40,buffPre.transform.localPosition.y,buffPre.transform.localPosition.z);
			bw = obj.GetComponent<BuffWidget> ();
			
			
			bw.buffCode = data.buffCode;
			data.dataWidget = bw.gameObject;
			buffPre.gameObject.SetActive( false);
		}
		
		public void flushBuffList(List<BuffData> list)
		{
			int i = 0;
			// After a removal, this lays out the remaining icons in list order at 40-unit steps,
			// closing any gaps.
			foreach(BuffData bd in list)
			{
				bd.dataWidget.transform.localPosition =  new Vector3(buffPre.transform.localPosition.x+((heroAtt.heroDir==Hero.HeroDir.Right)? i*40:i*40),buffPre.transform.localPosition.y,buffPre.transform.localPosition.z);
				i++;
			}
		}
		
		public void actionBuffEffect(BuffData data)
		{
			
		}
	}
}
