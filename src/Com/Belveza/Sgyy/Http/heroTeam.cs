/*
 * Request and response shapes for switching the default formation: the endpoint path constant,
 * post data naming the player, the formation to cancel and the one to set, and a BaseData result.
 */
using System.Runtime.CompilerServices;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
	public class ChangeDefaultTeamConstant
	{
		public readonly static string changeDefaultTeam;

		static ChangeDefaultTeamConstant()
		{
			ChangeDefaultTeamConstant.changeDefaultTeam = "PlayerFormationController/setRPGDefult";
		}

		public ChangeDefaultTeamConstant()
		{
		}
	}

	public class ChangeDefaultTeamPostData : PostBaseData
	{
		/// <summary>
		/// Id of the formation that is default now; HeroTeam fills it from the id it recorded in
		/// ShowAll.
		/// </summary>
		public string cancelDefaultId
		{
			get;
			set;
		}

		public string playerId
		{
			get;
			set;
		}

		public string setDefaultId
		{
			get;
			set;
		}

		public ChangeDefaultTeamPostData()
		{
		}
	}

	public class ChangeDefaultTeamReturnData : ReturnBaseData
	{
		public BaseData data
		{
			get;
			set;
		}

		public ChangeDefaultTeamReturnData()
		{
		}
	}
}
