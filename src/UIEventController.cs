/*
 * Runs the scripted UI event configured under this GameObject's name. Awake loads its MapData from
 * DataManager and switches the map music. startTrigger gives the first task of the next unplayed
 * property to the hero's action runner, and finishEvent passes completion on to onEventFinishBack.
 * instance holds the most recently enabled controller.
 */
using UnityEngine;

using Nortadex.Map;
using mmvc.manager;
using Com.Belveza.Sgyy.JsonEntity;

public class UIEventController : MonoBehaviour {
    public static UIEventController instance;
    public EventDelegate.Callback onEventFinishBack;
    private MapData eventData;
    private HeroTask task;

    void Awake () {
        eventData = DataManager.instance.getUIEventData (this.gameObject.name);
        if(eventData != null && MusicManagerController.Instance != null)
        {
            MusicManagerController.Instance.enterMap((MapMusicType)eventData.mapMusicType);
        }   
	}
	public  void startTrigger () {
		if(this.eventData!=null){
			Player player = ManagerFinder.instance.dataManager.player;
			int count=PlayerPrefs.GetInt(player.playerId+"_"+this.gameObject.name);
			
			// The PlayerPrefs counter, keyed by player id and object name, plays each property
			// once per player in order. With three properties, calls run indices 0, 1 and 2, and
			// later calls do nothing.
			if(eventData.propertys!=null&&count<eventData.propertys.Count){
				// The counter is saved before the task starts.
				PlayerPrefs.SetInt(player.playerId+"_"+this.gameObject.name,count+1);
				Property property = eventData.propertys[count];
				HeroTask heroTask = property.tasks[0];
				startExcuteEvent(heroTask);
			}
		}
	}

    void OnDisable()
    {
        instance = null;
    }

    void OnDestroy()
    {
    }
    void OnEnable()
    {
        // Repeats the music switch from Awake each time the object is enabled.
        if (this.eventData != null && MusicManagerController.Instance != null)
        {
            MusicManagerController.Instance.enterMap((MapMusicType)eventData.mapMusicType);
        }   
        instance = this;
    }


	
	public void startExcuteEvent(HeroTask task){
		this.task = task;
		ManagerFinder.instance.hero.startActions(this.task,finishEvent);
	}

	void finishEvent(){
		if (onEventFinishBack != null) {
			onEventFinishBack();
		}
	}

	public void startShowHint(){
        HintBase hb=gameObject.GetComponent<HintBase>();
        // Needs a HintBase component on the same GameObject.
        hb.startShowHint();

    }


}
