/*
 * Makes one head picture clickable. On Start it hooks its own button by method name, and a click
 * forwards its hero code to the EditPlayerHead on the third-layer object.
 */
using System;
using Com.Belveza.Sgyy;
using Com.Belveza.Sgyy.Http;
using Nortadex.Page;

public class EditPlayerHeadGameObject : ManagerFinder {
    public String heroCode;
	// Use this for initialization
	void Start () {
        var eventDelegate = new EventDelegate(this, "OnClickGameObject");
        transform.GetComponent<UIButton>().onClick.Add(eventDelegate);
	}

	public void OnClickGameObject()
	{
	    gameManager.uiController.thirdLayerObject.GetComponent<EditPlayerHead>().OnClickEdit(heroCode);
	}
}
