/*
 * Keeps one music manager alive across scene loads. It plays looped background music through
 * audioMgr and one-shot effects through a second AudioSource it creates. Awake destroys any
 * duplicate object and registers the first as Instance. It then restores the music and sound
 * switches from PlayerPrefs, where 1 means on and on is the default. Play skips reloading the
 * track already playing, and enterMap chooses a track name from the map type.
 */
using UnityEngine;
using Nortadex.Map;

public class MusicManagerController : MonoBehaviour {
    public AudioSource audioMgr;
    private AudioSource audioSound;       

    AudioClip ac;
    private string curMusicName = string.Empty;
    private static MusicManagerController instance = null;

    public bool enableMusic {  
        get {
            return audioMgr.enabled;
        }
        set {
            if (audioMgr.enabled != value)
            {
                audioMgr.enabled = value;
                // Written only on a real change, so setting the same value again does not touch
                // PlayerPrefs.
                PlayerPrefs.SetInt("music_open", value ? 1 : 0);
            }
        }  
    }  
  
    public bool enableSound {  
        get {
            return audioSound.enabled;
        }
        set {
            if(audioSound.enabled != value) {
                audioSound.enabled = value;
                PlayerPrefs.SetInt("sound_open",value? 1:0);
            }
        }  
    }

    public void PlaySound(string fileName)
    {
        if (enableSound)
        {
            AudioClip clip = (AudioClip)Resources.Load("Music/" + fileName);
			if(clip == null) {
                // Clips missing under Resources/Music are tried through ResourceLoader under
                // ConstantController.OTHER.
                clip = (AudioClip)ResourceLoader.Load(ConstantController.OTHER, fileName, false);
            }
            if (clip != null) { 
				audioSound.clip = clip;
                audioSound.Play();
            } else {
                Debug.Log("Resources not found AudioClip " + fileName);
            }
        }
    }

    public static MusicManagerController Instance  
    {  
        get { 
			return instance;
		}  
    }

    void Awake()
    {
         if (instance != null && instance != this) { 
              Destroy(this.gameObject); 
			  return;
        } 
        
        if(instance == null) {
            instance = this;
            audioSound = this.gameObject.AddComponent<AudioSource>();
            audioSound.loop = false;
            int music = PlayerPrefs.GetInt("music_open", 1);
            enableMusic = (music == 1);
            int sound = PlayerPrefs.GetInt("sound_open",1);
            enableSound = (sound == 1);
            DontDestroyOnLoad(this.gameObject);
        }
    }

    public void Play(string fileName) {
        // Asking for the current track again does nothing, so re-entering a map with the same
        // music does not restart it.
        if (fileName.Equals(curMusicName)) {
            return;
        }

        ac = Resources.Load("Music/" + fileName) as AudioClip;

        // A missing clip leaves the current music playing and curMusicName unchanged.
        if (ac == null) {
            return;
        }

        if (this.isPlaying()) {
            audioMgr.Stop();
        }
        audioMgr.clip = ac;
        audioMgr.Play();

        curMusicName = fileName;
    }

    public bool isPlaying() {
        return audioMgr.isPlaying;
    }

    public void Stop() {
        audioMgr.Stop();
        // Clearing the name lets the next Play of the same track start it again.
        curMusicName = string.Empty;
        Debug.Log("Stop background music");
    }

    public void enterMap(MapMusicType type) {
        switch (type) {
            case MapMusicType.VILLAGE: Play("cz_bgm"); break;
            case MapMusicType.CAVE: Play("sd_bgm"); break;
            case MapMusicType.MOUNTAIN: Play("sz_bgm"); break;
            case MapMusicType.FIELD: Play("yw_bgm"); break;
            case MapMusicType.HOUSE: Play("zc_fw"); break;
            case MapMusicType.PALACE: Play("zc_gd"); break;
            case MapMusicType.BIG_CITY: Play("zc_bgm1"); break;
            case MapMusicType.SMALL_CITY: Play("zc_bgm2"); break;
            // Types without a named track fall back to "music" plus the enum's integer value; for
            // example, a value of 12 loads Music/music12.
            default: Play("music" + (int)type); break;
        }
    }
}
