/*
 * Upgrade dialog for one guild skill. It shows the current and next level, the experience cost and
 * the guild's experience, and it disables the button when the guild cannot pay. Confirming opens a
 * ConfirmUpGuildSkillLevel popup with the skill type. Closing reloads the skill data and passes
 * the reply to the guildSkills page.
 */
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;

public class GuildSkillUpInfoPage : ManagerFinder
{
    public UILabel levelLB;
    public UILabel nextLevelLB;

    public UILabel infoLB;
    
    public UILabel nextInfoLB;

    public UILabel needExpLB;
    public UILabel currExpLB;

    public UISprite head;
    public UIButton upBtn;
    
    GuildSkillData my_guildSkillData;

    private int needExp;
    private int currGuildExp;

    public void ShowAll(GuildSkillData guildSkillData, int currGuildExp)
    {
        my_guildSkillData = guildSkillData;
        infoLB.text = my_guildSkillData.desc;
        levelLB.text = my_guildSkillData.level + "";
        nextLevelLB.text = (my_guildSkillData.level.Value + 1) + "";
        head.spriteName = my_guildSkillData.head;
        // This replaces the description set a few lines above with the name followed by the level
        // percent.
        infoLB.text = my_guildSkillData.name + "" + my_guildSkillData.level + "%";
        nextInfoLB.text = my_guildSkillData.name + "" + (my_guildSkillData.level.Value + 1) + "%";
        // The cost grows linearly with level: a level 2 skill costs (2+1)*10000 = 30000
        // experience.
        needExp = (my_guildSkillData.level.Value + 1) * 10000;
        needExpLB.text = "X" + needExp ;
        currExpLB.text =  "X" +currGuildExp ;

        this.currGuildExp = currGuildExp;
        // Example: 25000 experience against a cost of 30000 disables the button.
        if (currGuildExp < needExp)
        {
            upBtn.isEnabled = false;
        }
    }

    public void OnClose()
    {
        Player player = gameManager.dataManager.player;
        GuildSkillPostData postData = new GuildSkillPostData();
        postData.playerId = player.playerId + "";
        postData.guildId = player.guildId + "";
        StartCoroutine(HttpHelper.loadGuildSkill(this, postData, loadGuildSkillFromWWW));
    }

    public void OnClick_Up()
    {
        // Same comparison as in ShowAll; when experience is short, the click does nothing.
        if (currGuildExp >= needExp)
        {
            UnityEngine.GameObject obj = gameManager.uiController.showPopup("Prefabs/page/ConfirmRecruit");
            // needExpLB.text already begins with "X", so the prompt reuses the cost exactly as it
            // is displayed.
            string titleNotice = "是否确定花费" + needExpLB.text + "点公会经验升级技能";
            // The confirm component is added to the popup at runtime and then looked up to receive
            // the prompt text and skill type.
            obj.AddComponent("ConfirmUpGuildSkillLevel");
            obj.GetComponent<ConfirmUpGuildSkillLevel>().ShowAll(titleNotice, my_guildSkillData.type);
        }
    }

    void loadGuildSkillFromWWW(GuildReturnData returnData)
    {
        // Opening the guildSkills page and refilling it from this reply shows the skill levels as
        // the server now reports them.
        UnityEngine.GameObject guildSkills = gameManager.uiController.showThirdLayerPage("guildSkills");
        guildSkills.GetComponent<GuildSkillsPage>().loadGuildSkillFromWWW(returnData);
    }
}
