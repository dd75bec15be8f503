/*
 * Handles an on-screen direction pad. OperatorBtnController children report presses by object
 * name. The pressed direction is then set on the current hero while that button's highlight object
 * is shown. A press first cancels any auto-walk target.
 */
using UnityEngine;
using Nortadex.Map;
using Nortadex.Util;

public class OperatorController : MonoBehaviour {
    public GameObject btnUp;
    public GameObject btnDown;
    public GameObject btnLeft;
    public GameObject btnRight;

    private GameManagerController gmController;
    private HeroController heroController;

	void Start () {
		gmController = GameObject.FindGameObjectWithTag(ConstantController.GameManagerTag).GetComponent<GameManagerController>();
        // Hero is read at Start and again on each press, since a story script's changeHero replaces it.
        heroController = gmController.hero;
	}

    public void onButtonPressed(string name) {
        heroController = gmController.hero;
        // Clears the tap-to-walk target and posts EndAutoWalk before the direction changes, so
        // auto-walk ends when manual control starts.
        WalkTargetPlace.INSTANCE.clear();
        NotificationCenter.DefaultCenter().PostNotification(this, NotificationEnum.EndAutoWalk);

        setAllButtonDisable();
        // Names must match btnUp, btnDown, btnLeft or btnRight exactly. Any other name leaves all
        // four highlights hidden and the direction unchanged.
        if (name.Equals("btnUp")) {
            heroController.dir = RoleDir.UP;
            btnUp.SetActive(true);
        } else if (name.Equals("btnDown")) {
            heroController.dir = RoleDir.DOWN;
            btnDown.SetActive(true);
        } else if (name.Equals("btnLeft")) {
            heroController.dir = RoleDir.LEFT;
            btnLeft.SetActive(true);
        } else if (name.Equals("btnRight")) {
            heroController.dir = RoleDir.RIGHT;
            btnRight.SetActive(true);
        }
    }

    public void onButtonReleased(string name) {
        // Release hides only the matching highlight.
        if (name.Equals("btnUp")) {
            btnUp.SetActive(false);
        } else if (name.Equals("btnDown")) {
            btnDown.SetActive(false);
        } else if (name.Equals("btnLeft")) {
            btnLeft.SetActive(false);
        } else if (name.Equals("btnRight")) {
            btnRight.SetActive(false);
        }
    }

    private void setAllButtonDisable() {
        btnDown.SetActive(false);
        btnUp.SetActive(false);
        btnLeft.SetActive(false);
        btnRight.SetActive(false);
    }
}
