/*
 * Shows every hero the player owns as a clickable head picture in a grid, and sends the chosen
 * hero code as the player's new head. ShowAll rebuilds the grid from scratch each time, so calling
 * it again refreshes the page. Each head carries an EditPlayerHeadGameObject that reports clicks
 * back to OnClickEdit. The server reply updates the local player and closes the page.
 */
using System.Collections.Generic;
using Com.Belveza.Sgyy;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Nortadex.Page;

public class EditPlayerHead : ManagerFinder {

	public UnityEngine.GameObject scrollView;

	private UnityEngine.GameObject heroGrid;

	void Start()
	{
        ShowAll();
	}

	public void deleteAllHeros()
	{
		if(heroGrid!=null)
		{
			Destroy(heroGrid);
		}
	}

	public void ShowAll()
	{
	    deleteAllHeros();
	    heroGrid = Instantiate(UnityEngine.Resources.Load("Prefabs/page/hero/gridHero")) as UnityEngine.GameObject;
	    MyUtil.initOneObject(heroGrid, scrollView);

	    // Layout of the fresh grid: four heads per row, each cell 130 wide and 135 high, so 12
	    // heroes fill three rows.
	    heroGrid.GetComponent<UIGrid>().maxPerLine = 4;
	    heroGrid.GetComponent<UIGrid>().cellWidth = 130;
	    heroGrid.GetComponent<UIGrid>().cellHeight = 135;
	    UnityEngine.Debug.Log(gameManager.dataManager.playerHeros.Count);
        var heroList = new List<Com.Belveza.Sgyy.JsonEntity.PlayerHero>();
	    // The owned heroes are copied out of the dictionary into a list so they can be sorted. The
	    // comparator is switched into its head mode before sorting.
	    foreach (var keyValuePairs in gameManager.dataManager.playerHeros)
	    {
	        var playerHero = keyValuePairs.Value;
	        heroList.Add(playerHero);
	    }
        var heroComparator = new HeroListComparator();
        heroComparator.SetIsHead(true);
        heroList.Sort(heroComparator);

	    for (var i = 0; i < heroList.Count; i++)
	    {
	        // Every owned hero code must have an entry in heroInfoDict, or this lookup throws and
	        // the rest of the grid is not built.
	        var heroInfo = gameManager.heroInfoDict[heroList[i].heroCode];
	        var heroHeadObject = Instantiate(UnityEngine.Resources.Load("Prefabs/page/hero/heroHeadObject")) as UnityEngine.GameObject;
	        MyUtil.initOneObject(heroHeadObject, heroGrid);
	        heroHeadObject.name = heroList[i].heroCode;
            // The click handler is added by type name and is given the hero code that it passes on
            // when clicked.
            heroHeadObject.gameObject.AddComponent("EditPlayerHeadGameObject");
            heroHeadObject.gameObject.GetComponent<EditPlayerHeadGameObject>().heroCode = heroList[i].heroCode;
	        var allHeadObject = Instantiate(UnityEngine.Resources.Load("Prefabs/page/common/allHead")) as UnityEngine.GameObject;
	        MyUtil.initOneObject(allHeadObject, heroHeadObject);

	        var heroHead = allHeadObject.GetComponent<AllHeadWidget>();
	        heroHead.ShowHead(heroList[i].heroCode, ItemPictureWidget.HeadPictureShowType.hero, ItemPictureWidget.HeadNumType.None, 0);
	    }

	    // With more than 20 heads the grid's anchor is turned off. Each new grid starts from the
	    // prefab's own anchor setting.
	    if (heroGrid.transform.childCount > 20)
	    {
	        heroGrid.GetComponent<UIAnchor>().enabled = false;
	    }
	}

    private void editPlayerHeadFromWWW(EditPlayerHeadReturnData returnData)
    {
        UnityEngine.Debug.Log("editPlayerHeadFromWWW+++++++++");
        var updatePlay = new UpdatePlayer();
        updatePlay.UpdateData(returnData.data);
        OnClose();
    }

    public void OnClickEdit(string heroCode)
    {
        var postData = new EditPlayerHeadPostData();
        postData.playerId = gameManager.dataManager.player.playerId + string.Empty;
        postData.head = heroCode;
        StartCoroutine(HttpHelper.editPlayerHead(this, postData, editPlayerHeadFromWWW));
    }

	public void OnClose()
	{
        gameManager.uiController.secondLayerObject.GetComponent<SetMenu>().ShowAll();
        gameManager.uiController.closeThirdLayer();
	}
}
