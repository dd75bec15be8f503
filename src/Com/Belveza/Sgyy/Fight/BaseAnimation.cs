/*
 * Keeps loop counting and callbacks for a MonoBehaviour animation whose playback, pause, colour,
 * depth and speed are left to subclasses. play records the end callback and loop count, zeroes the
 * counter and passes the clip name to playAnimation. Subclasses report each finished loop through
 * oneLoopPlayEnd and each key frame through onAnimationEvent.
 */
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
    public abstract class BaseAnimation : MonoBehaviour
    {
        private int loopIndex = 0;

        /// <summary>
        /// -1 means loop forever; any other value is the number of loops after which the end
        /// callback fires.
        /// </summary>
        private int loop = -1;

        public delegate void D_AnimationKeyEvent();
        private D_AnimationKeyEvent onAnimationKeyEvent;
        

        public delegate void D_AnimationPlayEnd();
        private D_AnimationPlayEnd onAnimationPlayEnd;    

        public void play(string name, D_AnimationPlayEnd aniPlayEnd = null, int loop = -1)
        {
            onAnimationPlayEnd = aniPlayEnd;
            this.loop = loop;
            this.loopIndex = 0;

            playAnimation(name, this.loop);
        }

        public void setAnimationKeyEvent(D_AnimationKeyEvent onAnimationKeyEvent)
        {
            this.onAnimationKeyEvent = onAnimationKeyEvent;
        }

        protected void onAnimationEvent()
        {
            if (onAnimationKeyEvent != null)
            {
                onAnimationKeyEvent();
            }
        }

        /// <summary>
        /// Counts one finished loop. With loop 2 the first call returns true, and the second fires
        /// the end callback and returns false. With -1 it always returns true.
        /// </summary>
        protected bool oneLoopPlayEnd()
        {
            if (loop!=-1)
            {
                if(++loopIndex >= loop)
                {
                    if (onAnimationPlayEnd != null)
                    {
                        onAnimationPlayEnd();
                    }

                    return false;
                }
            }

            return true;
        }

        public abstract void pause();

        public abstract void replay();

        protected abstract void playAnimation(string name, int loop);

        public abstract void setColor(Color color);

        public abstract void setDepeth(int depeth);

        public abstract void setPlaySpeedScale(float scale);
        
    }
}
