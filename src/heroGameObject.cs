/*
 * Component that attaches a code string to a game object.
 */
using UnityEngine;

public class heroGameObject : MonoBehaviour
{
    public string code;

    public heroGameObject()
    {
    }
}
