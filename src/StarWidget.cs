/*
 * Shows a row of stars for a value: the first value sprites use m0_xing1 and the rest use
 * m0_xing2, so 2 on five sprites marks two.
 */
using UnityEngine;

/// <summary>
/// 根据等级显示相应星级
/// </summary>
public class StarWidget : MonoBehaviour {
    public UISprite[] spriteStarts;

    public void showStar(int value)
    {
        for (var i = 0; i < spriteStarts.Length; i++)
        {
            if (value > i)
            {
                spriteStarts[i].spriteName = "m0_xing1";
            }
            else
            {
                spriteStarts[i].spriteName = "m0_xing2";
            }
        }
    }
}
