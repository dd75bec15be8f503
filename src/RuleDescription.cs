/*
 * A panel that shows a title and body text. ShowAll records whether it opened as a popup, and
 * OnClose uses that to close either the popup or the third layer.
 */
using UnityEngine;

public class RuleDescription : ManagerFinder {
    public UILabel description;
    public UILabel titleLB;
    bool isPop;

    /// <summary>
    /// isPop defaults to false, so callers that omit it get the third-layer close.
    /// </summary>
    public void ShowAll(string info,string title,bool isPop = false)
    {
        description.text = info;
        titleLB.text = title;
        this.isPop = isPop;
    }

    public void OnClose()
    {
        if (isPop)
        {
            gameManager.uiController.closePopupObject();
        }
        else
        {
            gameManager.uiController.closeThirdLayer();
        }
    }
}
