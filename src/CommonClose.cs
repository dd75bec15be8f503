using UnityEngine;

/// <summary>
/// Common close.
/// </summary>
public class CommonClose : ManagerFinder {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Closes whatever popup the UI controller holds.
    /// </summary>
    public void OnClick()
    {
        this.gameManager.uiController.closePopupObject();
    }
}
