/// <summary>
/// Results an SDK reports through SdkEventBack.
/// </summary>
public enum SdkEvent
{
    LoginSucc,
    LoginSuccess = LoginSucc,
    LoginFail,
    PaySucc,
    PayFail,
    ExitSure,
    ExitCancel
}
