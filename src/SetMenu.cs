/*
 * A settings page that shows the player's profile, progress and guild, toggles music and sound,
 * and redeems codes. ShowAll runs on Start and fills each label from
 * gameManager.dataManager.player. Each toggle flips a flag on MusicManagerController.Instance and
 * swaps which of two child objects is visible. Redeeming posts the entered code, applies the reply
 * to player data, shows any rewards, and clears the input.
 */
using UnityEngine;
using Nortadex.Page;

using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;

public class SetMenu : ManagerFinder
{
    public GameObject heroPictrue;
    public UILabel playerName;
    public UILabel playerID;
    public UILabel playerLevel;
    public UILabel playerExpLB;
    public UILabel haveHero;
    public UILabel heroMaxLevel;

    public UILabel gameNum;
    public UILabel gameDifficulty;

    public UILabel groudId;
    public UILabel ground;

    public UISlider heroExp;

    public GameObject music;
    public GameObject sound;

    public UILabel cdkLB;


    void Start()
    {
        ShowAll();
    }

    public void ShowAll() {
        // The player's head id is looked up in heroInfoDict for the prefix used to load the
        // portrait.
        string headStr = gameManager.heroInfoDict[gameManager.dataManager.player.head].headPrefix;
        // Removes the old portrait first so reopening does not stack them; only the first child is
        // destroyed.
        if (this.heroPictrue.transform.childCount > 0)
        {
            Destroy(this.heroPictrue.transform.GetChild(0).gameObject);
        }
        HeroPictrueShow.ShowHeroPictrue(headStr, this.heroPictrue, true);
        playerName.text = gameManager.dataManager.player.nickname ;
        playerID.text = "" + gameManager.dataManager.player.playerId;
        playerLevel.text = gameManager.dataManager.player.level+"级";
        haveHero.text = "" + gameManager.dataManager.playerHeros.Count;
        // The hero level cap shown is the player's own level.
        heroMaxLevel.text = "上限" + gameManager.dataManager.player.level+"级";

        // A guild id of 0 means no guild, shown as 无 ("none").
        if (gameManager.dataManager.player.guildId == 0) groudId.text = "无";
        else groudId.text = gameManager.dataManager.player.guildId + "";
        ground.text = gameManager.dataManager.player.guildName;
        gameNum.text = "" + gameManager.dataManager.player.chap;
        playerExpLB.text = gameManager.dataManager.player.exp + " / " + gameManager.dataManager.player.expUpgrade;
        // Both values are cast to float to avoid integer division; 30 / 120 gives 0.25 here, where
        // int division would give 0.
        heroExp.value = (float)gameManager.dataManager.player.exp / (float)gameManager.dataManager.player.expUpgrade;

        // Difficulty 1, 2 and 3 show as easy, medium and hard; any other value leaves the label
        // unchanged.
        if (gameManager.dataManager.player.diff == 1) gameDifficulty.text = "容易";
        else if(gameManager.dataManager.player.diff == 2)gameDifficulty.text = "中等";
        else if(gameManager.dataManager.player.diff == 3)gameDifficulty.text = "困难";

        // Child 0 is shown when the sound is off and child 1 when it is on; setSound and setMusic
        // keep the same pairing.
        if (MusicManagerController.Instance.enableSound)
        {
            sound.transform.GetChild(0).gameObject.SetActive(false);
            sound.transform.GetChild(1).gameObject.SetActive(true);
        }
        else {
            sound.transform.GetChild(0).gameObject.SetActive(true);
            sound.transform.GetChild(1).gameObject.SetActive(false);
        }

        if (MusicManagerController.Instance.enableMusic)
        {
            music.transform.GetChild(0).gameObject.SetActive(false);
            music.transform.GetChild(1).gameObject.SetActive(true);
        }
        else {
            music.transform.GetChild(0).gameObject.SetActive(true);
            music.transform.GetChild(1).gameObject.SetActive(false);
        }
         
    }


    public void OnClickEditHead()
    {
        GameObject editHead = gameManager.uiController.showThirdLayerPage("editPlayerHead_5_10");
        // The edit-head page is refreshed right after it opens.
        editHead.GetComponent<EditPlayerHead>().ShowAll();
    }

    public void OnClickEditNickName()
    {
        GameObject play = gameManager.uiController.showThirdLayerPage("EditNickName_5_9_1");
    }

    public void OnClose()
    {
        gameManager.uiController.closeSecondLayer();
        // Pending UI event hints run after the layer closes.
        gameManager.uiController.excuteUIEventHint();
    }

    public void setMusic() {
        // The flag is flipped first, then the icons are drawn from its new value.
        MusicManagerController.Instance.enableMusic = !MusicManagerController.Instance.enableMusic;
        if (MusicManagerController.Instance.enableMusic)
        {
            music.transform.GetChild(0).gameObject.SetActive(false);
            music.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            music.transform.GetChild(0).gameObject.SetActive(true);
            music.transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    public void setSound()
    {
        MusicManagerController.Instance.enableSound = !MusicManagerController.Instance.enableSound;
        if (MusicManagerController.Instance.enableSound)
        {
            sound.transform.GetChild(0).gameObject.SetActive(false);
            sound.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            sound.transform.GetChild(0).gameObject.SetActive(true);
            sound.transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    //退出游戏
    public void OutGame() {
        SystemManagerController.instance.showExitDialog();
    }

    //返回登陆界面
    public void backLogin() {
        SystemManagerController.instance.logout();
    }

    public void OnExchangeCDK()
    {
        string s = cdkLB.text;
        // Empty input sends nothing; whitespace-only input is still sent.
        if (string.IsNullOrEmpty(s)) return;

        ExchangeCdkeyPostData silvPostData = new ExchangeCdkeyPostData();
        silvPostData.playerId = gameManager.dataManager.player.playerId + "";
        // The code is read from the label again; it holds the same text as s here.
        silvPostData.cdkeynum = cdkLB.text;
        StartCoroutine(HttpHelper.exchangeCdkey(this, silvPostData, exchangeCdkeyFromWWW));

    }

    private void exchangeCdkeyFromWWW(ExchangeCdkeyReturnData returnData)
    {
        UpdatePlayer updatePlayer = new UpdatePlayer();
        // Player data is updated before any rewards are shown.
        updatePlayer.UpdateData(returnData.data);
        // The rewards popup appears only when the rewards list is non-empty.
        if (returnData.data.changeInfo.rewards != null && returnData.data.changeInfo.rewards.Count > 0)
        {
            RewardsShowInBG.ShowAllRewardS(returnData.data.changeInfo, gameManager, null);
        }
        // Both the label and the UIInput value are cleared, because the input keeps its value
        // apart from the label text.
        cdkLB.text = "";
        cdkLB.GetComponent<UIInput>().value = "";
    }
}
