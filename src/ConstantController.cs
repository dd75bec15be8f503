/// <summary>
/// 常量控制
/// </summary>
public class ConstantController
{
    /// <summary>
    /// Tag names compared with GameObject tags; EasyTouchMoveController reaches the game manager
    /// through GameManagerTag with FindGameObjectWithTag.
    /// </summary>
    public static string MainCameraTag = "MainCamera";
    public static string GameManagerTag = "GameManager";
    public static string DataManagerTag = "DataManager";
    public static string MusicManagerTag = "MusicManager";
    public static string SystemManagerTag = "SystemManager";

    public static string HeroTag = "Hero";

    /// <summary>
    /// Ends with a slash, so a relative path can be appended directly.
    /// </summary>
    public static string BaseUrl = "http://192.168.0.102:81/";

    public static string packageName = "test.unity3d";
    /// <summary>
    /// These are mutable statics, so any code can change them at run time.
    /// </summary>
    public static int mapWidth = 10;
    public static int mapHeight = 10;
    public static int moveStep = 6;
    public static string taskType_auto = "auto";
    public static string taskType_investigate = "investigate";

    public static string PASSPORT_ID = "passportId";//用于记录账户登陆ID，登陆用
    public static string PLAYER_ID = "playerId";//用于记录账户登陆ID，登陆用

    public static string CURRENT_MAP_TAG = "currentMapTag";
    public static string CURRENT_POS = "currentPos";
    public static string SCENE = "scene";
    public static string MAP = "map";
    public static string HERO = "hero";
    public static string OTHER = "other";
    public static string RC = "rc";
}
