/*
 * Builds square icon widgets. Each method loads an icon prefab through ResourceLoader and parents
 * it under the given object with MyUtil.initOneObject. It then sets the child UISprite's name,
 * pixel-perfect size and depth 3. Hero icons can switch to the round-mask atlas and get a
 * SpriteMask. Guild, prop and RC icons go through ShowHeadPictrue and differ only in the prefab
 * they load.
 */
using Com.Belveza.Sgyy.Init;
using UnityEngine;

namespace Com.Belveza.Sgyy.Init 
{
	public class HeroPictrueShow
	{
		private static UIAtlas roundmaskAtla;//圆形遮罩的头像 

		/// <summary>
		/// 展示武将的方形头像
		/// </summary>
		/// <param name="heroPictrueName">Hero picture name.</param>
		/// <param name="pictrueFather">Pictrue father.</param>
		public static void ShowHeroPictrue (string heroPictrueName, GameObject pictrueFather,bool mask = false)
		{
			GameObject heroPicture = ResourceLoader.Load(ConstantController.HERO, "hero_icon", true) as GameObject;
			MyUtil.initOneObject (heroPicture, pictrueFather);
			UISprite picture = heroPicture.GetComponentInChildren<UISprite> ();
			// The round mask applies only when it is requested and the AltsMgr singleton has a
			// round-mask atlas; otherwise the prefab's own atlas stays.
			if(mask && AltsMgr.instance!=null && AltsMgr.instance.roundMaskAtlas != null){//是否需要圆形遮罩
				picture.atlas = AltsMgr.instance.roundMaskAtlas;
				picture.gameObject.AddComponent<SpriteMask>();
			}
			// The name is set after any atlas swap, so it is looked up in the atlas actually in
			// use.
			picture.spriteName = heroPictrueName;
			picture.MakePixelPerfect ();
			// Depth 3 is fixed; RewardsShowInBG layers its HSMask at depth 4 above this icon.
			picture.depth = 3;
		}

		/// <summary>
		/// 展示公会的方形头像
		/// </summary>
		/// <param name="pictureFather">Pictrue father.</param>
		/// <param name="pictureName">Picture name.</param>
		public static void ShowGuildHead(GameObject pictureFather,string pictureName){
			GameObject heroIconSprite = ResourceLoader.Load (ConstantController.HERO, "gh_icon", true) as GameObject;
			HeroPictrueShow.ShowHeadPictrue (heroIconSprite, pictureFather, pictureName);
		}

		/// <summary>
		/// 展示装备和物品的方形头像
		/// </summary>
		/// <param name="pictureFather">Pictrue father.</param>
		/// <param name="pictureName">Picture name.</param>
		public static void ShowPropPictrue (GameObject pictureFather, string pictureName)
		{
			GameObject heroIconSprite = ResourceLoader.Load (ConstantController.OTHER,"wp", true) as GameObject;
			ShowHeadPictrue (heroIconSprite, pictureFather, pictureName);
		}

		/// <summary>
		/// Loads the RC head.
		/// </summary>
		/// <param name="pictureFather">Picture father.</param>
		/// <param name="pictureName">Picture name.</param>
		public static void ShowRCHead(GameObject pictureFather,string pictureName)
		{
			GameObject heroIconSprite = ResourceLoader.Load(ConstantController.RC,"rc",true) as GameObject;
			ShowHeadPictrue(heroIconSprite,pictureFather,pictureName);
		}


		/// <summary>
		/// Shared by the guild, prop and RC wrappers; unlike ShowHeroPictrue, it never changes the
		/// atlas or adds a mask.
		/// </summary>
		private static void ShowHeadPictrue (GameObject heroIconSprite, GameObject pictureFather, string pictureName)
		{
			
			MyUtil.initOneObject (heroIconSprite, pictureFather);
			UISprite picture = heroIconSprite.GetComponentInChildren<UISprite> ();
			picture.spriteName = pictureName;
			picture.MakePixelPerfect ();
			picture.depth=3;
		}
		
	}
}
