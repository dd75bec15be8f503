using UnityEngine;

namespace Nortadex.Monotype.Scripts
{
    /// <summary>
    /// Base of the level story scripts.
    /// </summary>
    public class BaseLevelStory : MonoBehaviour
    {
    }
}
