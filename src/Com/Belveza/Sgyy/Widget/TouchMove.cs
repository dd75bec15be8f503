/*
 * Four-way on-screen joystick. Presses and drags map the touch into the screenWidth by
 * screenHeight design space used for the joystick's own position. Touches outside the collider box
 * or inside the dead zone are ignored, and the rest are turned into a direction from 1 to 4 by
 * angle. The dir setter swaps the pressed sprite and reports only resets to 0. Update repeats a
 * held direction to onTouchEvent every frame unless a system popup is showing.
 */
using UnityEngine;
using Nortadex.Util;

namespace Com.Belveza.Sgyy.Widget
{
    /// <summary>
    /// 摇杆，按触摸位置判断上下左右4个方向
    /// </summary>
    public class TouchMove : MonoBehaviour
    {

        public static TouchMove instance;

        //屏幕宽高
        public int screenWidth = 720;
        public int screenHeight = 1280;
        //最小的半径，小于该半径，方向重置
        public float minRadius = 25;

        private Collider2D collider;

        public TouchEvent onTouchEvent;
        /// <summary>
        /// 当前移动方向
        /// </summary>
        private int m_dir = 0;
        private int dir
        {
            set
            {
                if (m_dir == value)
                {
                    return;
                }

                //更改按键图片状态
                if (m_dir != 0)
                    pressedSprite[m_dir - 1].SetActive(false);

                m_dir = value;
                if (m_dir != 0)
                    pressedSprite[m_dir - 1].SetActive(true);


                // Only a reset to 0 is pushed here. Update sends non-zero directions every frame
                // while no system popup is showing.
                if (m_dir == 0 && onTouchEvent != null)
                    onTouchEvent(0);
            }
        }
        SystemManagerController systemManagerController;

        void Start()
        {
            collider = GetComponent<Collider2D>(); //获取碰撞体组件

            systemManagerController = SystemManagerController.instance;
            // This assignment replaces any earlier pause callback, so a pause resets the joystick.
            SystemManagerController.instance.puaseCallBack = () => { clear(); };
            instance = this;
            setScreenPos();
            foreach (GameObject item in pressedSprite)
            {
                item.SetActive(false);
            }
        }
        private Vector3 screenPos;
        private Vector3 wordPos;
        /// <summary>
        /// 设置摇杆在世界中的屏幕位置
        /// </summary>
        private void setScreenPos()
        {
            // Adds up the local positions along the parent chain, treating every parent as
            // unscaled and unrotated. It runs only from Start, so later moves of the joystick are
            // not picked up.
            wordPos = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);
            for (Transform t = this.transform.parent; t != null; t = t.parent)
            {
                wordPos += new Vector3(t.localPosition.x, t.localPosition.y, t.localPosition.z);
            }
            // Example: a summed position of (-250, -450) on a 720x1280 layout gives the screen
            // point (110, 190).
            screenPos = new Vector3(wordPos.x + screenWidth / 2f, wordPos.y + screenHeight / 2f, wordPos.z);
        }



        /// <summary>
        /// 设置摇杆重置
        /// </summary>
        public void clear()
        {
            dir = 0;
        }

        private void onTouchMove()
        {

            //摇杆行走时，清楚目标点
            WalkTargetPlace.INSTANCE.clear();
            NotificationCenter.DefaultCenter().PostNotification(this, NotificationEnum.EndAutoWalk);

            // Rescales real pixels to design pixels. On a 1080x1920 screen, a touch at (165, 285)
            // becomes (110, 190), the centre from the example above.
            Vector3 touchScreenPos = new Vector2(UICamera.lastTouchPosition.x * screenWidth / Screen.width, UICamera.lastTouchPosition.y * screenHeight / Screen.height);
            Vector3 controler = screenPos;

            CircleCollider2D cl = GetComponent<CircleCollider2D>();
            float radiusX = cl.radius;
            float radiusY = cl.radius;;
            //不在范围之内，方向重置
            if (Mathf.Abs(touchScreenPos.x - controler.x) > radiusX || Mathf.Abs(touchScreenPos.y - controler.y) > radiusY)
            {
                dir = 0;
                return;
            }

            float x = minRadius;
            float y = minRadius;

            //没有超出死区，方向重置
            if (Mathf.Abs(touchScreenPos.x - controler.x) < x && Mathf.Abs(touchScreenPos.y - controler.y) < y)
            {
                dir = 0;
                return;
            }

            //按下时，触摸点和摇杆同点
            if (touchScreenPos.x == controler.x && touchScreenPos.y == controler.y)
            {
                dir = 0;
            }
            else
            {
                //计算摇杆方向
                float tan = 57.29578F * Mathf.Atan2(touchScreenPos.y - controler.y, touchScreenPos.x - controler.x);
                if (tan > -45 && tan <= 45)
                    dir = 4;
                else if (tan > 45 && tan <= 135)
                    dir = 1;
                else if (tan > 135 || tan <= -135)
                    dir = 3;
                else if (tan > -135 && tan <= -45)
                    dir = 2;
            }
        }

        void OnPress(bool press)
        {
            if (!press)
                dir = 0;
            else
                onTouchMove();

        }
        void OnEnable()
        {
            dir = 0;
        }

        void OnDisable()
        {
            clear();
        }

        void OnDrag(Vector2 vec)
        {
            // While a popup shows, drags are dropped, and the last direction stays until a release
            // or a pause clears it.
            if (!systemManagerController.isShowing && NGUITools.GetActive(this))
            {
                onTouchMove();
            }
        }
        void Update()
        {
            // Listeners get the held direction every frame, not once per change; only the reset to
            // 0 comes from the setter.
            if (!systemManagerController.isShowing)
            {
                if (m_dir == 0)
                    return;

                if (onTouchEvent != null)
                {
                    onTouchEvent(m_dir);
                }
            }
        }
        public delegate void TouchEvent(int dir);

        public GameObject[] pressedSprite;//上下左右按键的图片
        UISprite main;
    }
}
