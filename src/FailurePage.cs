using UnityEngine;
using Com.Belveza.Sgyy.Fight;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;

//战斗完结没分分页面
public class FailurePage : FightEndPage
{
    public UIButton share;//分享按钮
    public UILabel fightEndLabel;//提示词
    private bool canAdd = true; //是否可以分享发送
    /// <summary>
    /// Sharing needs both a record id above 0 and a type of 0 or more; the -1 defaults keep
    /// FightAddChat from sending anything until SetAddChatType accepts a record.
    /// </summary>
    private int playerRecordId = -1;//战斗记录id  -1为不可进行分享
    private int fightType = -1; //战斗类型  -1为不可进行分享
    private void Start()
    {   //随机生成一个提示词汇    FIGHTEND_LABEL： 数组
        // Random.Range with int bounds excludes the upper bound, so the index always stays within
        // the tip array.
        int index = Random.Range(0, FixedString.FIGHTEND_LABEL.Length);
        fightEndLabel.text = "提示：" + FixedString.FIGHTEND_LABEL[index];
    }

    public void ShowAll(){
    }

    /// <summary>
    /// 普通战斗战斗完结
    /// </summary>
    public override void OnFightEnd(BaseData rData)
    {
    
    }
    /// <summary>
    /// 竞技场战斗完结
    /// </summary>
    public void OnFightAreanEnd(FightRecord rData)
    {   //如果数据中的战斗id不为null并且大于0    （记录战斗记录类型  战场  竞技场  公会副本  守关）
        // recordId is nullable, so it is checked for a value before it is compared or read.
        if (rData.recordId!=null&&rData.recordId > 0)
        {   //设置分享类型为竞技场类型
            // Type 2 marks an arena record for sharing.
            SetAddChatType(rData.recordId.Value, 2);
        }
    }

    /// <summary>
    /// 守关战斗完结
    /// </summary>
    public void OnFightPassEnd()
    {

    }

    /// <summary>
    /// 公会副本战斗完结
    /// </summary>
    public void OnFightGuildInstanceEnd()
    {
    }
    
    public void OnClose()
    {
		if(canClose){
            base.OnClose();
        }
    }
    /// <summary>
    /// 战斗记录的添加
    /// </summary>
    public void FightAddChat()
    {   //如果不可进行分享 弹出 Tips
        // Only one share is allowed per page. canAdd is cleared only after a share is actually
        // sent, so an early return from the id check leaves sharing possible.
        if (!canAdd)
        {
            GameObject obj = gameManager.uiController.showPopup("Prefabs/page/prompt");
            string str = "已经分享过了";
            obj.GetComponent<PromptShow>().ShowAll(str, true);
            return;
        }
        //如果游戏内战斗类型小于0  战斗记录ID小于等于0   return
        if (fightType < 0 || playerRecordId <= 0)
            return;
        shareFight(playerRecordId,fightType);
        canAdd = false;
    }

    /// <summary>
    /// 设置分享类型
    /// </summary>
    /// <param name="recordId">战斗记录id</param>
    /// <param name="type">战斗类型 竞技场   守关   公会副本</param>
    public void SetAddChatType(int recordId,int type)
    {
        // A record id of 0 or less is ignored, which leaves the button and the sharing state as
        // they were.
        if (recordId > 0)
        {   //分享按钮可用
            share.isEnabled = true;
            fightType = type;
            playerRecordId = recordId;
        }
    }
}
