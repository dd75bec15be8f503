using UnityEngine;
using Common;
using LitJson;

public class UCSdk : Sdk {

    public override void InitResult(string result)
    {
		// result must equal "success" exactly. A null result throws.
		if (result.Equals ("success")) {
			Debug.Log("InitResult 成功");
		}else{
			Debug.Log("InitResult 失败");
		}
    }

	public override void PayResult (string result)
	{
		Debug.Log ("------------PayResult=" + result);
		// result must be JSON. The "result" and "data" fields are cast to string.
		SFJSONObject json = new SFJSONObject(result);
		string code = (string)json.get("result");
		string payResut = (string)json.get("data");

		if (code == "0") {
		} else if (code == "1") {
		} else if (code == "2") {
		}
		back ((code == "0") ? SdkEvent.PaySucc : SdkEvent.PayFail, null);
	}
	/// <summary>
	/// Code "1" reports LoginSucc with the sid in "data" as LoginPage's user, and any other code LoginFail.
	/// </summary>
	public override void LoginResult (string result)
	{
		SFJSONObject json = new SFJSONObject(result);
		string code = (string)json.get("result");
		string sid = (string)json.get("data");

		if (code == "1") {
			// LoginPage reads app, sdk name, user and session; UC has no app code, and its sid is both.
			back (SdkEvent.LoginSucc, new string[]{null, "uc", sid, sid});
		} else {
			back (SdkEvent.LoginFail, null);
		}
	}
	/// <summary>
	/// As YJSdk's: "data" of "true" confirms and "false" cancels.
	/// </summary>
	public override void ExitResult (string result)
	{
		SFJSONObject json = new SFJSONObject(result);
		string data = (string)json.get("data");

		if (data == "true") {
			back (SdkEvent.ExitSure, null);
		} else if (data == "false") {
			back (SdkEvent.ExitCancel, null);
		}
	}

    /// <summary>
    /// Sends role info as JSON under "loginGameRole", then reports the zone.
    /// </summary>
    public override void setRoleData(string roleId, string roleName, string roleLevel,
                            string zoneId, string zoneName)
    {
        JsonData json = new JsonData();
        json["roleLevel"] = roleLevel;
        json["roleId"] = roleId;
        json["roleName"] = roleName;
        json["zoneId"] = zoneId;
        json["zoneName"] = zoneName;

        //  loginGameRole: 登录游戏成功后请调用该接口方法传递玩家角色、等级等信息 
        //*必传字段，所有SDK都要传递
        //*角色信息变化的时候（如角色等级，vip等级发生变化的时候）也要重新调用通知SDK
        //String roleId   游戏角色ID  
        //String roleName  游戏角色名称  
        //String roleLevel  游戏角色等级  
        //String zoneId   游戏区服ID  
        //String zoneName   游戏区服名称  
        string str = json.ToJson();
        UCGameSdk.submitExtendData("loginGameRole", str);
		//String zoneId   游戏区服ID  (必填)
		//String zoneName   游戏区服名称  (必填)
		//String roleId   游戏角色ID  (必填)
		//String roleName  游戏角色名称  (必填)
        UCGameSdk.notifyZone(zoneName, roleId, roleName);
    }

    public override void exitApplition(SdkEventBack back)
    {
        this.back = back;
        UCGameSdk.exitSDK();
    }

	// access parameters are temporarily disable
	public void setPayBack(string gameObject, string listener)
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) {
			}
		}
	}

    public override void login(SdkEventBack back)
    {
        this.back = back;
        UCGameSdk.login(false, string.Empty);
    }

    public override void logout()
    {
    }


    /// <summary>
    /// The callback component goes on this same GameObject before initSDK. Log level, orientation
    /// and login UI are set before initSDK as well.
    /// </summary>
    public override void initSdk()
    {
        UCCallbackMessage callbackMessage = gameObject.AddComponent<UCCallbackMessage>();
        UCGameSdk.setLogLevel(UCConfig.logLevel);

        UCGameSdk.setOrientation(UCConfig.orientation);

        UCGameSdk.setLoginUISwitch(UCConfig.loginUISwitch);

        UCGameSdk.initSDK(UCConfig.debugMode, UCConfig.logLevel, UCConfig.cpid, UCConfig.gameid, UCConfig.serverid, UCConfig.servername, UCConfig.enablePayHistory, UCConfig.enableLogout);
    }

    public override void pay(SdkEventBack back, string itemName, 
		float amount , int serverId, string roleId, string roleName, string roleLevel, string customInfo, string notifyUrl)
	{
     
        Debug.Log("ucsdk pay amount=" + amount);
        this.back = back;

        // amount is passed unchanged. itemName and serverId are not passed, and 0 fills that slot.
        UCGameSdk.pay(true, amount, 0, roleId, roleName, roleLevel, customInfo, notifyUrl);
    }
}
