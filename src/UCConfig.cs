/*
 * Holds the static settings that UCSdk.initSdk passes to the UC platform SDK, along with flags for
 * init and login state. initSdk reads these values when it is called, so later changes do not
 * reach that call.
 */
using UnityEngine;

public static class UCConfig
{
    //uc游戏平台分配的游戏ID
    public static int cpid = 0;
    // CP商自行分配的区服ID
    public static int gameid = 0;
    // CP商的SERVICE ID列表，允许多个值，中间用半角逗号隔开
    public static int serverid = 0;
    // 是否打开调试模式
    public static bool debugMode = false;
    // CP商自定义的需要在游戏客户端展示的平台分配的区服名称
    public static string servername = "黄巾之乱";
    // 横竖屏设置
    public static int orientation = 0;
    // Log日志打开级别
    public static int logLevel = 2;
    // 是否允许充值记录
    public static bool enablePayHistory = false;
    // 是否允许注销
    public static bool enableLogout = false;
    // 登陆Activity界面展示开关 Demo默认测试的是横屏
    public static int loginUISwitch = 1;
    // init是否成功
    public static bool inited = false;
    // init重试次数
    public static int initRetryTimes = 0;
    // 用户是否登陆
    public static bool logined = false;    
}
