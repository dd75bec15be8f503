/*
 * Each time the dialog is enabled, it fades in from alpha 0 over half a second and then schedules
 * itself to hide through ActionDelayTime. A click hides it at once.
 */
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
    public class DialogWidget:MonoBehaviour
    {
        public UILabel labelText;
        void OnEnable()
        {
            TweenAlpha tw = TweenAlpha.Begin(gameObject, 0.5f, 1);
            tw.value = 0;
            tw.SetOnFinished(() =>
            {
                ActionDelayTime.creat(gameObject, 2, () =>
                {
                    gameObject.SetActive(false);
                });
            });
        }

        void OnClick()
        {
            gameObject.SetActive(false);
        }
    }
}
