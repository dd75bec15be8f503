/*
 * Test screen for picking two teams of up to five heroes each and running a fight between them.
 * Start requests the hero list and keys it by heroName. The filter toggles set slType, pzType and
 * bzType and call updateHeros, which rebuilds the name rows of the scroll view. addLeftHero and
 * addRightHero pick a side and open the list; selectHero appends a name label to that side, and
 * the delete methods drop the newest one. fight sends both sides' hero codes, applies the level
 * and attribute inputs to the returned heroes, runs FightLogic, and on finish restores the picker
 * and opens FightDataPage.
 */
using UnityEngine;
using mmvc.manager;
using Com.Belveza.Sgyy.Fight;
using System.Collections.Generic;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.Fight
{
	public class TestFight : MonoBehaviour {

		public UIToggle togSL;
		/// <summary>
		/// Filled in Start's reply callback and null until then. Keyed by heroName, so team labels
		/// hold names and fight maps them back to heroCode.
		/// </summary>
		Dictionary<string,HeroInfoData> heros;

		public UILabel leftHeroPre;
		public UILabel rightHeroPre;
		public GameObject leftDelBtn,rightDelBtn,fightBtn,fightViewPanel,choseHerosPanel;
		public GameObject scrollView;


		public UIInput inputLeftLev,inputRightLev,inputLeftAddAtt,inputRightAddAtt;

		/// <summary>
		/// Filter values for the three toggle groups; 0 means that group does not filter.
		/// </summary>
		private int slType;
		private int pzType;
		private int bzType;

		/// <summary>
		/// Side chosen by addLeftHero or addRightHero; selectHero reads it to know which team gets
		/// the pick.
		/// </summary>
		private bool isAddLeft;

		public GameObject fightCountObject;
		public UILabel label_round,label_leftHurt,label_rightHurt;
		public UILabel label_leftHp,label_rightHp;
		public UILabel[] label_leftHeroHurt, label_rightHeroHurt;

		/// <summary>
		/// labels[0] is the template row and is never destroyed; later entries are clones made by
		/// updateHeros.
		/// </summary>
		public List<UILabel> labels = new List<UILabel>();//英雄成员
		/// <summary>
		/// Row order matches pick order. It sets each row's y offset, and the delete methods always
		/// remove the last entry.
		/// </summary>
		private List<UILabel> leftHerolabels = new List<UILabel>();//左边成员
		private List<UILabel> rightHerolabels = new List<UILabel>();//右边成员

		void Start () {
			DataManager.instance.loadAllDatas ();

			//隐藏成员前缀和删除按钮
			leftHeroPre.gameObject.SetActive (false);
			leftDelBtn.SetActive (false);
			rightHeroPre.gameObject.SetActive (false);
			rightDelBtn.SetActive (false);

			fightBtn.SetActive (false);

			// Tapping the open list closes it without picking.
			scrollView.GetComponent<ClickEvent> ().clickBack = () => 
			{
				scrollView.SetActive (false);
			};
			scrollView.SetActive (false);

			// Until this reply arrives heros is null and updateHeros does nothing. Dictionary.Add
			// throws ArgumentException if two heroes share a heroName.
			StartCoroutine (HttpHelper.testFight_GetHeros (this, (TestGetHerosReturnData data) => {
				this.heros = new Dictionary<string, HeroInfoData> ();
				for(int i = 0;i<data.data.Count;i++)
				{
					this.heros.Add(data.data[i].heroName,data.data[i]);
				}
			}));
		}

		public void deleteLeftHero()
		{

			if(leftHerolabels.Count>0)
			{
				// Removes the newest pick, so deletions undo picks in reverse order.
				UILabel label = leftHerolabels[leftHerolabels.Count-1];
				Destroy(label);
				leftHerolabels.Remove(label);
				if(leftHerolabels.Count>0)
				{
					// The delete button follows the row that is now last; with no rows left it is
					// hidden.
					leftDelBtn.transform.localPosition = new Vector3(leftDelBtn.transform.localPosition.x,leftHerolabels[leftHerolabels.Count-1].transform.localPosition.y,0);
					
				}
				else
				{
					leftDelBtn.SetActive(false);
					
				}
				
			}

			// The fight button is shown only while both teams have at least one hero; the same
			// rule ends selectHero and deleteRightHero.
			fightBtn.SetActive(rightHerolabels.Count>0 && leftHerolabels.Count>0);
		}
		public void deleteRightHero()
		{

			if(rightHerolabels.Count>0)
			{
				UILabel label = rightHerolabels[rightHerolabels.Count-1];
				Destroy(label);
				rightHerolabels.Remove(label);
				if(rightHerolabels.Count>0)
				{
					rightDelBtn.transform.localPosition = new Vector3(rightDelBtn.transform.localPosition.x,rightHerolabels[rightHerolabels.Count-1].transform.localPosition.y,0);
					
				}
				else
				{
					rightDelBtn.SetActive(false);
					
				}
				
			}

			fightBtn.SetActive(rightHerolabels.Count>0 && leftHerolabels.Count>0);
		}

		//更新英雄列表，刷新数据
		private void updateHeros()
		{
			// Nothing to show until the hero list has loaded.
			if (heros == null) 
			{
				return;
			}
			if(labels.Count>1)
			{
				// Runs from the end down to index 1, so removals do not shift the entries still to
				// visit and the template at index 0 survives.
				for(int i = labels.Count-1;i>0;i--)
				{
					Destroy(labels[i].gameObject);
					labels.Remove(labels[i]);
				}
			}

			int addHeroIndex = 0;
			foreach (KeyValuePair<string, HeroInfoData> pair in heros) 
			{
				HeroInfoData hero = (HeroInfoData)pair.Value;
				//一一判断英雄是否满足条件
				if(slType==0 || hero.heroSide==slType)
				{
					if(pzType==0 || hero.heroQuality==pzType)
					{
						if(bzType==0 || hero.heroArmyType==bzType )
						{
							//满足条件 新增
							if(addHeroIndex==0)
							{
								//设置激活状态
								labels[0].gameObject.SetActive(true);
								// The first match reuses the template row; its collider is set to
								// 800 by 50, and the clones made from it below copy that size.
								labels[0].text = hero.heroName;
								labels[0].GetComponent<BoxCollider2D>().size = new Vector2(800,50);
							}
							else
							{
								//自己变成下一个位置
								GameObject heroName = (GameObject)Object.Instantiate(labels[0].gameObject);
								MyUtil.initOneObject(heroName,labels[0].transform.parent.gameObject);
								heroName.GetComponent<UILabel>().text = hero.heroName;
								// Clones sit 50 units apart under the template: the third match
								// (index 2) lands at template y minus 100.
								heroName.transform.localPosition = new Vector3(labels[0].transform.localPosition.x,labels[0].transform.localPosition.y-50*addHeroIndex,0);
								labels.Add(heroName.GetComponent<UILabel>());
							}

							addHeroIndex++;
						}
					}
				}
			}

			// With no match the template row is hidden; the next match shows it again.
			if (addHeroIndex == 0) 
			{
				labels[0].gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// UIToggle notifies on both check and uncheck, and returning when unchecked lets only the
		/// newly checked toggle set the filter. Side filter values run 0 to 4 and are compared with
		/// heroSide.
		/// </summary>
		public void selectSL_All(UIToggle tog)
		{
			if(!tog.value)
			{
				return;
			}
			slType = 0;
			updateHeros();
		}
		public void selectSL_W(UIToggle tog)
		{
			if(!tog.value)
			{
				return;
			}
			slType = 1;
			updateHeros();
		}
		public void selectSL_S(UIToggle tog)
		{
			if(!tog.value)
			{
				return;
			}
			slType = 2;
			updateHeros();
		}
		public void selectSL_Wu(UIToggle tog)
		{
			if(!tog.value)
			{
				return;
			}
			slType = 3;
			updateHeros();
		}
		public void selectSL_QX(UIToggle tog)
		{
			if(!tog.value)
			{
				return;
			}
			slType = 4;
			updateHeros();
		}


		/// <summary>
		/// Quality filter values: All 0, C 4, and 1 to 3 for the numbered toggles.
		/// </summary>
		public void selectPZ_All(UIToggle tog)
		{
			if(!tog.value)
			{
				return;
			}
			pzType = 0;
			updateHeros();
		}
		public void selectPZ_C(UIToggle tog)
		{
			if(!tog.value)
			{
				return;
			}
			pzType = 4;
			updateHeros();
		}
		public void selectPZ_1(UIToggle tog)
		{
			if(!tog.value)
			{
				return;
			}
			pzType = 1;
			updateHeros();
		}
		public void selectPZ_2(UIToggle tog)
		{
			if(!tog.value)
			{
				return;
			}
			pzType = 2;
			updateHeros();
		}
		public void selectPZ_3(UIToggle tog)
		{
			if(!tog.value)
			{
				return;
			}
			pzType = 3;
			updateHeros();
		}



		/// <summary>
		/// Army-type filter values 0 to 4, compared with heroArmyType.
		/// </summary>
		public void selectBZ_All(UIToggle tog)
		{
			if(!tog.value)
			{
				return;
			}
			bzType = 0;
			updateHeros();
		}
		public void selectBZ_Qiang(UIToggle tog)
		{
			if(!tog.value)
			{
				return;
			}
			bzType = 1;
			updateHeros();
		}

		public void selectBZ_Qi(UIToggle tog)
		{
			if(!tog.value)
			{
				return;
			}
			bzType = 2;
			updateHeros();
		}

		public void selectBZ_Gong(UIToggle tog)
		{
			if(!tog.value)
			{
				return;
			}
			bzType = 3;
			updateHeros();
		}

		public void selectBZ_Dun(UIToggle tog)
		{
			if(!tog.value)
			{
				return;
			}
			bzType = 4;
			updateHeros();
		}

		//添加左侧英雄
		public void addLeftHero()
		{
			// The side is set and the list refreshed before it is shown, so selectHero knows which
			// team receives the pick.
			isAddLeft = true;
			updateHeros();
			scrollView.SetActive(true);
		}

		public void addRightHero()
		{
			isAddLeft = false;
			updateHeros();
			scrollView.SetActive(true);
		}

		/// <summary>
		/// code is stored as the label text, and fight looks that text up in heros, which is keyed
		/// by heroName, so it must be one of those names.
		/// </summary>
		public void selectHero(string code)
		{
			Debug.Log(isAddLeft+"  "+code);
			// The list closes even if the pick is then rejected.
			scrollView.SetActive(false);

			if(isAddLeft)
			{
				// Each side holds at most five heroes; a sixth pick is ignored.
				if(leftHerolabels.Count<5)
				{
					//不能重复
					foreach (UILabel label in leftHerolabels) 
					{
						if(label.text==code)
						{
							// A duplicate name returns early, which also skips the fight button
							// refresh at the end.
							return;
						}
					}

					// The template is shown only while it is cloned, so the clone starts active;
					// the template is then hidden again.
					leftHeroPre.gameObject.SetActive(true);
					//自己变成下一个位置
					GameObject heroName = (GameObject)Object.Instantiate(leftHeroPre.gameObject);
					MyUtil.initOneObject(heroName,leftHeroPre.transform.parent.gameObject);
					heroName.GetComponent<UILabel>().text = code;
					// Rows stack 60 units apart below the template: with two heroes already
					// picked, the new row goes at template y minus 120.
					heroName.transform.localPosition = new Vector3(leftHeroPre.transform.localPosition.x,leftHeroPre.transform.localPosition.y-60*leftHerolabels.Count,0);
					leftHeroPre.gameObject.SetActive(false);
					leftHerolabels.Add(heroName.GetComponent<UILabel>());

					leftDelBtn.SetActive(true);
					// The single delete button moves to the newest row, the one it would remove.
					leftDelBtn.transform.localPosition = new Vector3(leftDelBtn.transform.localPosition.x,heroName.transform.localPosition.y,0);

				}
			}
			else
			{
				if(rightHerolabels.Count<5)
				{
					foreach (UILabel label in rightHerolabels) 
					{
						if(label.text==code)
						{
							return;
						}
					}
					// Mirrors the left branch for the right team.
					rightHeroPre.gameObject.SetActive(true);
					//自己变成下一个位置
					GameObject heroName = (GameObject)Object.Instantiate(rightHeroPre.gameObject);
					MyUtil.initOneObject(heroName,rightHeroPre.transform.parent.gameObject);
					heroName.GetComponent<UILabel>().text = code;
					heroName.transform.localPosition = new Vector3(rightHeroPre.transform.localPosition.x,rightHeroPre.transform.localPosition.y-60*rightHerolabels.Count,0);
					rightHeroPre.gameObject.SetActive(false);
					rightHerolabels.Add(heroName.GetComponent<UILabel>());
					
					rightDelBtn.SetActive(true);
					rightDelBtn.transform.localPosition = new Vector3(rightDelBtn.transform.localPosition.x,heroName.transform.localPosition.y,0);

				}
			}

			fightBtn.SetActive(rightHerolabels.Count>0 && leftHerolabels.Count>0);
		}

		public void fight()
		{
			// Both teams need a hero, matching the fight button rule.
			if (leftHerolabels.Count == 0 || rightHerolabels.Count == 0) 
			{
				return;
			}
			//编队
			TestFightPostData post = new TestFightPostData();

			post.leftHeroCodes = new List<string>();
			foreach (UILabel label in leftHerolabels)
			{
				// Label text is a heroName; heros maps it to the heroCode sent to the server.
				post.leftHeroCodes.Add(heros[label.text].heroCode);
			}
			post.rightHeroCodes = new List<string>();
			foreach (UILabel label in rightHerolabels)
			{
				post.rightHeroCodes.Add(heros[label.text].heroCode);
			}

			// Defaults are level 1 and attribute percent 0, which means no change. A blank or
			// non-numeric input keeps its default because each parse failure is caught.
			int leftlevl = 1;
			int rightlevl = 1;
			int leftatt = 0;
			int rightatt = 0;
			try
			{
				leftlevl = int.Parse(inputLeftLev.value);
			}
			catch(System.Exception e)
			{

			}
			try
			{
				rightlevl = int.Parse(inputRightLev.value);
			}
			catch(System.Exception e)
			{
				
			}
			try
			{
				leftatt = int.Parse(inputLeftAddAtt.value);
			}
			catch(System.Exception e)
			{
				
			}
			try
			{
				rightatt = int.Parse(inputRightAddAtt.value);
			}
			catch(System.Exception e)
			{
				
			}

			StartCoroutine (HttpHelper.testFight_PreFight (this, post, (TestFightReturnData o) => 
			{
				// Runs once the server returns both teams: the fight view prefab is created under
				// fightViewPanel and the picker is hidden.
				GameObject pre =  (GameObject)Resources.Load("Prefabs/page/fightview");
				GameObject view = (GameObject)Object.Instantiate(pre);
				MyUtil.initOneObject(view,fightViewPanel);
				choseHerosPanel.SetActive(false);

				foreach(HeroData hero in o.data.leftHeros)
				{
					// Every returned hero on this side takes the entered level, replacing the
					// server value.
					hero.heroLevel = leftlevl;
					//给英雄加属性
					if(leftatt!=0)
					{
						// The input is a percentage of each stat, not an addition: 150 with
						// physicalDefense 80 gives 120. Integer division truncates, so 33 with 10
						// gives 3, and 0 leaves stats unchanged.
						hero.physicalDefense = (leftatt*hero.physicalDefense)/100;
						hero.physicalAttackValue = (leftatt*hero.physicalAttackValue)/100;
						hero.magicalDefense = (leftatt*hero.magicalDefense)/100;
						hero.magicalAttackValue = (leftatt*hero.magicalAttackValue)/100;
					}
				}
				foreach(HeroData hero in o.data.rightHeros)
				{
					hero.heroLevel = rightlevl;
					//给英雄加属性
					if(rightatt!=0)
					{
						hero.physicalDefense = (rightatt*hero.physicalDefense)/100;
						hero.physicalAttackValue = (rightatt*hero.physicalAttackValue)/100;
						hero.magicalDefense = (rightatt*hero.magicalDefense)/100;
						hero.magicalAttackValue = (rightatt*hero.magicalAttackValue)/100;
					}
				}

				{
					FightLogic.instance.clear();
					// The finish callback undoes the setup. It unregisters the event dealer keyed
					// by this component's GetHashCode, shows the picker, destroys the fight view
					// and opens the statistics page.
					FightLogic.instance.startFight(FightEnterType.Test,o.data.leftHeros,o.data.rightHeros,FightMode.Control,() => 
					{
						EventCtl.instance.unregisterEventDealer(this.GetHashCode());

						choseHerosPanel.SetActive(true);

						Object.Destroy(view);

						showFightCount();
					});
				}
			}));
		}

		private void showFightCount()
		{
			FightDataPage.creat(transform.parent.gameObject,true);
		}
		
	}
}
