/*
 * Gives components lazy access to the game, data and music managers. Each manager is found once by
 * tag and cached in static fields shared by every ManagerFinder.
 */
using UnityEngine;

public class ManagerFinder : MonoBehaviour {
	private static GameManagerController _gmController;
	private static DataManagerController _dmController;
	private static MusicManagerController _mmController;
	
	public GameManagerController gameManager
    {
		get {
			// Unity's null check also treats a destroyed component as null, so a stale cache
			// triggers a fresh tag lookup.
			if(_gmController == null)
            {
				_gmController = GameObject.FindGameObjectWithTag(ConstantController.GameManagerTag).GetComponent<GameManagerController>();
			}
			return _gmController; 
		}
	}

    public static GameManagerController instance
    {
        get
        {
            if(_gmController == null)
            {
                // Unlike the instance properties, this static accessor returns null when no object
                // carries the tag, instead of calling GetComponent on a missing object.
                if (GameObject.FindGameObjectWithTag(ConstantController.GameManagerTag) != null)
                {
                    _gmController = GameObject.FindGameObjectWithTag(ConstantController.GameManagerTag).GetComponent<GameManagerController>();
                }
            }
            return _gmController;
        }
    }
	
	public DataManagerController dataManager
    {
		get {
			if(_dmController == null)
            {
				_dmController = GameObject.FindGameObjectWithTag(ConstantController.DataManagerTag).GetComponent<DataManagerController>();
			}
			return _dmController; 
		}
	}
	
	public MusicManagerController musicManager
    {
		get {
			if(_mmController == null)
            {
				_mmController = GameObject.FindGameObjectWithTag(ConstantController.MusicManagerTag).GetComponent<MusicManagerController>();
			}
			return _mmController; 
		}
	}
}
