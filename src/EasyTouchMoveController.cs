/*
 * Gives access to the hero controller, fetched lazily from the object tagged with GameManagerTag;
 * at start it only logs its GameObject.
 */
using UnityEngine;

public class EasyTouchMoveController : MonoBehaviour
{
    private HeroController _heroController;

    private HeroController heroController
    {//获取英雄业务逻辑
        get
        {
            // Cached after the first non-null result; while gm.hero is null, every access repeats
            // the tag lookup.
            if (_heroController == null)
            {
                GameManagerController gm = GameObject.FindGameObjectWithTag(ConstantController.GameManagerTag).GetComponent<GameManagerController>();
                _heroController = gm.hero;
            }
            return _heroController;
        }
    }

    void Start()
    {
        Debug.Log("---------- " + gameObject);
    }

    void Update()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
}
