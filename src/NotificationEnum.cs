/// <summary>
/// Notification names; each is also the observer method NotificationCenter calls.
/// </summary>
public enum NotificationEnum
{
    StartAutoWalk,
    EndAutoWalk
}
