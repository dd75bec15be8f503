/*
 * Base component that channel integrations such as UCSdk derive from. The game calls the login,
 * pay, exit and role methods, replies arrive through the Result methods, and Start keeps the
 * object alive across scene loads.
 */
using UnityEngine;

public abstract class Sdk : MonoBehaviour {
	public string sdkName;
	/// <summary>
	/// UCSdk stores the caller's delegate here before each native call, so the later reply reaches
	/// that caller.
	/// </summary>
	public SdkEventBack back;

	public abstract void InitResult(string result);
	public abstract void PayResult(string result);
	public abstract void LoginResult(string result);
	public abstract void ExitResult(string result);

	public abstract void logout();
	public abstract void login(SdkEventBack back);
	public abstract void exitApplition(SdkEventBack back);
	public abstract void initSdk();
	public abstract void setRoleData(string roleId, string roleName, string roleLevel,
	                            string zoneId, string zoneName);
	public abstract void pay(SdkEventBack back, string itemName, 
	                 float amount,int serverId,string roleId,string roleName,
	                 string roleLevel,string customInfo, string notifyUrl);

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this);
	}
}
