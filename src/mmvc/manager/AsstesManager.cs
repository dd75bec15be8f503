/*
 * Instantiates prefabs from Resources/Prefabs under a given parent and returns a component from
 * the new object's root.
 */
using UnityEngine;

namespace mmvc.manager
{
    public class AsstesManager
    {

        public static AsstesManager instance = new AsstesManager();
        public static T creatGameObject<T>(GameObject parent,string prePath,Vector3 pos) where T:Component
        {
            // Local scale, rotation and position are reset after parenting, so the object sits at
            // the parent's origin at unit scale. GetComponent returns null when the root lacks T.
            GameObject prefab =  Object.Instantiate(Resources.Load("Prefabs/" + prePath)) as GameObject;
            prefab.transform.parent = parent.transform;
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localEulerAngles = Vector3.zero;
            prefab.transform.localPosition = Vector3.zero;
            return prefab.GetComponent<T>();
        }
        public static T creatGameObject<T>(GameObject parent, string prePath) where T : Component
        {
            return creatGameObject<T>(parent, prePath, Vector3.zero);
        }

    }
}
