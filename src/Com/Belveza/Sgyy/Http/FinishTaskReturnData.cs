/*
 * Response body whose data field carries a BaseData payload, alongside whatever ReturnBaseData
 * holds.
 */
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http {
	public class FinishTaskReturnData : ReturnBaseData {
        public BaseData data { get; set; }
	}
}
