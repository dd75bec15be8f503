// Stand-in for Spine's Skeleton (spine-csharp). It only tints what Spine draws, and nothing is drawn here.
using UnityEngine;

namespace Spine
{
	public class Skeleton
	{
		public void SetColor (Color color)
		{
		}
	}
}
