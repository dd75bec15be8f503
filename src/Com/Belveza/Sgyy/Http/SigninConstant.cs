using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.Http
{
    /// <summary>
    /// Signin constant.
    /// </summary>
    public class SigninConstant
    {
        /// <summary>
        /// 获取签到信息
        /// </summary>
        public static readonly string getInfo = "SigninController/getInfo";
        /// <summary>
        /// 签到
        /// </summary>
        public static readonly string signin = "SigninController/signin";

    }

    /// <summary>
    /// 获取签到信息
    /// </summary>
    public class SigninPostData : PostBaseData
    {
        /// <summary>
        /// 玩家ID
        /// </summary>
        /// <value>The player identifier.</value>
        public string playerId { get; set; }
    }

    /// <summary>
    /// 领取签到奖励信息
    /// </summary>
    public class GetSigninRewardPostData : PostBaseData
    {
        /// <summary>
        /// 玩家ID
        /// </summary>
        /// <value>The player identifier.</value>
        public string playerId { get; set; }

        /// <summary>
        /// 奖励代码
        /// </summary>
        /// <value>The reward code.</value>
        public string rewardCode { get; set; }
    }

    /// <summary>
    /// 签到返回数据
    /// </summary>
    public class SigninReturnData : ReturnBaseData
    {
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        public SigninRData data { get; set; }
    }

    /// <summary>
    /// Signin r data.
    /// </summary>
    public class SigninRData : BaseData
    {

        /// <summary>
        /// 是否已经签到
        /// </summary>
        /// <value><c>true</c> if is signed; otherwise, <c>false</c>.</value>
        public bool isSigned { get; set; }

        /// <summary>
        /// Server day counter; read with Value in SignTable, so it must be present.
        /// </summary>
        public int? signinDays { get; set; }

        /// <summary>
        /// Expected as a numeral followed by the month character; other forms give a bare title.
        /// </summary>
        public string month { get; set; }
    }
}
