// Stand-in for the UC game platform SDK's Unity bridge (UCGameSdk): a sign-in and billing service of the device, absent
// here. It answers through UCCallbackMessage and shows what the SDK's own screens would show as one line "sdk: ..." on
// the text screen: init succeeds, the sign-in signs in one user, the role report is shown, a payment answers unpaid, the
// exit prompt answers as a user who confirms. The other calls do nothing.
public static class UCGameSdk
{
	public static void exitSDK ()
	{
		System.Console.WriteLine ("sdk: exit? yes");
		UCCallbackMessage.Reply ("ExitResult", "{\"result\":\"1\",\"data\":\"true\"}");
	}

	public static void initSDK (bool debugMode, int logLevel, int cpid, int gameid, int serverid, string servername, bool enablePayHistory, bool enableLogout)
	{
		UCCallbackMessage.Reply ("InitResult", "success");
	}

	public static void login (bool enableGameAccount, string gameAccountTitle)
	{
		System.Console.WriteLine ("sdk: signed in as ucuser");
		UCCallbackMessage.Reply ("LoginResult", "{\"result\":\"1\",\"data\":\"uc10001-sid\"}");
	}

	public static void notifyZone (string zoneName, string roleId, string roleName)
	{
		System.Console.WriteLine ("sdk: zone " + zoneName + ", role " + roleId + " " + roleName);
	}

	public static void pay (bool allowContinuousPay, float amount, int serverId, string roleId, string roleName, string grade, string customInfo, string notifyUrl)
	{
		System.Console.WriteLine ("sdk: pay " + amount + " yuan (" + customInfo + "): unpaid");
		UCCallbackMessage.Reply ("PayResult", "{\"result\":\"1\",\"data\":\"unpaid\"}");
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
		System.Console.WriteLine ("sdk: " + dataType + " " + dataStr);
	}
}
