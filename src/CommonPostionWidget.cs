/*
 * Name label plus two slots, one and two, that AllHeadWidget fills with stars and bars.
 */
using UnityEngine;
    public class CommonPostionWidget:MonoBehaviour
    {
        public GameObject one;
        public GameObject two;
        public UILabel name;
       
         


        public void SetNameLB(string str) {

            name.text = str;
        }
}
