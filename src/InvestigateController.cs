/*
 * On click, makes the hero investigate. The hero is read from the tagged game manager at Start,
 * and read again on each click while still null, so a hero created later is picked up.
 */
using UnityEngine;
using Nortadex.Map;
using Nortadex.Util;

public class InvestigateController : MonoBehaviour {

	private GameManagerController gmController;
	private HeroController heroController;

	void Start () {
		gmController = GameObject.FindGameObjectWithTag(ConstantController.GameManagerTag).GetComponent<GameManagerController>();
        heroController = gmController.hero;
	}
    void OnClick()
    {
        if(heroController == null) {
            heroController = gmController.hero;
            if(heroController != null) {
                heroController.investigate();
            }
        } else {
            heroController.investigate();
        }
    }
}
