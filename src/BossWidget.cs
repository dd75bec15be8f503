/*
 * Shows a world boss's name, level, portrait and troop bar, and plays hit feedback as damage
 * arrives. Assigning bossData fills the labels and the bar, loads the portrait only the first
 * time, and hides every hit popup. onBossHurt then reuses the pooled labels and sprites in
 * round-robin order and subtracts each hit from the stored troop count. The bossData setter must
 * run before onBossHurt, because onBossHurt reads and changes m_bossData.
 */
using Nortadex.Hero;
using Com.Belveza.Sgyy.Fight;
using UnityEngine;
//世界Boss 血量与伤害显示
public class BossWidget : MonoBehaviour
{
    public UISprite[] spriteHurt;
    public UILabel[] labelHurt;
    public ProgressBar progressBar;
    public UILabel labelLevel;
    public UILabel labelName;
    public Transform bossParent;

    private BossData m_bossData;
    /// <summary>
    /// Set once the portrait is loaded, so later bossData assignments update the text and the bar
    /// but keep the first portrait even if heroCode differs.
    /// </summary>
    private bool isSetImage = false;
    /// <summary>
    /// Next slot to use in labelHurt; it wraps to 0 after the last entry, so with three labels the
    /// fourth hit reuses label 0 and restarts its tween.
    /// </summary>
    private int labelHurtIndex;
    private int spriteHurtIndex;
    //获取Boss数据源
    public BossData bossData
    {
        set
        {
            m_bossData = value;
            labelName.text = m_bossData.heroName;
            if (!isSetImage)
                setHeroImage();
            labelLevel.text = "lv." + m_bossData.heroLevel;
            progressBar.setValue(m_bossData.maxTroopsNumber, m_bossData.troopsNumber);
            clear();
        }
    }

    private void setHeroImage()
    {
        GameManagerController gameManager = ManagerFinder.instance;
        GameObject obj = ResourceLoader.Load(ConstantController.HERO, m_bossData.heroCode) as GameObject;
        UISprite component = obj.GetComponent<UISprite>();
        component.pivot = UIWidget.Pivot.Center;
        component.spriteName = gameManager.heroInfoDict[m_bossData.heroCode].cardPrefix;
        component.MakePixelPerfect();
        component.depth = 2;

        MyUtil.initOneObject(obj, bossParent.gameObject);
        // The sprite is centred, so raising it by half its height puts its bottom edge on the
        // parent origin; a height of 300 gives y = 150.
        obj.transform.localPosition = new Vector3(0, component.height / 2, 0);
        isSetImage = true;
    }

    private void clear()
    {
        foreach (UILabel label in labelHurt)
        {
            label.gameObject.SetActive(false);
        }
        foreach (UISprite sprite in spriteHurt)
        {
            sprite.gameObject.SetActive(false);
        }

        labelHurtIndex = 0;
        spriteHurtIndex = 0;
    }
    //Boss受伤
    public void onBossHurt(int hurt)
    {
        GameObject labobj = labelHurt[labelHurtIndex].gameObject;
        labelHurt[labelHurtIndex].text = "" + hurt;
        labobj.SetActive(true);
        TweenPosition tp = TweenPosition.Begin(labobj, 1f, new Vector3(0, 360, 0));
        // Setting from after Begin makes the label rise from y 160 to y 360 over one second.
        tp.from = new Vector3(0, 160, 0);

        // The callback clears the finish list before hiding the label, so handlers don't pile up
        // on this label's tween each time the slot is reused.
        tp.onFinished.Add(new EventDelegate(delegate()
        {
            tp.onFinished.Clear();
            labobj.SetActive(false);
        }));
        labelHurtIndex++;
        if (labelHurtIndex >= labelHurt.Length)
            labelHurtIndex = 0;

        GameObject spriobj = spriteHurt[spriteHurtIndex].gameObject;
        spriobj.SetActive(true);
        ActionDelayTime t = ActionDelayTime.creat(spriobj, 0.25f, () => { spriobj.SetActive(false); });


        spriteHurtIndex++;
        if (spriteHurtIndex >= spriteHurt.Length)
            spriteHurtIndex = 0;
        //设置当前兵力数量
        m_bossData.troopsNumber -= hurt;
        // The hit is subtracted from the shared BossData object, so the next bossData assignment
        // replaces this running total with the new object's troopsNumber.
        progressBar.setValue(m_bossData.maxTroopsNumber, m_bossData.troopsNumber, 0.5f);
    }
}
