/*
 * Displays a value against a maximum on an NGUI slider, with an optional number label. setValue
 * sets it at once, or with a duration starts a linear tween. Update advances that tween each frame
 * until it reaches the target.
 */
using UnityEngine;
namespace Com.Belveza.Sgyy.Fight {
	public class ProgressBar : MonoBehaviour {
		
		
		private bool tweenAction = false;
		private float valueFrame = 0f;
		private float value = 0f;
		private float max;
		private float tovalue =0f;
		public UISlider bar;
		public bool hideMaxNumber = false;
		public UILabel numLabe;
		private float t;
		public void setValue(float v)
		{
			// Clamped to 0..1; at 0 the foreground widget is hidden entirely.
			if(v>1)
			{
				v=1f;
			}else if(v<0)
			{
				v=0f;
			}
			bar.value = v;
			if(v>0)
			{
				bar.foregroundWidget.gameObject.SetActive(true);
			}else{
				bar.foregroundWidget.gameObject.SetActive(false);
			}
			
		}
		public void setValue(int max,int value,float duration=0)
		{
			if(duration==0)
			{
				tweenAction=false;
				this.value = value;
				if(max==0 || value == 0)
				{
					setValue(0);
				}else{
					setValue((float)value/max);
				}
				if(numLabe!=null)
				{
					if(!hideMaxNumber)
						numLabe.text= value+"/"+max;
					else{
						numLabe.text= value+"";
					}
					
					numLabe.MakePixelPerfect();
				}
			}else{
				tovalue = value;
				this.max = max;
				tweenAction = true;
				// The rate per second runs from the last shown value: 100 to 40 over 0.2 seconds
				// gives -300.
				valueFrame = (tovalue-this.value)/duration;
			}
			
		}
		
		void Update () {
			if(tweenAction)
			{
				value += valueFrame*Time.deltaTime;
				if(valueFrame<0)
				{
					// An overshoot is snapped back to the target, which also ends the tween.
					if(value<=tovalue)
					{
						tweenAction = false;
						value = tovalue ;
					}
				}else if(valueFrame>0)
				{
					if(value>=tovalue)
					{
						tweenAction = false;
						value = tovalue ;
					}
				}
				if(numLabe !=null)
				{
					if(!hideMaxNumber)
						numLabe.text= (int)value+"/"+(int)max;
					else{
						numLabe.text= (int)value+"";
					}
					numLabe.MakePixelPerfect();
				}
				
				setValue(value/max);
			}
		}
	}
}
