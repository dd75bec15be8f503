using UnityEngine;

/// <summary>
/// The new-player hint (Prefabs/hint): mainObject points at the target, maskObject darkens the
/// rest of the screen.
/// </summary>
public class HintWidget : MonoBehaviour
{
    public GameObject mainObject;
    public GameObject maskObject;

    /// <summary>
    /// The hint already sits on target (or on a map tile when target is null). The page disables
    /// its other colliders itself, so the mask stays off.
    /// </summary>
    public void reset(GameManagerController gameManager, GameObject target)
    {
        maskObject.SetActive(false);
    }

    /// <summary>
    /// Mask on: the caller lifts the button above it and places mainObject on it.
    /// </summary>
    public void reset(GameManagerController gameManager)
    {
        maskObject.SetActive(true);
    }
}
