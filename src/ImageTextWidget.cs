using UnityEngine;

/// <summary>
/// Image-and-text panel of the boss result page, shown or hidden as a whole.
/// </summary>
public class ImageTextWidget : MonoBehaviour
{
}
