/*
 * Creates the channel component at startup according to sdkType, on a new child object, and
 * exposes the manager through a static instance. Only the UC branch calls initSdk, and an sdkType
 * that matches neither case leaves sdk null.
 */
using UnityEngine;

public class SdkMgr : MonoBehaviour {
	static SdkMgr m_instance;
	public SdkType sdkType;
	public Sdk sdk;
	// Channel id (Sdk.sdkName) of the 360 channel, which gets the in-game exit dialog.
	public static string T_360_QIHOO_SDK = "360";
	
	public static SdkMgr instance
	{
		get
		{
			return SdkMgr.m_instance;
		}
    }

    void sdkBack(SdkEvent sdkevent, object data)
    {
        switch (sdkevent)
        {
            case SdkEvent.ExitSure:
                break;
        }
    }

	// Use this for initialization
    void Start()
    {
		// instance stays null until Start runs, so anything that reads it earlier gets null.
		SdkMgr.m_instance = this;
		GameObject temp = new GameObject();
		temp.name = "sdk";
		temp.transform.parent = transform;

		switch(sdkType)
		{
			case SdkType.YiJie:
			{
				temp.name="YiJie";
				sdk = temp.AddComponent<YJSdk>();
				break;
			}
			case SdkType.UC:
			{
				temp.name="Main Camera";
				sdk = temp.AddComponent<UCSdk>();
                sdk.initSdk();
				break;
			}
		}
	}
}
