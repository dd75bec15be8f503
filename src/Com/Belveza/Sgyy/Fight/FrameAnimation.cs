/*
 * Adapts frame-sprite playback to BaseAnimation. Pause and replay flip the sprite's isPlay flag,
 * and a named animation is looked up in data and played with oneLoopPlayEnd as its end callback.
 */
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight{
	public class FrameAnimation : BaseAnimation {
		public AnimationData data;
		public FrameSprite sprite;
		public override void pause ()
		{
			sprite.isPlay = false;
		}
		
		public override void replay ()
		{
			sprite.isPlay = true;
		}
		
		protected override void playAnimation (string name,int loop=-1)
		{
			SpriteData framedata = data.getSpriteData(name);
			sprite.play(framedata,oneLoopPlayEnd);
		}
		
		public override void setPlaySpeedScale (float scale)
		{
			sprite.setPlaySpeedScale(scale);
		}
		
		public override void setColor (Color color)
		{
			
		}
		
		public override void setDepeth (int depeth)
		{
			// Sets the draw depth on the inner sprite.
			sprite.sprite.depth = depeth;
		}
	}	
}
