using UnityEngine;
/// <summary>
/// 行动 基类
/// </summary>
public class Action : MonoBehaviour
{
    /// <summary>
    /// Base for per-frame actions; disabling the component stops Update while the instance stays
    /// attached.
    /// </summary>
    public delegate void EventActionFinsih(Action action);
    protected EventActionFinsih eventActionFinsih;
    protected bool isAction;

    /// <summary>
    /// 暂停
    /// </summary>
    public void puase()
    {
        this.enabled = false;
        this.isAction = false;
    }
    /// <summary>
    /// 恢复
    /// </summary>
    public void resume()
    {
        this.enabled = true;
        this.isAction = true;
    }
    /// <summary>
    /// 停止
    /// </summary>
    public void stop()
    {
        // Removes the component without raising the finish callback.
        Destroy(this);
    }
    /// <summary>
    /// 完成
    /// </summary>
    public void finish()
    {
        this.isAction = false;
        this.enabled = false;
        // The callback may start the next action, so state is cleared before it is called.
        if (this.eventActionFinsih != null)
        {
            this.eventActionFinsih(this);
        }
    }
}
