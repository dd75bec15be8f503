/*
 * Sprite sequence record: an id, an atlas prefix and frame numbers, which are read-only after
 * construction. It also holds public maps of layers to merge by name and of per-frame delegates
 * keyed by int.
 */
using System.Collections.Generic;

namespace Com.Belveza.Sgyy.Fight
{
	public class SpriteData : Data{	

		public Dictionary<string,FrameData> frameDatas;//多帧同时存在

		public Dictionary<int,Util.delegate_void> keyEvents;//每帧特效


        private string m_spritePre;//图集link

        private int[] m_frames;//帧


        /// <summary>
        /// Every argument after spritePre is optional and defaults to null, so frames, frameDatas
        /// and keyEvents may be null.
        /// </summary>
        public SpriteData(int id, string spritePre,  int[] frames=null,Dictionary<string,FrameData> frameDatas=null,Dictionary<int, Util.delegate_void> keyEvents=null):base(id)
		{
            m_spritePre = spritePre;
            m_frames = frames;
			this.frameDatas = frameDatas;//要同时融合的图层
			this.keyEvents = keyEvents;//每帧独立行为
        }

        public string spritePre
        {

            get { return m_spritePre; }


        }
        public int[] frames
        {
            get { return m_frames; }
        }
    }
}
