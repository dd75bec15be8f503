/*
 * Keeps one scene-persistent component that holds startup settings, answers the exit key and
 * returns players to login. Awake publishes the component through the static instance and adds
 * AltsMgr to the same object. Update calls showExitDialog, which either spawns the in-game exit
 * dialog under the main camera or hands exit to the SDK, depending on the SDK type and name.
 * Setting isShowing to true fires puaseCallBack.
 */
using UnityEngine;
using System;

public class SystemManagerController : MonoBehaviour
{

    public EventDelegate.Callback puaseCallBack;
    private bool m_isShowing;

    /// <summary>
    /// 是否用消息摘要加密更新包，上传服务器的包是否加密，要为true
    /// </summary>
    public bool upUseCBC;
    /// <summary>
    /// 下载的包是否是加密的，在终端一定要和服务器上传的包的类型保持一致，并且保持这个值为true
    /// </summary>
    public bool downUseCBC;
    /// <summary>
    /// 是否对文本形式保存的内容用base64编码，配合upUseCBC开关对文本形式保存的func_open也进行加密
    /// </summary>
	public bool textAssetEncode;
	
    /// <summary>
    /// 开启自有模式，不验证版本，重新设定package时，开启可避免不必要的costom重构重置
    /// </summary>
    public bool freeMode;
    /// <summary>
    /// 界面上版本号
    /// </summary>
    public string codeVersion;
    /// <summary>
    /// 登录之后从服务器获取的资源版本号
    /// </summary>
    [HideInInspector]
    public string resVersion;
    /// <summary>
    /// 主服务器地址，存储更新内容并保存当前最新的资源地址
    /// </summary>
    public string MainServerUrl = "http://203.0.113.10:9080/";
    /// <summary>
    /// 游戏的项目名称，存储主服务器更新内容
    /// </summary>
    public string MainServerProName = "sanguoMain";
    /// <summary>
    /// 游戏的项目名称，网游区分
    /// </summary>
    public string GameServerProName = "sanguo";

    /// <summary>
    /// 是否开启功能控制
    /// </summary>
	public bool openFunContorl = true;



    /// <summary>
    /// 聊天信息刷新时间
    /// </summary>
    public float Chat_FlushTime = 3.0f;

    /// <summary>
    /// 两条聊天的时间间隔
    /// </summary>
    public float Chat_SapceTime = 10.0f;

    /// <summary>
    /// 最大回合数
    /// </summary>
	public int Fight_MaxRound = 20;
    /// <summary>
    /// 跳过动画都等级
    /// </summary>
	public int Fight_LevelAcced = 3;

    /// <summary>
    /// Assigned in Awake, so instance is null before any Awake runs and holds whichever component
    /// woke last.
    /// </summary>
    private static SystemManagerController m_instance;
	
	private static SdkEventBack nt;
    public bool isShowing
    {
        get
        {
            return m_isShowing;
        }
        set
        {
            m_isShowing = value;
            // The callback runs on every assignment of true, even when the flag was already true;
            // assigning false never calls it.
            if (m_isShowing && puaseCallBack != null)
                puaseCallBack();
        }
    }

    public static SystemManagerController instance
    {
        get
        {
            return m_instance;
        }
    }

    void Awake()
    {
        m_instance = this;
        // Keeps this object alive across the Application.LoadLevel calls made in logout.
        DontDestroyOnLoad(this);
        Application.targetFrameRate = 60; 
        gameObject.AddComponent<AltsMgr>();
    }
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                showExitDialog();
            }
        }
        // Unlike the Escape check, this key works on every platform.
        if (Input.GetKeyDown(KeyCode.W))
        {
          showExitDialog();
        }
    }
    public void showExitDialog()
    {
        SdkType sdktype = SdkMgr.instance.sdkType;

        switch (sdktype)
        {
            case SdkType.SDK_TAOBAO:
                // For the Taobao SDK, a new dialog is created only while isShowing is false.
                if (!isShowing)
                {
                    GameObject camObj = GameObject.FindGameObjectWithTag(ConstantController.MainCameraTag);
                    // With no object tagged as main camera, no dialog is created and the key press
                    // does nothing.
                    if (camObj == null)
                        return;
                    GameObject obj = Instantiate(Resources.Load("Prefabs/dialogExit")) as GameObject;
                    MyUtil.initOneObject(obj, camObj);
                }
                break;
            default:

                // The 360 SDK also gets the in-game dialog, without the isShowing check, and
                // returns before the SDK exit call.
                if (SdkMgr.instance.sdk.sdkName != null && SdkMgr.instance.sdk.sdkName == SdkMgr.T_360_QIHOO_SDK)
                {
                    GameObject camObj = GameObject.FindGameObjectWithTag(ConstantController.MainCameraTag);
                    if (camObj == null)
                        return;
                    GameObject obj = Instantiate(Resources.Load("Prefabs/dialogExit")) as GameObject;
                    MyUtil.initOneObject(obj, camObj);
                    return;
                }
                // Every other SDK runs its own exit flow, and the app quits only on ExitSure.
                SdkMgr.instance.sdk.exitApplition(new SdkEventBack(delegate(SdkEvent se, System.Object data) {
                    if (se == SdkEvent.ExitSure)
                    {
                        Application.Quit();
                    }
                }));
                break;
        }
    }

    public void logout()
    {
        if (SdkMgr.instance.sdk != null)
        {
            // For the 360 SDK, the SDK's own logout is skipped and only the login scene is loaded.
            if (SdkMgr.instance.sdk.sdkName != null && SdkMgr.instance.sdk.sdkName == SdkMgr.T_360_QIHOO_SDK)
            {
                Application.LoadLevel("login");
                return;
            }
            SdkMgr.instance.sdk.logout();
        }
        // Reached when no SDK is set or after the SDK logout call returns.
        Application.LoadLevel("login");
    }
}
