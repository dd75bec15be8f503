/*
 * Shows what dismantling a hero yields. The page displays the hero's head at its current and at
 * one star, its hero prop, and totals of two star-up items summed over every star gained, with a
 * fixed price of 50. OnClick_Decomposition checks quality and gold before opening a confirm popup.
 * Invalid input shows a prompt and returns to the hero list.
 */
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;

public class HeroDecompositionPage : ManagerFinder
{
	PlayerHero playerHero;
	public GameObject[] heroHeads;
	public GameObject hero_hs_postion;
	public UILabel getSXDNumLB;
	public UILabel getHSNumLB;
	public UILabel needMoneyLB;
	public UISprite needMoneySprite;
	public GameObject sxdPostion;
	public UIButton BTN;

	int starLevel;
	
	public void ShowAll (string heroCode)
	{
		if (!string.IsNullOrEmpty (heroCode))
		{
			if (gameManager.heroInfoDict.ContainsKey (heroCode) && gameManager.dataManager.playerHeros.ContainsKey (heroCode))
			{
				playerHero = gameManager.dataManager.playerHeros [heroCode];

				// Heroes below two stars trigger OnClose, which shows the hero list.
				if (playerHero.starLevel < 2)
				{
					OnClose ();
				}
				starLevel = (int)playerHero.starLevel;

				for (int i = 0; i < heroHeads.Length; i++)
				{
					GameObject hero = Instantiate (Resources.Load ("Prefabs/page/common/allHead")) as GameObject;
					MyUtil.initOneObject (hero, heroHeads [i].gameObject);
					AllHeadWidget heroHead = hero.GetComponent<AllHeadWidget> ();
					heroHead.ShowHead (heroCode, ItemPictureWidget.HeadPictureShowType.hero,
						ItemPictureWidget.HeadNumType.None, 0);

					YouWantHeadType heroType = new YouWantHeadType ();

					// The first head shows the current stars and the second shows one star; any
					// further heads keep the default.
					if (i == 0)
					{
						heroType.starLevel =starLevel;
					}
					else if (i == 1)
					{
						heroType.starLevel = 1;
					}
					heroType.postionFather = hero;
					heroType.headType = YouWantHeadType.HeadType.Star;
					heroHead.HeadFactory (heroType);
				}
				if (hero_hs_postion != null)
				{
					GameObject hsHead = Instantiate (Resources.Load ("Prefabs/page/common/allHead")) as GameObject;
					MyUtil.initOneObject (hsHead, hero_hs_postion.gameObject);
					AllHeadWidget hero_hs = hsHead.GetComponent<AllHeadWidget> ();
					hero_hs.ShowHead ("hs_" + heroCode, ItemPictureWidget.HeadPictureShowType.Prop,
						ItemPictureWidget.HeadNumType.None, 0);
				}
				int needsxdNum = 0;
				int needhsNum = 0;
				// Adds up the cost of each star-up from 1 to the current level, using columns
				// star-2 down to 0; at three stars, columns 1 and 0 are added.
				for (int i = starLevel; i > 1; i--)
				{
					needsxdNum += Com.Belveza.Sgyy.Init.UpgradeStar.SXD [(int)playerHero.heroQuality - 2,
						i - 2];
					needhsNum += Com.Belveza.Sgyy.Init.UpgradeStar.HS [(int)playerHero.heroQuality - 2, i - 2];
				}
				getSXDNumLB.text ="升星丹 X" + needsxdNum;
				Com.Belveza.Sgyy.Init.HeroPictrueShow.ShowPropPictrue (sxdPostion, "dj_sxd");

				getHSNumLB.text =gameManager.propDic ["hs_" + playerHero.heroCode].propName
				+ " X" + needhsNum;

				needMoneyLB.text ="50";
				needMoneySprite.spriteName ="m0_yuanbao";
				

			}
			else
			{
				Warning ();
			}
		}
		else
		{
			Warning ();
		}
	}

	void Warning ()
	{
		OnClose ();
		Com.Belveza.Sgyy.Init.CommonMethod.ShowPrompt ("分解武将出错");
	}

	public void OnClose ()
	{
		gameManager.uiController.showHeroList ();
	}

	public void OnClick_Decomposition ()
	{

		// Quality above 1 is required. With less than 50 gold, the VIP shop opens instead of the
		// popup.
		if (playerHero != null && playerHero.heroQuality > 1)
		{
			if (gameManager.dataManager.player.gold < 50)
			{
				Com.Belveza.Sgyy.Init.CommonMethod.GoToVipShop ();
				return;
			}
			GameObject confirmHeroDecomposition = gameManager.uiController.showPopup ("Prefabs/page/ConfirmRecruit");
			/// <summary>
			/// 分解
			/// </summary>
			string showMessage = "是否确定分解此武将";
			// The confirm logic is attached at runtime to the shared popup prefab, which then
			// receives the message and the hero code.
			confirmHeroDecomposition.AddComponent ("ConfirmHeroDecomposition");
			confirmHeroDecomposition.GetComponent<ConfirmHeroDecomposition>().ShowAll(showMessage,playerHero.heroCode);
		}
		else
		{
			Warning ();
		}
	}
	

}
