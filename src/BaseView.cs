/*
 * Declares an empty MonoBehaviour type with no fields or behaviour of its own.
 */
using UnityEngine;


public class BaseView : MonoBehaviour {
}
