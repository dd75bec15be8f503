/*
 * Main screen holding button references. On start it attaches a FunctionController. showBag opens
 * the bag page on the second layer, and showMineralsPage stops the hero walking before creating
 * the minerals page.
 */
using UnityEngine;

/// <summary>
/// 主界面类
/// </summary>
public class MainPage : MonoBehaviour {

    public UIButton btnCopy;
    public UIButton btnCompetition;
    public UIButton btnBattle;
    public UIButton heroList;
	public UIButton VIP;
    public UIButton buySilver;
    public UIButton buyVitality;
	public UIButton btnfightBoss;//打boss
	public UIButton btnmine;//玩矿
	public UIButton btnGuildInstance;//公会副本
	public UIButton btnMelting;//熔炼

	// Use this for initialization
	void Start () {
		gameObject.AddComponent<FunctionController>();
    }

    public void showBag() {
        ManagerFinder.instance.uiController.showSecondLayerPage("bag_3_3");
    }

    /// <summary>
    /// 放逐之森 挖矿界面
    /// </summary>
    public void showMineralsPage() {
        ManagerFinder.instance.hero.stopWalk();
        MineralsPage.creat(ManagerFinder.instance.uiController);
    }
}
