/*
 * Turns an NGUI press followed by a release on this object into one clickBack call.
 */
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
	public class ClickEvent:MonoBehaviour 
	{

		public Util.delegate_void clickBack;

		private bool isPress = false;

		void OnPress(bool isPressed) 
		{ 
			if (isPressed)
			{
				isPress = true;
			}
			else
			{
				// A release with no recorded press does nothing; isPress is reset after every
				// release.
				if(isPress)
				{
					if(clickBack!=null)
					{
						clickBack();
					}
				}
				isPress = false;
			}
		}
	}
}
