/*
 * The guild creation form. ShowAll picks a random emblem. OnCick_Make checks the name, the gold
 * and the emblem before posting a create request. A successful reply moves the UI to the has-guild
 * view. ShowHead lets the emblem picker replace the chosen emblem.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;

public class EstablishGuildPage : ManagerFinder {

	public UIInput nameLB;
	private string name;
	public string guildHead;
	public GameObject head;
	
	public void ShowAll()
    {
        // With integer arguments Unity's Random.Range excludes the upper bound, so headNumber is 1
        // to 11, padded as in EditGuildHeadGameObject.
        int headNumber = Random.Range(1, 12);
        if (headNumber < 10)
        {
            guildHead = "gonghui0" + headNumber;
        }
        else
        {
            guildHead = "gonghui" + headNumber;
        }
        HeroPictrueShow.ShowGuildHead(head, guildHead);
	}

	public void OnCick_Make()
    {
		name = nameLB.value;
		// The checks run in order: an empty name shows a prompt, gold under 100 sends the player
		// to the VIP shop, and a missing emblem shows a prompt; only after all three is the
		// request sent.
		if (!string.IsNullOrEmpty(name))
        {
			if (gameManager.dataManager.player.gold >= 100)
            {
				if (!string.IsNullOrEmpty(guildHead))
                {
					CreateGuildPostData loadGuildsPostData = new CreateGuildPostData();
					loadGuildsPostData.playerId = gameManager.dataManager.player.playerId + "";
					loadGuildsPostData.guildName = name;
					loadGuildsPostData.guildSymbol = guildHead;
					StartCoroutine (HttpHelper.createGuild(this, loadGuildsPostData,createGuildFromWWW));
				}
				else
				{
					CommonMethod.ShowPrompt("请选择公会头像");
				}
			}
			else
			{
				CommonMethod.GoToVipShop();
			}
		}
		else
		{
			CommonMethod.ShowPrompt("公会名字不能为空");
		}
	}

	public void createGuildFromWWW(GuildReturnData returnData)
    {
		// The UI switches only when the reply holds a guild; otherwise the form stays open.
		if (returnData.data.myGuild != null)
        {
			gameManager.uiController.HaveGuild();
		}
	}
	
	public void OnCick_editHead()
    {
		gameManager.uiController.secondLayerObject.GetComponent<GuildListPage>().ShowEditHead();
	}

	public void OnClose()
    {
		gameObject.SetActive(false);
	}
	
	public void ShowHead(string guildHead)
    {
		this.guildHead = guildHead;
		HeroPictrueShow.ShowGuildHead(head, guildHead);
	}

	public void JudgeInputLenght()
    {
		// Passes the name field and a limit of 10 to the shared length check.
		CommonMethod.JudgeInputLenght(nameLB,10);
	}
}
