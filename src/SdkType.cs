/// <summary>
/// Platform SDK the build uses; None runs without one.
/// </summary>
public enum SdkType
{
    None,
    YiJie,
    UC,
    SDK_TAOBAO,
    JIEJING
}
