/*
 * Builds the guild emblem picker: a grid of twelve emblem cells inside scrollView. Each cell gets
 * the page's isCreateGuild flag. OnClose either hides the page or closes the third layer,
 * depending on that flag.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;

public class EditGuildHeadPage : ManagerFinder {

    public GameObject scrollView;
    private GameObject heroGrid;
    public bool isCreateGuild = false;
	
	void Start()
    {
        ShowAll();
    }

    public void deleteAllHeros()
    {
        if (heroGrid != null)
        {
            // Drops the old grid so that calling ShowAll again rebuilds it instead of stacking a
            // second grid.
            Destroy(heroGrid);
        }
    }

    public void ShowAll()
    {
        deleteAllHeros();
        heroGrid = (GameObject)Instantiate(Resources.Load("Prefabs/page/hero/gridHero"));
        MyUtil.initOneObject(heroGrid, scrollView);
        // Four per line gives three rows of 130 by 180 cells for the twelve emblems.
        heroGrid.GetComponent<UIGrid>().maxPerLine = 4;
        heroGrid.GetComponent<UIGrid>().cellWidth = 130;
        heroGrid.GetComponent<UIGrid>().cellHeight = 180;

        for (int i = 1; i <= 12; i++) 
        {
            GameObject HeroObj = (GameObject)Instantiate(Resources.Load("Prefabs/page/guild/guildHeadObject"));
            MyUtil.initOneObject(HeroObj, heroGrid);
            HeroObj.gameObject.AddComponent("EditGuildHeadGameObject");
            HeroObj.gameObject.GetComponent<EditGuildHeadGameObject>().ShowAll(i);
            // Copied once per build, so isCreateGuild must be set before Start or ShowAll runs for
            // the cells to get it.
            HeroObj.gameObject.GetComponent<EditGuildHeadGameObject>().isCreateGuild = isCreateGuild;
        }
    }

    public void OnClose()
    {
        // In create mode the picker is hidden, not closed as a layer.
        if (isCreateGuild)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameManager.uiController.closeThirdLayer();
        }
    }
}
