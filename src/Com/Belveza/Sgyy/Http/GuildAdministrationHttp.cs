/*
 * Holds the request paths, request forms and response shape used by the guild management calls.
 * Every request class derives from GuildAdministrationPostData, so each form carries the acting
 * player's id and a guild id, and a subclass adds only the fields its own action needs. The pages
 * build one of these forms from the local player data and pass it to an HttpHelper coroutine. The
 * reply arrives as a GuildAdministrationReturnData, whose data member is the guild-specific
 * GuildARData.
 */
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
    /// <summary>
    /// 工会行政 常量
    /// </summary>
    public class GuildAdministrationConstant
    {
        /// <summary>
        /// Paths are relative, controller then action. Every constant here targets
        /// GuildManagementController except quitGuild, which targets GuildController.
        /// </summary>
        public static readonly string modifyGuild = "GuildManagementController/modifyGuild";
        public static readonly string approvalList = "GuildManagementController/approvalList";
        public static readonly string approval = "GuildManagementController/approval";
        public static readonly string readyEditNotice = "GuildManagementController/readyEditNotice";
        public static readonly string editNotice = "GuildManagementController/editNotice";
        public static readonly string editHead = "GuildManagementController/editHead";
        public static readonly string sendGuildEmail = "GuildManagementController/sendGuildEmail";
        public static readonly string dissolution = "GuildManagementController/dissolution";
        public static readonly string appointPresident = "GuildManagementController/appointPresident";
        public static readonly string cancelAppointPresident = "GuildManagementController/cancelAppointPresident";
        public static readonly string transferPresident = "GuildManagementController/transferPresident";
        public static readonly string adviseGuild = "GuildManagementController/adviseGuild";
        public static readonly string playerGuildRanking = "GuildManagementController/playerGuildRanking";
        public static readonly string quitGuild = "GuildController/quitGuild";
    }
    /// <summary>
    /// 工会列表请求类
    /// </summary>
    public class GuildAdministrationPostData : PostBaseData
    {
        /// <summary>
        /// Sent as text: callers build it with playerId + "", so a numeric id 123 goes out as
        /// "123".
        /// </summary>
        public string playerId { get; set; }

        /// <summary>
        /// In most callers this is the local player's own guild; WorshipGameObject instead fills it
        /// from the member it shows.
        /// </summary>
        public string guildId { get; set; }
    }

    /// <summary>
    /// 加入门槛
    /// </summary>
    public class ModifyGuildPostData : GuildAdministrationPostData
    {
        public string limitLevel { get; set; }
        public string isLimit { get; set; }
    }


    /// <summary>
    /// 工会审批请求
    /// </summary>
    public class GuildApprovalPostData : GuildAdministrationPostData
    {
        /// <summary>
        /// The applicant being decided on, while playerId stays the reviewer.
        /// ExamineMembersGameObject sends agree as "1000" for confirm and "2000" for cancel.
        /// </summary>
        public string oopPlayerId { get; set; }
        /// <summary>
        /// 审批状态
        /// </summary>
        public string agree { get; set; }
    }
    /// <summary>
    /// 编辑公告请求
    /// </summary>
    public class GuildEditNoticePostData : GuildAdministrationPostData
    {
        /// <summary>
        /// 公告
        /// </summary>
        public string notice { get; set; }
    }

    /// <summary>
    /// Names a target member in oopPlayerId. The advise and transfer-president confirm pages
    /// receive a filled instance and send it unchanged.
    /// </summary>
    public class GuildSetJobPostData : GuildAdministrationPostData
    {
        public string oopPlayerId { get; set; }
    }

    public class GuildSendEmailPostData : GuildAdministrationPostData
    {
        public string title { get;set;}
        public string content { get; set; }
    }

    /// <summary>
    /// 解散工会请求
    /// </summary>
    public class GuildDissolutionPostData : GuildAdministrationPostData
    {
        /// <summary>
        /// 公会名称
        /// </summary>
        public string guildName { get; set; }
    }

    /// <summary>
    /// 修改公会头像
    /// </summary>
    public class GuildEditHeadPostData : GuildAdministrationPostData
    {
        /// <summary>
        /// 头像标识
        /// </summary>
        public string guildSymbol { get; set; }
    }

    /// <summary>
    /// 工会行政返回数据
    /// </summary>
    public class GuildAdministrationReturnData : ReturnBaseData
    {
        /// <summary>
        /// The new modifier hides the base data member, so code typed as
        /// GuildAdministrationReturnData reads data as GuildARData.
        /// </summary>
        public new GuildARData data { get; set; }
    }

    /// <summary>
    /// Both numeric fields are nullable, so a value the reply leaves out stays null rather than
    /// becoming zero.
    /// </summary>
    public class GuildARData : Com.Belveza.Sgyy.JsonEntity.BaseData
    {
        /// <summary>
        /// 公会
        /// </summary>
        public Com.Belveza.Sgyy.JsonEntity.GuildData myGuild { get; set; }
        /// <summary>
        /// 公会成员列表
        /// </summary>
        public System.Collections.Generic.List<Com.Belveza.Sgyy.JsonEntity.Player> guildApplyList { get; set; }

        public int? type { get; set; }

        /// <summary>
        /// 职位
        /// </summary>
        public string playerRank { get; set; }
        /// <summary>
        /// 公会贡献经验
        /// </summary>
        public int? tributeExp { get; set; }
    }
}
