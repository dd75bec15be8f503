/*
 * Sets a bar's text, fill and colour: the label and sprite come from inspector references, while
 * the fill goes to a UISlider on the same object.
 */
using UnityEngine;

    public class BarWidget: MonoBehaviour
    {

        public UILabel barLabel;

        public UISprite barSprite;

        public void SetBarLabel(string str)
        {

            barLabel.text = str;
        }


        /// <summary>
        /// slider进度
        /// </summary>
        /// <param name="value"></param>
        public void SetSliderValue(float value)
        {
            transform.GetComponent<UISlider>().value = value;
        }


        public void SetBarType(BarShowType type)
        {
            // Each BarShowType maps to one fixed sprite name, and all three enum values are
            // covered.
            if (type == BarShowType.GreemBar)
                barSprite.spriteName = "m0_jyt3";
            else if (type == BarShowType.RedBar)
                barSprite.spriteName = "m0_jyt1";
            else if (type == BarShowType.BlueBar)
                barSprite.spriteName = "m0_jyt2";
        }




        public enum BarShowType
        {
            RedBar,
            GreemBar,
            BlueBar
        }



    }
