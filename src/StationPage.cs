/*
 * Lets the player travel between relay stations. setOpenStationData enables the buttons of opened
 * stations. Clicking a station offers a 1000 silver trip, and confirming sends a useStation
 * message, closes the panel and fades into the station's map through changeScreen.
 */
using UnityEngine;
using System.Collections.Generic;
using mmvc.manager;
using Nortadex.Map;
using Nortadex.Util;

/// <summary>
/// 驿站面板
/// </summary>
public class StationPage : ManagerFinder
{
    /// <summary>
    /// 全部站点的按钮
    /// </summary>
    private Dictionary<string, UIButton> stationButtons;
    /// <summary>
    /// 设置可用站点
    /// </summary>
    /// <param name="opens"></param>
    public void setOpenStationData(string[] opens)
    {
        // Built once from the child buttons. A button named x-12 is keyed by 12, and every keyed
        // button starts disabled. Later calls only enable buttons, never disable them, and two
        // buttons with the same key make Add throw.
        if (stationButtons == null)
        {
            stationButtons = new Dictionary<string, UIButton>();
            UIButton[] buttons = GetComponentsInChildren<UIButton>();
            for(int i = 0; buttons != null && i < buttons.Length; i++)
            {
                UIButton button = buttons[i];
                string[] tmp = button.gameObject.name.Split('-');
                if(tmp != null && tmp.Length > 1)
                {
                    stationButtons.Add(tmp[1],button);
                    button.isEnabled = false;
                }
            }
        }
        if(opens != null)
        {
            for(int i = 0; i < opens.Length; i++)
            {
                string open = opens[i];
                if(stationButtons.ContainsKey(open))
                {
                    stationButtons[open].isEnabled = true;
                }else
                {
                    // Ids that have no matching button are only logged.
                    Debug.LogWarning("setOpenStationData opens s=" + open);
                }
            }
        }
    }
    /// <summary>
    /// UI事件 点击站点
    /// </summary>
    /// <param name="obj"></param>
    public void clickStationObject(GameObject obj)
    {
        string[] ss = obj.name.Split('-');
        string sid = ss[1];
        // The first map entry whose yzId matches the id in the button name gets the dialog. With
        // no match, nothing happens.
        foreach (Size ms in gameManager.mapSizeDic.Values)
        {
            if (!string.IsNullOrEmpty(ms.yzId) && ms.yzId == sid)
            {
                CommonDialog.showDialog("是否要花费 [ff4400]银币1000[-] 飞往 [ff4400]" + ms.name + "[-] ？", new CommonDialog.Button[]
                {
                    new CommonDialog.Button("确定", (data) => {
                        // Silver is checked when confirm is pressed, not when the dialog opens.
                        // Below 1000, only a tip is shown.
                        if(dataManager.player.silver < 1000)
                        {
                            CommonDialog.showTipDialog("[ff4400]银币1000[-]不足");
                            return;
                        }
                        Message m = new Message("PlayerRpgController/useStation");
                        m.putData("playerId", dataManager.player.playerId + "");
                        NetManager.instance.sendMessage(m);
                        close();
                        changeScreen((Size)data);
                    }, ms),
                    new CommonDialog.Button("取消", null, null),
                });
                return;
            }
        }
    }
    public void changeScreen(Size ms)
    {
        // Fades the dark overlay from 0 to 1 over one second. At full dark the old map is freed
        // and the station's map is loaded at yzPos with the hero's current direction. The finish
        // handler is then cleared so the reverse fade does not run it again.
        TweenAlpha ta = TweenAlpha.Begin(gameManager.dark.gameObject, 1, 1);
        ta.from = 0;
        ta.onFinished.Add(new EventDelegate(delegate() {
            gameManager.grand.destroyPrevMap();//释放内存
            gameManager.grand.initMapWithTag(ms.yzHouse, new Point(ms.yzPos), gameManager.hero.dir);
            ta.onFinished.Clear();
            ta.PlayReverse();
        }));
    }
    /// <summary>
    /// 关闭面板
    /// </summary>
    public void close()
    {
        Destroy(gameObject);
    }
}
