/*
 * Connects the game's Sdk interface to a native Android plugin. Each public call gets Unity's
 * current activity from UnityPlayer and passes its raw pointer to a DllImport entry point. Login,
 * exit and pay first store the caller's back delegate. Calls pass this object's name and a method
 * name, such as LoginResult, ExitResult or PayResult, as the listener. Those methods parse the
 * JSON result and raise an SdkEvent through a back delegate.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

public class YJSdk : Sdk {
	/// <summary>
	/// Native entry points. Each takes the activity pointer as context, and the gameObject and
	/// listener strings name the Unity object and method that receive the result string.
	/// </summary>
	[DllImport("gangaOnlineUnityHelper", EntryPoint = "exit")]
	private static extern void exit(IntPtr context,string gameObject, string listener);
	
	[DllImport("gangaOnlineUnityHelper", EntryPoint = "onCreate_listener")]
	private static extern void onCreate_listener(IntPtr context,string gameObject, string listener);

	[DllImport("gangaOnlineUnityHelper", EntryPoint = "login")]
	private static extern void login(IntPtr context,string customParams);

	[DllImport("gangaOnlineUnityHelper", EntryPoint = "logout")]
	private static extern void logout(IntPtr context,string customParams);

	[DllImport("gangaOnlineUnityHelper", EntryPoint = "charge")]
	private static extern void charge(IntPtr context,string gameObject,string itemName,int unitPrice,int count,string callBackInfo,string callBackUrl,string payResultListener);
	
	[DllImport("gangaOnlineUnityHelper", EntryPoint = "pay")]
	private static extern void pay(IntPtr context,string gameObject,int unitPrice,string unitName ,int count,string callBackInfo,string callBackUrl,string payResultListener);
	
	[DllImport("gangaOnlineUnityHelper", EntryPoint = "payExtend")]
	private static extern void payExtend(IntPtr context,string gameObject,int unitPrice,string unitName,string itemCode,string remain, int count,string callBackInfo,string callBackUrl,string payResultListener);
	[DllImport("gangaOnlineUnityHelper", EntryPoint = "setRoleData")]
	private static extern void setRoleData(IntPtr context,string roleId,string roleName,string roleLevel,string zoneId,string zoneName);

	[DllImport("gangaOnlineUnityHelper", EntryPoint="setData")]
	private static extern void setData(IntPtr context,string key,string value);

	[DllImport("gangaOnlineUnityHelper", EntryPoint = "extend")]
	private static extern void extend(IntPtr context,string data,string gameObject, string listener);

	[DllImport("gangaOnlineUnityHelper", EntryPoint = "isMusicEnabled")]
	private static extern bool isMusicEnabled(IntPtr context);

	public YJSdk()
	{
	}

	public override void InitResult(string result)
	{
		// A result of "success" does nothing; any other result is only logged.
		if(result.Equals("success"))
		{

		}
		else
		{
			Debug.Log("InitResult 失败");
		}
	}
	public override void PayResult(string result)
	{
		Debug.Log("------------PayResult=" + result);
		SFJSONObject jsonObject = new SFJSONObject(result);

		string code = (string) jsonObject.get("result");

		string data = (string) jsonObject.get("data");
		
		if("0" == code)
		{		
		}
		else if("1" == code)
		{
		}
		else if("2" == code)
		{
		}

		// Any code except "0", including a missing one, is reported as PayFail. The event goes
		// through the back delegate of SdkMgr.instance.sdk, not this object's own field.
		SdkMgr.instance.sdk.back(("0" == code) ? SdkEvent.PaySucc : SdkEvent.PayFail, null );
	}
	
	public override void LoginResult(string result){
		Debug.Log("------------loginResult=" + result);
		SFJSONObject jsonObject = new SFJSONObject(result);
		
		string code = (string) jsonObject.get("result");
		
		string customInfo = (string) jsonObject.get("customParams");
		
		// Code "0" raises nothing; only "1" and "2" reach the caller.
		if("0" == code)
		{	
		}
		else if("1" == code)
		{

			SFJSONObject userinfo =  (SFJSONObject)jsonObject.get("userinfo");
		    
			// With code "1" but no userinfo, no event is raised and the caller hears nothing.
			if(userinfo != null)
			{
				// long.Parse throws if id is missing or not a whole number, and that ends the
				// handler before LoginSucc is raised.
				long userid = long.Parse((string) userinfo.get("id"));
				string channelid = (string) userinfo.get("channelid");
				string channeluserid = (string) userinfo.get("channeluserid");
				string username = (string) userinfo.get("username");
				string token = (string) userinfo.get("token");

				string product = (string) userinfo.get("productcode");

				// The payload order is product code, channel id, channel user id, token, user
				// name, and receivers read it by position.
				back(SdkEvent.LoginSucc, new string[]{product,channelid,channeluserid,token,username});

			}
			
		}
		else if("2" == code)
		{
			
			back(SdkEvent.LoginFail, null );
		}
		
	}

	public override void ExitResult(string result)
	{
		SFJSONObject jsonObject = new SFJSONObject(result);
		
		string code = (string) jsonObject.get("result");
		
		string data = (string) jsonObject.get("data");
		
		Debug.Log("------------ExitResult=" + result + "data" + data);

		if("0" == code)
		{
		}
		else if("1" == code)
		{
		}
		
		// data is used with no null check, so it must be present. Any value other than "true" or
		// "false" raises no event.
		if(data.Equals("true"))
		{
			back(SdkEvent.ExitSure, null);
			                                                 //退出
		}else if(data.Equals("false"))
		{
			back(SdkEvent.ExitCancel, null);//不退出
		}
	}

	public void setLoginBack()
	{
		// Registers this object's LoginResult as the login listener with the current activity.
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				setLoginListener(jo.GetRawObject(), this.gameObject.name, "LoginResult");
			}
		}
	}
	
	[DllImport("gangaOnlineUnityHelper", EntryPoint = "setLoginListener")]
	private static extern void setLoginListener(IntPtr context,string gameObject, string listener);


	//role data
	public override void setRoleData(string roleId,string roleName,string roleLevel,string zoneId,string zoneName)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				setRoleData (jo.GetRawObject (), roleId, roleName, roleLevel, zoneId, zoneName);
			}
		}
	}

	public override void exitApplition (SdkEventBack back)
	{
		// Stored before the native exit call so that ExitResult can answer through it.
		this.back = back;
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				exit (jo.GetRawObject (), this.gameObject.name, "ExitResult");
			}
		}
	}

	public override void initSdk(){
		// Initialisation calls a static initSdk method on a Java activity class instead of the
		// native library.
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.belveza.game.uc.MainActivity"))
		{
			jc.CallStatic ("initSdk");
		}
	}

	public void setPayBack(string gameObject, string listener)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
			}
		}
	}

	public override void login(SdkEventBack back)
	{
		this.back = back;
		// The listener is set before login is called so that LoginResult has a receiver. "Login"
		// is passed as the custom parameter string.
		setLoginBack ();
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				login (jo.GetRawObject (), "Login");
			}
		}
	}

	public override void logout()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				// Logout registers no listener and stores no delegate, so no result comes back to
				// the caller.
				logout (jo.GetRawObject (), "logout");
			}
		}
	}
		
	public override void pay(SdkEventBack back,string itemName, float amount, int serverId, string roleId, string roleName, string roleLevel, string customInfo, string notifyUrl)
	{
		// Stored for the pay result, though PayResult answers through SdkMgr.instance.sdk.back.
		this.back = back;
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"))
			{
				// The amount is sent in hundredths, rounded to the nearest: 6.0 becomes 600, 6.009
				// becomes 601.
				int realAmount = Mathf.RoundToInt(amount * 100);
				// itemName is passed as the unit name with a count of 1. customInfo and notifyUrl
				// become the callback info and callback URL, and the result goes to PayResult.
				pay(jo.GetRawObject(),this.gameObject.name,realAmount, itemName, 1, customInfo, notifyUrl,"PayResult");
			}
		}
	}
}
