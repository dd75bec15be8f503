/*
 * Stores a buff code and shows it by using it as the icon's sprite name. It also holds an enable
 * flag that only keeps its value.
 */
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
    public class BuffWidget :MonoBehaviour
    {
        public UISprite iconSprite;

        string m_buffCode;
        public string buffCode
        {
            get { return m_buffCode; }
            set { m_buffCode = value; iconSprite.spriteName = m_buffCode; }
        }

        bool m_enable;

        public bool enable
        {
            get { return m_enable; }
            set { m_enable = value; }
        }


    }
}
