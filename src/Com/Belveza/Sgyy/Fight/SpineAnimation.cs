/*
 * Plays Spine animations through the BaseAnimation interface using the SkeletonAnimation on the
 * same GameObject. playAnimation stores the name and loop count, clears all tracks and starts the
 * animation on track 0. The animation loops unless the count is 1. Awake hooks the Spine Complete
 * and Event callbacks: onLoopEnd reports each finished loop through oneLoopPlayEnd. For "gongji",
 * both handlers make the parameterless onAnimationEvent fire once per play, whichever callback
 * comes first.
 */
using UnityEngine;
using Spine;

namespace Com.Belveza.Sgyy.Fight
{
		public class SpineAnimation : BaseAnimation
		{

				public SkeletonAnimation skeletonAnimation;
				public string aniName;
                /// <summary>
                /// Loop count from the last playAnimation; 1 means play once, and replay applies
                /// the same rule.
                /// </summary>
                private int loopCount;

                /// <summary>
                /// Set once the hit callback has fired for the current "gongji" play; only a new
                /// "gongji" play clears it.
                /// </summary>
                private bool isEvented;



                void Awake () 
                {
                        skeletonAnimation = GetComponent<SkeletonAnimation> ();

                        // Callbacks are hooked only when the component exists on this GameObject.
                        if (skeletonAnimation != null) {
                                skeletonAnimation.state.Complete += onLoopEnd;
                                skeletonAnimation.state.Event += onAnimationEvent;
                        }
				}

				public override void pause ()
				{
						// Clearing tracks removes the animation instead of freezing it; replay
						// starts it again from aniName and loopCount.
						skeletonAnimation.state.ClearTracks ();
				}


				public override void replay ()
				{
                        skeletonAnimation.state.SetAnimation(0, aniName,loopCount==1?false:true);
				}

				protected override void playAnimation (string name, int loop)
				{
						aniName = name;
                        loopCount = loop;


						// Clearing first leaves nothing from the previous animation on any track.
						skeletonAnimation.state.ClearTracks ();
                        skeletonAnimation.state.SetAnimation(0, name,loopCount == 1 ? false : true);

                        if (name == "gongji")
                                isEvented = false;
				}

				public override void setPlaySpeedScale (float scale)
				{
						skeletonAnimation.timeScale = scale;
				}

				public override void setColor (Color color)
				{
						skeletonAnimation.skeleton.SetColor (color);
				}

				

				private void onLoopEnd(Spine.AnimationState state, int trackIndex, int loopCount)
				{
                        // This loopCount is the Spine callback parameter, which shadows the field;
                        // -1 ignores the callback.
                        if (loopCount == -1)
                                return;

                                // If "gongji" completes before its event arrived, the hit callback
                                // fires here, before the loop end is reported.
                                if (aniName == "gongji" && !isEvented) {
                                        onAnimationEvent ();
                                        isEvented = true;
                                }


                                oneLoopPlayEnd ();
				}


                private void onAnimationEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
                {
                        if (aniName == "gongji" && !isEvented) {
                                isEvented = true;
                                onAnimationEvent ();
                        }

                        
                }


				public override void setDepeth (int depeth)
				{

				}
		}
}
