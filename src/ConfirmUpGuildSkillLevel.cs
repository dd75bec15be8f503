/*
 * A confirm dialog that raises one guild skill. ShowAll stores the skill type and wires the
 * Confirm button. The confirm handler posts the player, guild and skill, and the reply closes the
 * dialog and redraws the guild skills page.
 */
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;

public class ConfirmUpGuildSkillLevel : ConfirmFather {
    string skillType;
    public void ShowAll(string str, string skillType)
    {
        // The base ShowAll runs first, and then the click handler and skillType are attached, so
        // skillType must be set before Confirm is pressed.
        ShowAll(str);
        EventDelegate myEvent = new EventDelegate(this, "OnClickConfirm");
        Confirm.onClick.Add(myEvent);
        this.skillType = skillType;
    }
    
    //点击确定按钮后执行的方法
    public void OnClickConfirm()
    {
        Player myPlayer = gameManager.dataManager.player;
        GuildSkillPostData loadGuildsPostData = new GuildSkillPostData();
        loadGuildsPostData.playerId = myPlayer.playerId + "";
        loadGuildsPostData.guildId = myPlayer.guildId + "";
        loadGuildsPostData.skillType = skillType;
        StartCoroutine(HttpHelper.goupGuildSkill(this, loadGuildsPostData, goupGuildSkillFromWWW));
    }
    
    private void goupGuildSkillFromWWW(GuildReturnData returnData)
    {
        // The reply data is not read: the dialog closes and the skills page is rebuilt to show the
        // new level.
        OnClose();
        GameObject guildSkills = gameManager.uiController.showThirdLayerPage("guildSkills");
        guildSkills.GetComponent<GuildSkillsPage>().ShowAll();
    }
}
