public static class SdkEnum
{
    /// <summary>
    /// Channel whose purchases go straight to the game server.
    /// </summary>
    public const SdkType JIEJING = SdkType.JIEJING;
}
