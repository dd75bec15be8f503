using UnityEngine;
using mmvc.manager;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Fight;
using Com.Belveza.Sgyy.Init;

/// <summary>
/// Strategy info.
/// </summary>
public class StrategyInfo : ManagerFinder {
    /// <summary>
    /// The skill heads.
    /// </summary>
    public GameObject[] skillHeads;
    /// <summary>
    /// The skill names.
    /// </summary>
    public UILabel[] skillNames;
    /// <summary>
    /// The skill info.
    /// </summary>
    public UILabel[] skillInfo;
    /// <summary>
    /// The open condition.
    /// </summary>
    public UILabel[] openCondition;
    /// <summary>
    /// The big kill.
    /// </summary>
    public UILabel bigKill;

    /// <summary>
    /// The hero code.
    /// </summary>
    private string heroCode;
    /// <summary>
    /// Shows all.
    /// </summary>
    /// <param name="p">P.</param>
    public void ShowAll(PlayerHero p)
    {
        this.heroCode = p.heroCode;
        // Skills are split on "|"; the first is the ultimate and sets the rage cost.
        string[] skills = p.skills.Split('|');
        for (int i = 0; i < skills.Length; i++)
        {
            string skill = skills[i];
            SkillData sd = DataManager.instance.skillList[skill];
            // The level is the last character of the skill code, so only 0 to 9 parse.
            int level = int.Parse(skill.Substring(skill.Length - 1));
            this.skillNames[i].text = sd.skillName + "  LV" + level;
            this.skillInfo[i].text = sd.intro;

            //计算大招
            if (i == 0)
            {
                this.bigKill.text = sd.usePoint + "怒气";
            }
            GameObject head=UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
            MyUtil.initOneObject(head, this.skillHeads[i]);
            AllHeadWidget headWidget = head.GetComponent<AllHeadWidget>();
            headWidget.ShowHead(skill, ItemPictureWidget.HeadPictureShowType.skill, ItemPictureWidget.HeadNumType.Level, level);
            if (i > 0)
            {
                // Slot i unlocks at hero level 5·2^i: slot 1 needs 10, slot 2 needs 20.
                if (this.gameManager.dataManager.playerHeros[this.heroCode].heroLevel < 5 * (1 << i))
                {
                    headWidget.thisHead.GetComponent<ItemPictureWidget>().ShowHeadMask();
                    headWidget.thisHead.GetComponent<ItemPictureWidget>().SetNumLb(0);
                    // openCondition is indexed from the second skill, hence i - 1.
                    this.openCondition[i - 1].gameObject.SetActive(true);
                }
            }
           
        }
    }

    /// <summary>
    /// Raises the close event.
    /// </summary>
    public void OnClose()
    {
        // Returns to the hero info view only after ShowAll has set a hero.
        if (this.heroCode != null)
        {
            CommonMethod.ShowHeroInfo(this.heroCode);
        }
    }
}
