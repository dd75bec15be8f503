/*
 * Movement state of a map role: standing idle or walking.
 */
namespace Nortadex.Util
{
    public enum RoleState
    {
        Idle,
        Walk
    }
}
