using UnityEngine;
using Com.Belveza.Sgyy.Fight;
//战斗数据统计界面的英雄数据填充
public class HeroDataWidget : MonoBehaviour
{
    //伤害进度条
	public ProgressBar progressBar;
    //加血显示进度条
	public ProgressBar progressBar_add;

	private ItemPictureWidget itemPictureWidget;
	public Hero hero
	{
		// Every assignment creates another picture under this widget, so the hero is expected to
		// be set only once.
		set
		{
            //英雄头像小图预制体
			GameObject obj = Instantiate(Resources.Load("Prefabs/page/common/itemPicture")) as GameObject;
            //小图预制体的位置和大小
			MyUtil.initOneObject(obj, this.transform.gameObject);
            //获取预制体身上的头像组件
			itemPictureWidget = obj.GetComponent<ItemPictureWidget>();
            //设置数量显示
			itemPictureWidget.SetNumLb(0);
            //进行填充
			itemPictureWidget.ShowAll(value.att.code, ItemPictureWidget.HeadPictureShowType.hero);
		}
	}
    /// <summary>
    /// 对英雄伤害进度条进行显示
    /// </summary>
    /// <param name="v">当前英雄的总伤害</param>
    /// <param name="max">当前队伍中最大的伤害值</param>
	public void setHurtValue(int v, int max)
	{
		// The maximum is passed before the value, which is the order ProgressBar.setValue expects
		// here.
		progressBar.setValue(max, v);
	}
    /// <summary>
    /// 对英雄加血进度条进行显示
    /// </summary>
    /// <param name="v">当前英雄的总加血</param>
    /// <param name="max">当前队伍中最大的加血值</param>
	public void setAddValue(int v, int max)
	{
		// A zero maximum or zero healing hides the bar rather than showing an empty one, and it
		// also keeps a zero maximum out of setValue.
		if(max == 0 || v == 0){
            //如果当前队伍最大加血值或者当前英雄的加血值等于0
			progressBar_add.gameObject.SetActive(false);
		}else{
            //加血slider的Value 与伤害类似
			progressBar_add.setValue(max, v);
		}
	}
}
