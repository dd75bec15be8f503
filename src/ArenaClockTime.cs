/*
 * Counts an opponent card's challenge cooldown down on a label as minutes and seconds. When the
 * clock sits on a button, it also mirrors its running state into Arena.isCooling on the
 * second-layer page. Update lowers the float each frame and showTime redraws it; at zero the
 * button's first text comes back.
 */
using UnityEngine;
/// <summary>
/// UILable初始值为00:00
/// </summary>
public class ArenaClockTime : ManagerFinder {
    public UILabel labelTime;
    UIButton btn;
    //按钮带文字的时候起作用
    private string btnString;
    private float time;
    void Awake()
    {
        btn = GetComponent<UIButton>();
        
        if (btn != null)
        {
            if (labelTime == null)
            {
                labelTime = btn.GetComponentInChildren<UILabel>();
            }

            // The button's starting label text is kept so it can be restored when the countdown
            // ends.
            btnString = btn.GetComponentInChildren<UILabel>().text;
        }

    }
    /// <summary>
    /// 计时器（单位：time//秒）
    /// </summary>
    /// <param name="time"></param>
    public void startTime(int time)
    {

        this.time = time;
        if (time > 0)
        {
            showTime();
            if (btn != null)
            {
                // Only a clock on a button touches Arena, which it finds on the UI controller's
                // second-layer object, so that object must hold the Arena.
                gameManager.uiController.secondLayerObject.GetComponent<Arena>().isCooling = true;
            }
        }
        else
        {
            if (btn != null)
            {
                gameManager.uiController.secondLayerObject.GetComponent<Arena>().isCooling = false;
            }
            if (labelTime != null)
            {
                labelTime.text = btnString;
            }
        }

    }


    void Update()
    {
        if (time > 0)
        {
            time -= Time.deltaTime;
            showTime();
        }
    }

    private void showTime()
    {
        if (time > 0)
        {
            int time = Mathf.CeilToInt(this.time);
            int minute = 0;
            // Minutes are not wrapped into hours: 3725.2 seconds rounds up to 3726 and shows
            // 62:06.
            minute = time / 60;
            time = time % 60;

            if (labelTime != null)
            {
                labelTime.text = (minute < 10 ? "0" + minute : "" + minute) + ":" + (time < 10 ? "0" + time : "" + time);
            }

        }
        else
        {
            if (labelTime != null)
            {
                labelTime.text = btnString;
            }
            if (btn != null)
            {
                gameManager.uiController.secondLayerObject.GetComponent<Arena>().isCooling = false;
            }
        }
    }
}
