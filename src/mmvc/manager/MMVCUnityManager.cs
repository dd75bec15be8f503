/*
 * Unity component that keeps a single persistent manager alive across scenes, copies server
 * settings into Constant and adds the network manager. Its screen size is used to size page
 * colliders.
 */
using UnityEngine;
using Nortadex.Www.System;
namespace mmvc.manager
{
    public class MMVCUnityManager : MonoBehaviour
    {
        private static MMVCUnityManager m_instance;

        public int ScreenWidth = 720;
        public int ScreenHeight = 1280;
        public static MMVCUnityManager instance
        {
            get
            {
                return m_instance;
            }
        }

        void Awake()
        {
            Constant.game_str = SystemManagerController.instance.MainServerProName;
            Constant.url_server = SystemManagerController.instance.MainServerUrl;
            
            // Settings are copied before this check, so even a duplicate overwrites them before
            // destroying its object.
            if (m_instance != null && m_instance != this)
            {
                Destroy(this.gameObject);
                return;
            }

            DontDestroyOnLoad(this);

            m_instance = this;
            gameObject.AddComponent<NetManager>();
        }

    }
}
