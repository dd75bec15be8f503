/*
 * One item row on the hero level-up page. ShowAll draws the item's icon, name and description and
 * keeps its owned count in lastNumber. A tap lowers the shown count and calls onClickOne on the
 * HeroUpgradeLevel found on the fourth UI layer. Holding the button feeds onClickTwo at a steady
 * rate from Update, and releasing posts the collected count through eatExperience.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Page;

public class HeroUpgradeLevelGameObject : ManagerFinder{

	private UIButton button;
	private bool pressed=false;
	private bool isOverClick1=true;
	public UIButton upBTN;
	public UILabel name;
	public UILabel info;
	public GameObject propPicture;
	public PlayerProp playerProp;
	private ItemPictureWidget headPic;
	private int lastNumber = 0;
	private int i;
	private float sudu = 0f;


	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (pressed) {
			sudu += Time.deltaTime;
			// After the first 0.6 s of holding, sudu drops back to 0.52, so later ticks come about
			// every 0.08 s.
			if (sudu > 0.6f) {
				sudu = 0.52f;
				// At zero remaining the button is disabled and no more experience is applied.
				if(lastNumber<=0){
					upBTN.GetComponent<UIButton>().isEnabled =false;
				}else{
					if(upBTN.GetComponent<UIButton>().isEnabled){
						if(lastNumber >=1){
							headPic.SetNumLb(lastNumber - 1);
							lastNumber = lastNumber - 1;
						}
					}
					// useValue is parsed as the experience one item gives; int.Parse throws if it
					// is not an integer.
					gameManager.uiController.forthLayerObject.GetComponent<HeroUpgradeLevel> ().onClickTwo (int.Parse (gameManager.propDic [playerProp.propCode].useValue));
				}
			}
		} 
	}

	public void OnPressed(){
		pressed = true;
		isOverClick1 = false;
	}

	public void OnReleased(){
		pressed = false;
		isOverClick1 = true;
		this.sudu = 0;
		gameManager.uiController.forthLayerObject.GetComponent<HeroUpgradeLevel> ().eatExperience (playerProp.propCode);
	}

	public void OnButtomClick(){
		if(upBTN.GetComponent<UIButton>().isEnabled){
			if(lastNumber >=1){
				headPic.SetNumLb(lastNumber - 1);
				lastNumber = lastNumber - 1;
			}
		}
		if (lastNumber <= 0) {
			upBTN.GetComponent<UIButton> ().isEnabled = false;
		}
		gameManager.uiController.forthLayerObject.GetComponent<HeroUpgradeLevel> ().onClickOne (int.Parse (gameManager.propDic [playerProp.propCode].useValue), playerProp.propCode);
	}

	public void SetButtomName(string name){
		upBTN.name = name;
	}

	public void ShowAll(PlayerProp playerProp){
		this.playerProp = playerProp;
		Prop prop = gameManager.propDic [playerProp.propCode];
		GameObject go = Instantiate (Resources.Load ("Prefabs/page/common/allHead")) as GameObject;
		MyUtil.initOneObject (go, propPicture);
		AllHeadWidget go1 = go.GetComponent<AllHeadWidget>();
		go1.ShowHead (playerProp.propCode, ItemPictureWidget.HeadPictureShowType.Prop,
			ItemPictureWidget.HeadNumType.Num, playerProp.num.Value);

		name.text = prop.propName;
		info.text = prop.intro;

		headPic = go1.thisHead.GetComponent<ItemPictureWidget> ();
		SetButtomName ("btn_" + playerProp.propCode);
		// Tracks the count left on this row only; the stored player prop is not changed here.
		lastNumber = playerProp.num.Value;
	}
}
