/*
 * Shows one guild skill tile and decides whether it can be upgraded. ShowAll caches the skill, the
 * guild's current experience, the skill level and the player's guild role. OnClick_upLevel checks
 * the level cap, then the role, then the open flag, and only then opens the third-layer upgrade
 * page with the same skill and experience.
 */
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;

public class GuildSkillGameObject : ManagerFinder
{
    public UILabel nameLB;
    public UILabel levelLB;
    public UILabel infoLB;
    public UILabel infoNumLB;
    public UILabel openNeedLB;
    
    public UISprite head;
    
    public UIButton upBtn;
    public UILabel upBtnLB;

    GuildSkillData my_guildSkillData;
    /// <summary>
    /// level and role stay 0 when the data leaves them null, and a role of 0 blocks upgrading.
    /// </summary>
    private int level = 0;
    private int role = 0;
    /// <summary>
    /// A skill at level 5 or higher gets the cap prompt instead of the upgrade page.
    /// </summary>
    private int maxLevel = 5;

    private int currGuildExp;
    
    public void ShowAll(GuildSkillData guildSkillData, int guildExp)
    {
        this.my_guildSkillData = guildSkillData;
        this.currGuildExp = guildExp;
        nameLB.text = my_guildSkillData.name;
        head.spriteName = my_guildSkillData.head;
        infoLB.text = my_guildSkillData.desc;
        // The bonus percent equals the level, so a level 3 skill shows +3%.
        infoNumLB.text = "+" + my_guildSkillData.level + "%";
        if (my_guildSkillData.level.HasValue)
        {
            levelLB.text = my_guildSkillData.level + "";
            level = my_guildSkillData.level.Value;
        }

        if (gameManager.uiController.dataManager.player.guildRole.HasValue)
        {
            role = gameManager.uiController.dataManager.player.guildRole.Value;
        }

        if (my_guildSkillData.isOpen.HasValue)
        {
            // Only an explicit 0 marks the skill as closed: the button is disabled and the
            // description and level are replaced by limitDesc. A null isOpen leaves the tile
            // showing as an open skill.
            if (my_guildSkillData.isOpen == 0)
            {
                upBtn.isEnabled = false;
                upBtnLB.text = "未开启";
                infoLB.gameObject.SetActive(false);
                levelLB.gameObject.SetActive(false);
                openNeedLB.gameObject.SetActive(true);
                openNeedLB.text= my_guildSkillData.limitDesc;
            }
        }
    }

    public void OnClick_upLevel()
    {
        // Because of the check order, a maxed skill shows the cap prompt even to a player without
        // rank. A role of 0 or below counts as lacking permission.
        if (level >= maxLevel)
        {
            CommonMethod.ShowPrompt("公会技能已达到上限，不可再升级");
        }
        else if (role <= 0)
        {
            CommonMethod.ShowPrompt("公会会长和长老方可升级公会技能");
        }
        else
        {
            // Only an isOpen value of 1 opens the upgrade page; any other value shows the not-open
            // prompt.
            if (my_guildSkillData.isOpen.Value == 1)
            {
                UnityEngine.GameObject obj =gameManager.uiController.showThirdLayerPage("guildSkillsUpInfo");
                obj.GetComponent<GuildSkillUpInfoPage>().ShowAll(my_guildSkillData, currGuildExp);
            }
            else
            {
                CommonMethod.ShowPrompt("技能未开启");
            }
        }
    }
}
