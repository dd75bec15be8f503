using UnityEngine;
using Com.Belveza.Sgyy.Fight;
using System.Collections.Generic;

public class TestScript : MonoBehaviour {
	
	public TextAsset text;
	
	// Use this for initialization
	void Start () {
        
        // Start only builds a two-against-two fight from hero list entries and hands it to
        // FightLogic; timeStart is read but not used afterwards.
        // The hero templates are loaded here, as the fight lab does, since this scene has no loading scene before it.
        mmvc.manager.DataManager.instance.loadAllDatas();
        float timeStart = Time.time;
        
        List<HeroData> leftHeros = new List<HeroData>();
        leftHeros.Add(new HeroData(mmvc.manager.DataManager.instance.heroList["liu_bei"], false));
        leftHeros.Add(new HeroData(mmvc.manager.DataManager.instance.heroList["guan_yu"], false));
        

        List<HeroData> rightHeros = new List<HeroData>();
        rightHeros.Add(new HeroData(mmvc.manager.DataManager.instance.heroList["zhang_jiao"], false));
        rightHeros.Add(new HeroData(mmvc.manager.DataManager.instance.heroList["zhang_bao"], false));
        

        // The fight data has to be assigned before start is called, because start receives the
        // mode as an int and works on this instance.
        FightLogic.instance.fightData = new FightData(leftHeros, rightHeros);
        FightLogic.instance.mode = FightMode.Control;
        FightLogic.instance.fightData.start((int)FightLogic.instance.mode);
	}
}
