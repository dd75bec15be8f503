/*
 * Values from the SDK login callback, sent by login for YiJie.
 */
using Nortadex.Www.System;

public class LoginUserData : PostBaseData
{
    public string app;
    public string sdk;
    public string uin;
    public string sess;
}
