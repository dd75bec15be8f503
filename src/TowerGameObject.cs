/*
 * Draws one floor button of the tower and handles its click. ShowAll compares the button's floor
 * with the current floor to pick one of three looks: locked above, pulsing and shifted for the
 * current floor, or cleared below. A click opens that floor's details through the owning TowerPage
 * only for floors at or below the current one, and otherwise shows a prompt.
 */
using UnityEngine;

public class TowerGameObject : ManagerFinder {

	public UILabel nameLB;
	public UISprite picture;
	
	private TowerPage towerPage;
	
	/// <summary>
	/// Both numbers are -1 until ShowAll runs; a click then passes the number check but towerPage
	/// is still null, so the prompt is shown.
	/// </summary>
	private int number=-1;
	
	
	private int currNumber=-1;
	
	/// <summary>
	/// 显示数据。
	/// </summary>
	public void ShowAll(int currNumber,int number,TowerPage towerPage)
	{
		this.towerPage=towerPage;
		this.number=number;
		this.currNumber=currNumber;
		// Reset each call because the current-floor branch moves the picture to (28,31) and the
		// same button is redrawn for other floors.
		picture.transform.localPosition=new Vector3(0,4,0);
		if(number>currNumber){
			nameLB.text="第"+number+"层";
			picture.spriteName="m6_ttt_an3";
			picture.GetComponent<UIButton>().normalSprite="m6_ttt_an3";
			picture.GetComponentInChildren<TweenAlpha>().enabled=false;
			picture.alpha=1;

		}else if(number==currNumber){
			nameLB.text="第"+number+"层";
			picture.spriteName="m6_ttt_an2";
			picture.GetComponent<UIButton>().normalSprite="m6_ttt_an2";
			picture.transform.localPosition=new Vector3(28,31,0);
			
			// The tween is enabled and restarted only on the current floor; the other branches
			// stop it and force alpha back to 1.
			picture.GetComponentInChildren<TweenAlpha>().enabled=true;
			
			picture.GetComponentInChildren<TweenAlpha>().ResetToBeginning();
		}else{
			nameLB.text="已通关";
			picture.spriteName="m6_ttt_an1";
			picture.GetComponent<UIButton>().normalSprite="m6_ttt_an1";
			picture.GetComponentInChildren<TweenAlpha>().enabled=false;
			picture.alpha=1;
		}
		picture.GetComponent<UISprite>().MakePixelPerfect();
	}
	
	/// <summary>
	/// Raises the info click event.
	/// </summary>
	public void OnInfoClick()
	{
		if(towerPage!=null&&number<=currNumber){
			towerPage.ShowInfo(number);
		}else{
			Com.Belveza.Sgyy.Init.CommonMethod.ShowPrompt("请先通过第"+(number-1)+"层后方可攻打");
		}
	}

}
