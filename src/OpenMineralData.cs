/*
 * Request bodies sending a mine id and hero ids; OpenMineralData also carries the chosen mine
 * code.
 */
using Nortadex.Www.System;


//发送给服务端的所有属性信息
public class OpenMineralData :CommonPlayerPostData
{
	public string mineId;
	public string mineCode; //挖矿类型
	public string[] playerHeroIds;
}

public class MineralChangeTeamData : CommonPlayerPostData
{
	public string mineId;
	public string[] playerHeroIds;
}
