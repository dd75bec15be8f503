/*
 * Request body for a rob fight: mine, rob type and attacking heroes.
 */
using Nortadex.Www.System;


//发送给服务端的所有属性信息
public class RobMineralData :CommonPlayerPostData
{
	public string mineId;
	public string type; //抢矿的方式
	public string[] playerHeroIds;
}
