/*
 * Top bar that fills the player labels once, in Start. Silver and gold are shortened with a w
 * suffix in units of 10000, while the nickname, level and task points are copied as they are.
 * Vitality is wrapped in an NGUI colour tag when it is 500 or more.
 */
using UnityEngine;
/// <summary>
/// 上方展示用户信息界面
/// </summary>
public class TopPanel : ManagerFinder {

    public UILabel lbSilver;
    public UILabel lbNickname;
    public UILabel lbLevel;
    public UILabel lbTaskLp;
    public UILabel lbVitality;
    public UILabel lbGold;
    public GameObject playerPictrue;

	public GameObject[] topPanelGameObjects;

    public UIButton[] bugs;
    void Start()
    {
        lbSilver.text = gameManager.dataManager.player.silver + "";

        // At 1000000 or more, integer division drops the remainder, so 1234567 shows as 123w. From
        // 10000 up, the float path keeps the fraction, so 15000 passes 1.5 to
        // getFormatFloatString.
        if (gameManager.dataManager.player.silver >= 1000000) {
            lbSilver.text = int.Parse(lbSilver.text) / 10000 + "w";
        } else if (gameManager.dataManager.player.silver >= 10000) {
            float silverF = float.Parse(lbSilver.text) / 10000;
            lbSilver.text = MyUtil.getFormatFloatString(silverF) + "w";
        }
        lbNickname.text = gameManager.dataManager.player.nickname;
        lbLevel.text = "" + gameManager.dataManager.player.level;
        lbTaskLp.text = "" + gameManager.dataManager.player.taskPoint;
        lbGold.text = "" + gameManager.dataManager.player.gold;
        if (gameManager.dataManager.player.gold >= 1000000) {
            lbGold.text = int.Parse(lbGold.text) / 10000 + "w";
        } else if (gameManager.dataManager.player.gold >= 10000) {
            float silverF = float.Parse(lbGold.text) / 10000;
            lbGold.text = MyUtil.getFormatFloatString(silverF) + "w";
        }
        if (gameManager.dataManager.player.vitality >= 500) {
            lbVitality.text = "[fff960]" + gameManager.dataManager.player.vitality + "[-]";
        } else {
            lbVitality.text = "" + gameManager.dataManager.player.vitality + "";
        }
    }
}
