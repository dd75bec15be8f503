/*
 * Guides the player with a hint marker placed over a button or a map cell. Each show method runs
 * _disableAll, puts the hint prefab on the target, makes the target clickable and resets the
 * HintWidget. A button on the other control panel is reached in two steps. The target is kept in
 * nextHintButton and the hint first goes on btnChange. After that click, OnChangeHintClick waits
 * one second behind collideMask, then showNextHint moves the hint to the stored button.
 * showHintByTag maps tag strings to buttons and picks the route.
 */
using UnityEngine;
using Nortadex.Map;
using Nortadex.Util;
using Com.Belveza.Sgyy.Fight;

public class HintController : HintBase {
    public UIButton btnChange;
    public UIButton btnInvestigate;
    public UIButton btnGeneral;
    public UIButton btnBag;
    public UIButton btnMap;
    public UIButton btnRank;
    public UIButton btnTask;
    public UIButton btnOtherTask;
    public UIButton btnCompetition;
    public UIButton btnBattle;
    public UIButton btnActivity;
    public UIButton btnSignin;
    public UIButton btnEmail;
    public UIButton btnArmy;
    public UIButton btnSortNumber;
    public UIButton btnSmelting;
    public UIButton btnSupermarket;
    public UIButton btnTower;
    public UIButton btnPointRace;
    public EventDelegate.Callback eventFinished;
    public UIButton btnAutoMove;
    UIButton nextHintButton;

    protected override void _disableAll() {
        base._disableAll();
    }

    protected override void _enableAll() {
        base._enableAll();
    }

    public void showHintOnPos(Point pos) {
        _disableAll();
        hintObject = Instantiate(Resources.Load("Prefabs/hint")) as GameObject;
        // Grid cells are indexed [row, column], so pos.y comes first. Element 0 of the cell's list
        // is the object that carries the hint and takes the click.
        MyUtil.initOneObject(hintObject, gameManager.grand.grandObjects[pos.y, pos.x][0]);
        UISprite sprite = hintObject.GetComponentInChildren<UISprite>();
        sprite.transform.localPosition = new Vector3(36, 36, 0);
        GameObject grandObject = gameManager.grand.grandObjects[pos.y, pos.x][0];
        grandObject.GetComponent<Collider2D>().enabled = true;
        // The ClickEvent serves one click. Its callback removes itself and turns the collider back
        // off before OnHintClick runs, so later clicks on that cell are not caught.
        grandObject.AddComponent<Com.Belveza.Sgyy.Fight.ClickEvent>().clickBack = delegate() {
            Destroy(grandObject.GetComponent<Com.Belveza.Sgyy.Fight.ClickEvent>());
            grandObject.GetComponent<Collider2D>().enabled = false;
            OnHintClick();
        };
        hintObject.GetComponent<HintWidget>().reset(gameManager, null);
    }

    private bool isMainControlShowing()
    {
        return btnChange.gameObject.GetComponent<OnShowSystemOperation>().isMainOperator;
    }

    private void showNextHint() {
        gameManager.uiController.collideMask.gameObject.SetActive(false);
        showHintOnButton(nextHintButton);
        // Cleared after use, so a later click on btnChange with no pending target does nothing in
        // OnChangeHintClick.
        nextHintButton = null;
    }

    public void handMainButtonHint(UIButton btn, string tag)
    {
        // A main button can't be reached while the other panel shows, so the hint goes to
        // btnChange first. Example: tag "bag" with isMainOperator false stores btnBag and hints
        // btnChange. One second after that click, the hint moves to btnBag.
        if (!isMainControlShowing())
        {
            nextHintButton = btn;
            showHintOnChange();
        }
        else
        {
            showHintOnButton(btn);
        }
    }
    private void __handViceButtonHint(UIButton btn, string tag)
    {
        // Mirror of handMainButtonHint: vice buttons need the main panel hidden, so the change
        // step happens when it is showing.
        if (isMainControlShowing())
        {
            nextHintButton = btn;
            showHintOnChange();
        }
        else
        {
            showHintOnButton(btn);
        }
    }

    public void showHintOnChange()
    {
        _disableAll();
        hintObject = Instantiate(Resources.Load("Prefabs/hint")) as GameObject;
        MyUtil.initOneObject(hintObject, btnChange.gameObject);

        // The handler is added to the button's onClick for one click, and then removed.
        EventDelegate eventDelegate = new EventDelegate(this, "OnChangeHintClick");
        EventDelegate.Add(btnChange.gameObject.GetComponent<UIButton>().onClick, eventDelegate, true);

        // The collider is enabled after _disableAll, so the change button stays clickable whatever
        // that call turned off.
        btnChange.gameObject.GetComponent<BoxCollider2D>().enabled = true;
        hintObject.GetComponent<HintWidget>().reset(gameManager,btnChange.gameObject);
    }

    public void showHintByTag(string tag, object data = null)
    {
        Debug.Log("tag : "+tag);
        switch (tag)
        {
            case "investigate":  handMainButtonHint(btnInvestigate, tag); break;
            case "general": handMainButtonHint(btnGeneral, tag); break;
            case "bag": handMainButtonHint(btnBag, tag); break;
            case "map": handMainButtonHint(btnMap, tag); break;
            case "rank": handMainButtonHint(btnRank, tag); break;
            case "task": handMainButtonHint(btnTask, tag); break;
            case "otherTask": __handViceButtonHint(btnOtherTask, tag); break;
            case "competition": __handViceButtonHint(btnCompetition, tag); break;
            case "battle": __handViceButtonHint(btnBattle, tag); break;
            case "activity": __handViceButtonHint(btnActivity, tag); break;
            case "signin": __handViceButtonHint(btnSignin, tag); break;
            case "email": __handViceButtonHint(btnEmail, tag); break;
            case "army": __handViceButtonHint(btnArmy, tag); break;
            case "sortNumber": __handViceButtonHint(btnSortNumber, tag); break;
            case "autoMove": handMainButtonHint(btnAutoMove, tag); break;
            default:
                // For an untagged button, an enabled BoxCollider2D is taken to mean it is on the
                // visible panel; otherwise it goes through the change step. data must be a
                // UIButton or the cast throws.
                if (data != null)
                {
                    UIButton btn = (UIButton)data;
                    if (btn.gameObject.GetComponent<BoxCollider2D>().enabled)
                    {
                        showHintOnButton(btn);
                    }
                    else
                    {
                        nextHintButton = btn;
                        showHintOnChange();
                    }
                }
                else
                {
                    // With neither a tag match nor data, the choice is left to showHintIfNeed.
                    showHintIfNeed();
                }
            break;
        }
    }

    public void OnChangeHintClick()
    {
        // Acts only when a second step is pending. The mask made active here blocks input during
        // the one-second delay until showNextHint hides it.
        if (nextHintButton != null)
        {
            destroyHintObject();
            _disableAll();
            gameManager.uiController.collideMask.gameObject.SetActive(true);
            Invoke("showNextHint", 1.0f);
        }
    }

    public void showHintOnButton(UIButton btn) {
        _disableAll();
        hintObject = Instantiate(Resources.Load("Prefabs/hint")) as GameObject;
        MyUtil.initOneObject(hintObject, btn.gameObject);

        EventDelegate eventDelegate = new EventDelegate(this, "OnHintClick");
        EventDelegate.Add(btn.gameObject.GetComponent<UIButton>().onClick, eventDelegate, true);

        btn.gameObject.GetComponent<BoxCollider2D>().enabled = true;
        hintObject.GetComponent<HintWidget>().reset(gameManager, btn.gameObject);
    }
}
