/*
 * Lists the guild's skills and their combined level. ShowAll requests the skill data, and
 * loadGuildSkillFromWWW rebuilds the grid with one GuildSkillGameObject per dictionary entry while
 * summing the levels. The upgrade dialog also calls loadGuildSkillFromWWW when it closes. The
 * level total is also shown as the total bonus percent.
 */
using System;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;

public class GuildSkillsPage: ManagerFinder
{
    public UnityEngine.GameObject scrollView;
    
    UnityEngine.GameObject skillGrid;

    public UILabel skillLevelLB;
    public UILabel currAbilityLB;

    private int allLevel;


    public void ShowAll()
    {
        var player = gameManager.dataManager.player;
        GuildSkillPostData post = new GuildSkillPostData();
        post.playerId = player.playerId+"";
        post.guildId = player.guildId + "";
        StartCoroutine(HttpHelper.loadGuildSkill(this, post, loadGuildSkillFromWWW));
    }
    
    public void loadGuildSkillFromWWW(GuildReturnData returnData)
    {
        // A null guildSkill leaves the current grid and totals unchanged.
        if (returnData.data.guildSkill != null)
        {
            deleteAllSkills();
            allLevel = 0;
            skillGrid = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/page/guild/gridGuild")) as UnityEngine.GameObject;
            MyUtil.initOneObject(skillGrid, scrollView);
            foreach (var skill in returnData.data.guildSkill)
            {
                Com.Belveza.Sgyy.JsonEntity.GuildSkillData oneSkill = skill.Value;
                UnityEngine.GameObject guildSkillGameObject = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/page/guild/guildSkillGameObject")) as UnityEngine.GameObject;
                MyUtil.initOneObject(guildSkillGameObject,skillGrid);
                // Every tile gets the same guild experience, which is 0 when myGuild or its
                // currentExp is missing.
                int guildExp = 0;
                if (returnData.data.myGuild != null)
                {
                    Com.Belveza.Sgyy.JsonEntity.GuildData myGuild = returnData.data.myGuild;
                    if(myGuild.currentExp.HasValue){
                        guildExp = myGuild.currentExp.Value;
                    }
                }
                guildSkillGameObject.GetComponent<GuildSkillGameObject>().ShowAll(oneSkill,guildExp);

                if (oneSkill.level.HasValue)
                {
                    // allLevel is reset before each load, so a reload does not add onto the
                    // earlier total.
                    allLevel += oneSkill.level.Value;
                }

            }
            
            // Called once after the loop so the layout covers every tile.
            CommonMethod.RefreshGridArrangement(skillGrid, 4);

            // Example: skills at levels 2, 3 and 0 give a total of 5, shown as both the level and
            // 5%.
            skillLevelLB.text = " " + allLevel + "级";
            currAbilityLB.text = " " + allLevel + "%";
        }
    }

    /// <summary>
    /// Destroying the grid also removes every skill tile inside it.
    /// </summary>
    public void deleteAllSkills(){
        if (skillGrid!=null)
        {
            UnityEngine.Object.Destroy(skillGrid);
        }
    }

    public void OnClose()
    {
        gameManager.uiController.closeThirdLayer();
    }
    
}
