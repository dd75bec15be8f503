using UnityEngine;

/// <summary>
/// Sidebar buttons map to chat tab indices: 0 world, 1 guild, 2 private, 3 blacklist.
/// </summary>
public class ChatSideBarPage : MonoBehaviour
{

    public Chat chat;

    /// <summary>
    /// 世界频道
    /// </summary>
    public void ShowWordMsg()
    {
        chat.onTabSelect(0);
    }
    /// <summary>
    /// 公会频道
    /// </summary>
    public void ShowGuildMsg()
    {
        chat.onTabSelect(1);
    }
    /// <summary>
    /// 私聊频道
    /// </summary>
    public void ShowPrivateMsg()
    {
        chat.onTabSelect(2);
    }
    /// <summary>
    /// 黑名单频道
    /// </summary>
    public void ShowBlackList()
    {

        chat.onTabSelect(3);

    }
}
