/*
 * Defines the request and reply shapes for seven ranking boards, along with the server path that
 * fetches each one. RankListPostData carries the player id, and GuildRankPostData adds a guild id.
 * The reply wraps a board type and the player's own ranking. RankListItem is the client-side cache
 * that holds one board's rows, own entry and fetched flag.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http {
    /// <summary>
    /// One relative controller path per board; HttpHelper's getXxxRanking methods are the callers
    /// that pair with them.
    /// </summary>
    public class RankListConstant {
        public static readonly string getPvpRanking = "PlayerRankingController/getPvpRanking";
        public static readonly string getTaskRanking = "PlayerRankingController/getTaskRanking";
        public static readonly string getHeroRanking = "PlayerRankingController/getHeroRanking";
        public static readonly string getChapRanking = "PlayerRankingController/getChapRanking";
        public static readonly string getMiningRanking = "PlayerRankingController/getMiningRanking";
        public static readonly string getGuildRanking = "PlayerRankingController/getGuildRanking";
        public static readonly string getTowerRanking = "PlayerRankingController/getTowerRanking";
    }

    //请求排行榜
    public class RankListPostData : PostBaseData{
        public string playerId { get; set; }
    }

    public class GuildRankPostData : RankListPostData
    {
        public string myGuildId { get; set; }
    }
    public class RankListReturnData : ReturnBaseData{
        public RankListRData data { get; set; }
    }

    public class RankListRData : BaseData{
        /// <summary>
        /// Nullable, but RankList casts it straight to int, so a usable reply must carry a type.
        /// </summary>
        public int? type { get; set; }
        public PlayerRanking playerRank { get; set; }
    }
    public class RankListItem
    {
        public int type { get; set; }
        public PlayerRanking playerRank { get; set; }
        public List<PlayerRanking> rankLists { get; set; }
        /// <summary>
        /// Set once a reply for this board has arrived, whether or not that reply had rows.
        /// </summary>
        public bool isRequest = false;
    }
}
