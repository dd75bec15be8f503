/*
 * Forwards NGUI press and release up the hierarchy as onButtonPressed/onButtonReleased, passing
 * this object's name.
 */
using UnityEngine;

public class OperatorBtnController : MonoBehaviour {
    public void OnPress(bool isPressed) {
        if (isPressed) {
            SendMessageUpwards("onButtonPressed", gameObject.name);
        } else {
            SendMessageUpwards("onButtonReleased", gameObject.name);
        }
    }
}
