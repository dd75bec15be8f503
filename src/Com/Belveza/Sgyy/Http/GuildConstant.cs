/*
 * Defines the request paths and the JSON payload shapes for the guild HTTP calls. Each static
 * string is a relative controller/action path. The request classes form an inheritance chain:
 * every request carries playerId, those deriving from MyGuildPostData add guildId, and leaf
 * classes add fields for one call. GuildReturnData wraps a single GuildRData that holds the fields
 * any guild reply may fill, so each caller reads only the members its own call returns.
 */
using System;

namespace Com.Belveza.Sgyy.Http
{
    public class GuildConstant
    {
        /// <summary>
        /// Every path lies under GuildController except playerInfo, which uses
        /// GuildManagementController.
        /// </summary>
        public static readonly String gotoGuild = "GuildController/gotoGuild";
        public static readonly String guildList = "GuildController/guildList";
        public static readonly String searchGuild = "GuildController/searchGuild";
        public static readonly String myGuild = "GuildController/myGuild";
        public static readonly String joinGuild = "GuildController/joinGuild";
        public static readonly String createGuild = "GuildController/createGuild";
        public static readonly String readyGuildBenefit= "GuildController/readyGuildBenefit";
        public static readonly String guildBenefit = "GuildController/guildBenefit";
        public static readonly String worship = "GuildController/worship";
        public static readonly String playerInfo = "GuildManagementController/playerInfo";
        public static readonly String inviteJoinGuild = "GuildController/inviteJoinGuild";
        public static readonly String worshipReward = "GuildController/worshipReward";
        public static readonly String loadGuildSkill = "GuildController/loadGuildSkill";
        public static readonly String goupGuildSkill = "GuildController/goupGuildSkill";
        
        
    }


    /// <summary>
    /// Root of the request types: the caller's id is sent as a string, which callers build by
    /// appending an empty string to the numeric playerId.
    /// </summary>
    public class GuildPostData : Nortadex.Www.System.PostBaseData
    {
        public String playerId { set; get; }
    }
    
    
    /// <summary>
    /// Adds nothing, so a guild list request sends only playerId.
    /// </summary>
    public class GuildListPostData : GuildPostData{}

    /// <summary>
    /// Base for every request that also names a guild; guildId is a string even though the reply's
    /// guildId is numeric.
    /// </summary>
    public class MyGuildPostData : GuildPostData
    {
        public String guildId { set; get; }
    }
    
    /// <summary>
    /// Declares its own guildId instead of deriving from MyGuildPostData, so it cannot be passed
    /// where that type is expected.
    /// </summary>
    public class GuildSearchPostData : GuildPostData
    {
        public String guildId { set; get; }
    }
    
    
    public class JoinGuildPostData : MyGuildPostData{}

    public class CreateGuildPostData : GuildPostData
    {
        public String guildName { set; get; }
        public String guildSymbol { set; get; }
    }

    /// <summary>
    /// benefit carries the rewardCode of the entry to claim; the readyGuildBenefit request from the
    /// welfare page leaves it unset.
    /// </summary>
    public class GuildBenefitPostData : MyGuildPostData
    {
        public String benefit { set; get; }

    }
    
    /// <summary>
    /// oopPlayerId is the member being worshipped; the worship page sends worshipType as "1" for
    /// the free action and "2" for the gold one.
    /// </summary>
    public class GuildWorshipPostData : MyGuildPostData
    {
        public String oopPlayerId { set; get; }
        public String worshipType { set; get; }
    }
    
    public class GuildPlayerInfoPostData : MyGuildPostData
    {
        public String oopPlayerId { set; get; }
    }
    
    public class GuildInviteJoinPostData : MyGuildPostData{}

    public class GuildWorshipRewardPostData : MyGuildPostData{}

    public class GuildSkillPostData : MyGuildPostData
    {
        public String skillType { set; get; }
    }

    public class GuildReturnData : Nortadex.Www.System.ReturnBaseData 
    {
        public GuildRData data { set; get; }
    }

    /// <summary>
    /// Nullable ints let a field absent from a reply stay null instead of becoming 0. The player,
    /// guildList and changeInfo members read by the pages are not declared here, so they come from
    /// BaseData.
    /// </summary>
    public class GuildRData : Com.Belveza.Sgyy.JsonEntity.BaseData
    {
        public System.Collections.Generic.List<Com.Belveza.Sgyy.JsonEntity.Player> playerList { set; get; }

        public int? guildId { set; get; }

        public String guildName{ set; get; }

        public Com.Belveza.Sgyy.JsonEntity.GuildData myGuild { set; get; }
        
        public System.Collections.Generic.List<Benefit> benefit { set; get; }

        public Nullable<int> guildExp { set; get; }

        /// <summary>
        /// The skills page iterates only the values of this dictionary and never uses the keys.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, Com.Belveza.Sgyy.JsonEntity.GuildSkillData> guildSkill { set; get; }
    }

    /// <summary>
    /// One welfare entry. A redeem value of 0 enables the claim button and any other value disables
    /// it. gainValue is the guild experience threshold shown on the row, and only the first element
    /// of reward is displayed.
    /// </summary>
    public class Benefit
    {
        public String rewardCode{ set; get; }
        
        public System.Collections.Generic.List<Com.Belveza.Sgyy.JsonEntity.Reward> reward{ set; get; }
        
        public Nullable<int> redeem{ set; get; }

        public Nullable<int> gainValue { set; get; }
    }
}
