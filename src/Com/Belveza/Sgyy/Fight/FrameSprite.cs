/*
 * Plays a frame-by-frame animation on an NGUI UISprite by swapping its sprite name on a timer. The
 * ordered list of sprite names comes from one of two places. If a SpriteData has frame numbers,
 * each number is appended to its prefix. If there is no frame list, it uses the atlas sprites
 * whose names start with the prefix. play or Start fills the list and shows frame 0. Update then
 * advances frames, fires per-frame key events, applies per-frame position offsets, and at the end
 * of the list asks onFrameEndEvent whether to loop.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Com.Belveza.Sgyy.Fight
{
	public class FrameSprite : MonoBehaviour {
		public delegate bool D_FrameEnd();
		public bool isPlay = false;
		public UISprite sprite;
		public float frameSleepTime = 0.1f;

		private float speedScale = 1f;
		private float time =0;
		public D_FrameEnd onFrameEndEvent;

		private SpriteData sd;
		private int frameIndex=0;
		private List<string> spriteNames = new List<string>();
		public string namePrefix;
		// Use this for initialization
		void Start () 
		{
			// Start only prepares frames for a component flagged to play from the scene with a
			// prefix set; play does the same setup at runtime.
			if(isPlay)
			{
				if(!string.IsNullOrEmpty(namePrefix))
				{
					spriteNames.Clear();
					if(sd== null || sd.frames ==null)
					{
						RebuildSpriteList();
					}else{
						foreach(int i in sd.frames)
						{
							spriteNames.Add(namePrefix+i);
						}
					}
					frameIndex=0;
					sprite.spriteName = spriteNames[frameIndex];
					sprite.MakePixelPerfect();
				}
			}
		}
		
		// Update is called once per frame
		void Update () 
		{
			if(!isPlay)
			{
				return;
			}
			// Elapsed time accumulates against an interval that shrinks as speedScale grows, e.g.
			// frameSleepTime 0.1 at scale 2 shows a new frame every 0.05 seconds.
			time +=RealTime.deltaTime;
			if(time>=frameSleepTime/speedScale)
			{
				time =0;
				frameIndex ++;
				if(frameIndex>=spriteNames.Count)
				{
					frameIndex=0;
					if(onFrameEndEvent!=null)
					{
						isPlay =false;
						if(!onFrameEndEvent())
						{
							return ;
						}else{
							isPlay= true;
						}
					}
				}
				if (sd != null && sd.keyEvents != null && sd.keyEvents.ContainsKey(frameIndex)) {
					sd.keyEvents[frameIndex]();
				}
				fixFramePos();
				sprite.spriteName = spriteNames[frameIndex];
				sprite.MakePixelPerfect();
			}
		}
		private void fixFramePos()
		{
			if (sd == null)
				return;

			int x = 0;
			int y = 0;
			string name = spriteNames[frameIndex];
			// Offsets apply only to frames listed in frameDatas, and x is negated, so an fd.x of
			// 12 places the sprite at local x -12.
			if (sd.frameDatas != null && sd.frameDatas.ContainsKey(name)) {
				FrameData fd = sd.frameDatas[name];
				x = fd.x;
				y = fd.y;
				transform.localPosition = new Vector3(-x, y, transform.localPosition.z);
			}
		}
		public void play(SpriteData sd,D_FrameEnd  onFrameEndEvent =null)
		{
			this.sd = sd;
			this.namePrefix =sd.spritePre;
			this.onFrameEndEvent=onFrameEndEvent;
			spriteNames.Clear();
			if(sd.frames == null)
			{
				RebuildSpriteList();
			}else {
				foreach(int i in sd.frames)
				{
					spriteNames.Add(namePrefix+i);
				}
			}
			frameIndex=0;
			fixFramePos();
			sprite.spriteName = spriteNames[frameIndex];
			sprite.MakePixelPerfect();
			this.isPlay=true;
		}
		void RebuildSpriteList()
		{
			if (sprite == null)
			{
				sprite = GetComponent<UISprite>();
			}
			if (sprite != null && sprite.atlas != null)
			{
				List<UISpriteData> list = sprite.atlas.spriteList;
				
				for (int i = 0, imax = list.Count; i < imax; ++i)
				{
					UISpriteData sd = list[i];
					if (string.IsNullOrEmpty(namePrefix) || sd.name.StartsWith(namePrefix)) 
					{
						spriteNames.Add(sd.name);
					}
				}
				// Default string sort, so numbering is textual: a name ending in 10 sorts before
				// one ending in 2.
				spriteNames.Sort();
			}
			if (spriteNames.Count == 0)
			{
				Debug.Log("--RebuildSpriteList---  error!! namePrefix="+namePrefix);
			}
		}


		public void setPlaySpeedScale(float scale)
		{
			speedScale = scale;
		}
	}
}
