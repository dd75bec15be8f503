/*
 * Builds the fight statistics page from FightLogic.instance.countFightData(). Team totals go into
 * four labels per side, and one cloned HeroDataWidget row per hero shows damage and healing bars.
 * Bars on both sides are scaled against the largest damage and the largest healing across both
 * teams. creat instantiates the prefab, sets testShow and calls show once; close destroys the
 * page.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Fight;

//战斗统计数据页面
public class FightDataPage : MonoBehaviour
{
    public HeroDataWidget leftHero;//左边队伍hero显示Widget
    public HeroDataWidget rightHero;//右边队伍hero显示Widget
    public GameObject testObject;//一个内部测试用号 无视
    public UILabel label_round;//  战斗回合数Label
	public UILabel []labelLeftCount;
	public UILabel []labelRightCount;
	//内部测试
	private bool testShow;
		
	public void close()
	{
		Destroy(gameObject);
	}
    //展示所有战斗统计数据
	private void show()
	{
        //localy fightlogic 的实例  countfightdata  的方法
        FightCountRecord fData = FightLogic.instance.countFightData();
        if (testShow)
        {//　内部用
            testObject.SetActive(true);
            // A result of 1 reads as a left win; any other value reads as a right win.
            label_round.text = "总回合数："+fData.round +"  "+ (FightLogic.instance.result == 1 ? "左边胜利" : "右边胜利");
        }else
        {
            testObject.SetActive(false);
        }
        //于UI面板中的LabelLeftCount  填充的值  左边的数据
        //左边队伍死亡总数/左边英雄总数
		labelLeftCount[0].text = "" + fData.left.deadCount+"/"+fData.left.heroCount;
        //左边队伍剩余血量
		labelLeftCount[1].text = MyUtil.getFormatFloatString(fData.left.leftHp * 100f / fData.left.hpCount)+"%";
        //左边伤害总数
		labelLeftCount[2].text = ""+fData.left.hurtCount;
		labelLeftCount[3].text = ""+fData.left.addCount;
        //右边的数据  同上
		labelRightCount[0].text = "" + fData.right.deadCount+"/"+fData.right.heroCount;
		// Remaining HP is leftHp × 100 / hpCount, so 300 of 1200 gives 25%. Because the division
		// is in float, an hpCount of 0 yields infinity or NaN instead of throwing.
		labelRightCount[1].text = MyUtil.getFormatFloatString(fData.right.leftHp * 100f / fData.right.hpCount)+"%";
		labelRightCount[2].text = ""+fData.right.hurtCount;
		labelRightCount[3].text = ""+fData.right.addCount;

        //设置每个英雄具体的总伤害 对双方队伍设置最大的伤害和加血量总数，以便于进度条的计算
        int maxhurt = 0;
        // Each hero's array holds damage at index 0 and healing at index 2. Both maxima start at
        // 0, so if no hero heals, maxAdd stays 0 and setAddValue hides every healing bar.
        int maxAdd = 0;
        foreach (int[] v in fData.left.heroHurtCount.Values){
            if(v[0]>maxhurt)
                maxhurt = v[0];
            if(v[2]>maxAdd)
                maxAdd = v[2];
        }
		foreach (int[] v in fData.right.heroHurtCount.Values){
			if(v[0]>maxhurt)
                maxhurt = v[0];
			if(v[2]>maxAdd)
                maxAdd = v[2];
        }
        int index = 0;
        //循环填充每个英雄的详细数据，克隆创建
        foreach (int hid in fData.left.heroHurtCount.Keys){
            HeroDataWidget dataWidget = null;
            GameObject obj = Instantiate(leftHero.gameObject) as GameObject;
            // Each clone is placed 100 units below the template per index, so the third hero sits
            // at the template y − 200.
            MyUtil.initOneObject(obj, leftHero.transform.parent.gameObject,new Vector3(leftHero.transform.localPosition.x,leftHero.transform.localPosition.y - 100 * index,leftHero.transform.localPosition.z));
            dataWidget = obj.GetComponent<HeroDataWidget>();
            obj.transform.localScale = new Vector3(0.8f,0.8f,1f);
            dataWidget.hero = FightLogic.instance.getHero(hid);
            //设置每个英雄造成的伤害和最大的伤害数值
            int v = fData.left.heroHurtCount[hid][0];
            dataWidget.setHurtValue(v, maxhurt);
            dataWidget.setAddValue(fData.left.heroHurtCount[hid][2], maxAdd);
            index++;
        }
        // The template row is hidden after cloning, so only the clones show.
        leftHero.gameObject.SetActive(false);
        index = 0;
        //右边英雄的详细数据
        foreach (int hid in fData.right.heroHurtCount.Keys){
            HeroDataWidget dataWidget = null;
            GameObject obj = Instantiate(rightHero.gameObject) as GameObject;
            MyUtil.initOneObject(obj, rightHero.transform.parent.gameObject, new Vector3(rightHero.transform.localPosition.x, rightHero.transform.localPosition.y - 100 * index, rightHero.transform.localPosition.z));
            obj.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            dataWidget = obj.GetComponent<HeroDataWidget>();
            dataWidget.hero = FightLogic.instance.getHero(hid);
            int v = fData.right.heroHurtCount[hid][0];
            dataWidget.setHurtValue(v, maxhurt);
            dataWidget.setAddValue(fData.right.heroHurtCount[hid][2], maxAdd);
            index++;
        }
        rightHero.gameObject.SetActive(false);
    }

    /// <summary>
    /// 创建一个战斗统计数据页
    /// </summary>
    /// <param name="parent">创建在这个元素下</param>
    /// <param name="testshow">默认为false</param>
    /// <returns>返回创建的obj的组件FightDataPage</returns>
    public static FightDataPage creat(GameObject parent, bool testshow = false)
	{
		GameObject obj = Instantiate(Resources.Load("Prefabs/page/fightDataPage")) as GameObject;
		// show runs right after testShow is set, so the test line's visibility is decided only
		// once.
		MyUtil.initOneObject(obj, parent);
		FightDataPage p = obj.GetComponent<FightDataPage>();
		p.testShow = testshow;
		p.show();
		return p;
	}
}
