/*
 * General countdown for a label and an optional button. While time remains the button is disabled
 * and the label shows mm:ss, or hh:mm:ss when showHour is set. At zero the button's text and
 * enabled state return and onClockTimeEnd fires. startTime sets the seconds and Update subtracts
 * frame time.
 */
using UnityEngine;
using static Com.Belveza.Sgyy.Fight.Util;
/// <summary>
/// UILable初始值为00:00
/// </summary>
public class ClockTime : MonoBehaviour {
	public delegate_void onClockTimeEnd;

    public bool showHour = false;
    
    public UILabel labelTime;
    public UIButton btn;
    //按钮带文字的时候起作用
    private string btnString;
    private float time;
	void Awake()
    {
        // A button assigned in the Inspector takes priority over one on the same object.
        if (btn == null)
            btn = GetComponent<UIButton>();

        if (btn != null)
        {
            if (labelTime == null)
            {
                labelTime = btn.GetComponentInChildren<UILabel>();
            }
            // With no child label, btnString stays null and the label text is left alone when the
            // countdown ends.
            if (btn.GetComponentInChildren<UILabel>() != null)
                btnString = btn.GetComponentInChildren<UILabel>().text;
        }

	}
	/// <summary>
	/// 计时器（单位：time/s秒）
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
                btn.enabled = false;
            }
        }
        else
        {
            if (labelTime != null && btnString != null)
            {
                labelTime.text = btnString;
            }
            if (btn != null)
            {
                btn.enabled = true;
            }
            if (onClockTimeEnd != null)
            {
				// The end callback also runs when startTime is given zero or less, with no
				// countdown at all.
				onClockTimeEnd ();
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
        if(time > 0)
        {   
            int time = Mathf.CeilToInt(this.time);
            int hour = 0;
            int minute = 0;
            minute = time / 60;
            // Hours are split off only from 60 minutes up. 3725.2 seconds rounds up to 3726, which
            // is 1 h 2 min 6 s and shows 01:02:06. Without showHour it shows 02:06, because the
            // hours are dropped.
            if (minute >= 60)
            {
                hour = minute / 60;
                minute = minute % 60;
            }
            time = time % 60;

            if (labelTime != null)
            {
                if (showHour)
                {
                    labelTime.text = (hour < 10 ? "0" + hour : "" + hour) + ":" +
                    (minute < 10 ? "0" + minute : "" + minute) + ":" +
                    (time < 10 ? "0" + time : "" + time);
                }
                else
                {
                    labelTime.text = (minute < 10 ? "0" + minute : "" + minute) + ":" + (time < 10 ? "0" + time : "" + time);
                }
            }
           
        }
        else
        {
            if (labelTime != null && btnString != null)
            {
                labelTime.text = btnString;
            }
            if (btn != null)
            {
                btn.enabled = true;
            }
            // Update stops calling showTime once time is not above zero, so this branch runs once
            // per countdown end.
            if (onClockTimeEnd != null)
            {
				onClockTimeEnd ();
            }
        }
    }
}
