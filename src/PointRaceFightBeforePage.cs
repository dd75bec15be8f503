/*
 * Intro screen shown before a point race fight replay. ShowAll stores the fight response and fills
 * in both names and power values. It draws the right team into fightPictures and the left team
 * into heroPictures, hides the tenPictures and reveals the first one. Update adds frame time and
 * calls ShowFight each time FixedNumber.POINTRACEFIGHT seconds pass. ShowFight starts the replay
 * once a response is stored.
 */
using Com.Belveza.Sgyy.Fight;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using UnityEngine;

public class PointRaceFightBeforePage : ManagerFinder
{
	public UILabel leftNameLB;
	public UILabel rightNameLB;
	public UILabel leftPowerValueLB;
	public UILabel rightPowerValueLB;
	
	public GameObject[] heroPictures;
	public GameObject[] fightPictures;
	public GameObject[] tenPictures;
	
	private float tempTime=0;	
	int heroIndex=0;
	PointRaceFightReturnData my_pointRaceFightReturnData;
	void Update ()
	{
		if((tempTime+=Time.deltaTime)> FixedNumber.POINTRACEFIGHT)
		{
			tempTime=0.0f;
			ShowFight();
		}
	}
	
	
	
	public void ShowAll(PointRaceFightReturnData returnData)
	{
		my_pointRaceFightReturnData=returnData;
		leftNameLB.text=returnData.data.leftName;
		rightNameLB.text=returnData.data.rightName;
		leftPowerValueLB.text=returnData.data.leftPower;
		rightPowerValueLB.text=returnData.data.rightPower;
		CommonMethod.ShowFightHeros(fightPictures,returnData.data.rightHeros,true);
		CommonMethod.ShowFightHeros(heroPictures,returnData.data.leftHeros,true);
		
		for(int i=0;i<tenPictures.Length;i++)
		{
			tenPictures[i].gameObject.SetActive(false);
		}
				
		SetPictureShow();
	}
	void ShowFight()
	{
		if(my_pointRaceFightReturnData!=null)
		{
			gameManager.uiState=GameManagerController.UIState.POINTRACE;
			gameManager.uiController.RNAR.pointRaceHeroCodes=my_pointRaceFightReturnData.data.leftHeros;
			// The replay starts from the stored records, then the server's result is copied into
			// FightLogic's fight data.
			FightLogic.instance.startWatchFight(ManagerFinder.instance,my_pointRaceFightReturnData.data.fightEnd.fightRecords,FightEnterType.PointRace,null);	
			FightLogic.instance.fightReturnData.data.fightEnd.result=my_pointRaceFightReturnData.data.fightEnd.result;	
		}
	}
	public void SetPictureShow()
    {
		// ShowAll does not reset heroIndex, so once every picture has been revealed further calls
		// do nothing.
		if(heroIndex>=tenPictures.Length)
		{
			return;
		}
		
			
		tenPictures[heroIndex].SetActive(true);			
		TweenScale tp= tenPictures[heroIndex].GetComponent<TweenScale>();
		if(tp!=null)
		{
			tp.enabled=true;
			heroIndex++;
			tp.ResetToBeginning();	
		}else
		{			
			// Without a TweenScale, all pictures show at once and heroIndex stays where it is.
			for(int i=0;i<tenPictures.Length;i++)
			{
				tenPictures[i].SetActive(true);
			}
		}
    }
}
