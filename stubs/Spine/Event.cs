// Stand-in for Spine's Event (spine-csharp): a named key of an animation. The callers only receive it.
namespace Spine
{
	public class Event
	{
	}
}
