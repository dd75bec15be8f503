/*
 * Declares the chat request and reply types: route strings for the chat controller actions,
 * post-data classes that carry player id, message text, the time cursor lt and, per subclass, a
 * guild or counterpart id, and the reply wrappers. Chat.cs fills ChatSendWorldPostData and its two
 * subclasses for both polling and sending, and gets ChatReturnData in every handler.
 */
using System;
using System.Collections.Generic;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.Http
{
    /// <summary>
    /// Relative action paths, all under ChatController.
    /// </summary>
    public class ChatConstant
    {

        public static readonly String getWorldChat = "ChatController/getWorldChat";

        public static readonly String getGuildChat = "ChatController/guildChat";

        public static readonly String shareFightRecord = "ChatController/shareFightRecord";

        public static readonly String privateChat = "ChatController/privateChat";

        public static readonly String joinBlacklist = "ChatController/joinBlacklist";

        public static readonly String showBlacklist = "ChatController/showBlacklist";

        public static readonly String removeBlacklist = "ChatController/removeBlacklist";
    }

    public class ChatGetWordReturnData : ReturnBaseData
    {
        public String lastTime { get; set; }

        /**
        *  消息列表
        */
        public List<Msg> msgList { get; set; }
    }

    public class ChatGetWordReturnResult : ReturnBaseData
    {
        public ChatGetWordReturnData data { get; set; }
    }

    /// <summary>
    /// Also the base of the guild and private post types; msg is empty when Chat only polls, and lt
    /// carries the cursor of the tab.
    /// </summary>
    public class ChatSendWorldPostData : PostBaseData
    {
        /**
         * 玩家ID
         */
        public String playerId { get; set; }

        /**
         * 消息
         */
        public String msg { get; set; }


        /**
         * 最近时间
         */
        public String lt { get; set; }


    }

    /// <summary>
    /// guildId is a public field, not a property like the inherited members.
    /// </summary>
    public class ChatSendGuildPostData : ChatSendWorldPostData
    {
        /**
         * 工会的Id
         */
        public String guildId;

    }

    public class ChatPrivatePostData : ChatSendWorldPostData
    {
        /**
         * 对方玩家ID
         */
        public String oopPlayerId;

    }

    public class ShareFightPostData : PostBaseData
    {
        /**
         * 玩家ID
         */
        public String playerId { get; set; }

        public String recordId { get; set; }

        public String fightType { get; set; }

    }

    /// <summary>
    /// Chat fills only playerId when it lists the blacklist.
    /// </summary>
    public class BlackListPostData : PostBaseData
    {
        /**
         * 玩家ID
         */
        public String playerId { get; set; }

        /**
         * 黑名单玩家ID
         */
        public String blackId { get; set; }


    }

    /// <summary>
    /// Reply type passed to every Chat handler; Chat reads msgList and lastTime from its data as
    /// well as blacklist.
    /// </summary>
    public class ChatReturnData : ReturnBaseData
    {
        public ChatRData data { get; set; }
    }

    public class ChatRData : BaseData
    {
        public List<Player> blacklist { get; set; }
    }

}
