/*
 * Reply to a sell request, whose data member is the plain BaseData.
 */
using UnityEngine;

using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;
namespace Com.Belveza.Sgyy.Http
{
	public class SellReturnData : ReturnBaseData
	{
		public new BaseData data {
			get;
			set;
		}
		
	}
}
