/*
 * Main map View whose start and finish hooks do nothing, so switching to it only changes the
 * current view.
 */
using UnityEngine;

namespace mmvc.view
{
    public class MainMapView : View
    {
        public MainMapView(GameObject obj) : base(obj)
        {
        }
        public override void onStart()
        {
           
        }

        public override void onFinish()
        {
           
        }
    }
}
