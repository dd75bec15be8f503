// Stand-in for the UC game platform SDK's Unity bridge (UCGameSdk): a device SDK, absent here. Every call does
// nothing, so no reply comes back: a login or a payment never succeeds.
public static class UCGameSdk
{
	public static void exitSDK ()
	{
	}

	public static void initSDK (bool debugMode, int logLevel, int cpid, int gameid, int serverid, string servername, bool enablePayHistory, bool enableLogout)
	{
	}

	public static void login (bool enableGameAccount, string gameAccountTitle)
	{
	}

	public static void notifyZone (string zoneName, string roleId, string roleName)
	{
	}

	public static void pay (bool allowContinuousPay, float amount, int serverId, string roleId, string roleName, string grade, string customInfo, string notifyUrl)
	{
	}

	public static void setLoginUISwitch (int loginUISwitch)
	{
	}

	public static void setLogLevel (int logLevel)
	{
	}

	public static void setOrientation (int orientation)
	{
	}

	public static void submitExtendData (string dataType, string dataStr)
	{
	}
}
