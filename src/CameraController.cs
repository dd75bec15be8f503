/*
 * Keeps the camera on the hero while holding it inside the current map. resetCamera reads the
 * map's tile size and tile counts and turns the given half-view sizes into pixel bounds. Update
 * then clamps the hero's position to those bounds every frame. Update relies on hero and on those
 * bounds, so resetCamera must run first.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 相机控制
/// </summary>
public class CameraController : ManagerFinder
{
    [HideInInspector]
    public GameObject hero;
    UICamera cam;

    void Start()
    {
        cam = GetComponentInChildren<UICamera>();
    }
    int widght, height, uW, uH, cW, cH, left, right, top, bottom;

    public void resetCamera(int widght, int height)
    {
        this.widght = widght;
        this.height = height;
        hero = gameManager.hero.gameObject;
        uW = gameManager.grand.currMapWrapper.mapBaseData.description.mapUnitWidth;
        uH = gameManager.grand.currMapWrapper.mapBaseData.description.mapUnitHeight;
        cW = gameManager.grand.currMapWrapper.mapBaseData.map.width;
        cH = gameManager.grand.currMapWrapper.mapBaseData.map.height;

        // Bounds use the same units as the hero's localPosition; for example widght 5, uW 32 and
        // cW 20 give left 160 and right 480. The vertical bounds carry an extra uH.
        left = widght * uW;
        right = (cW - widght) * uW;
        top = height * uH + uH;
        bottom = (cH - height) * uH + uH;
    }

    void Update()
    {
        Vector3 pos = hero.transform.localPosition;
        int x = (int)pos.x;

        int y = (int)pos.y;
        // When the map is no wider than the view (2 * widght + 1 tiles), the camera is pinned to
        // the map's middle column and does not follow the hero.
        if (cW <= widght * 2 + 1)
        {
            x = cW / 2 * uW;
            x += uW / 2;
        }
        else
        {
            x += uW / 2;
            if (x < left)
            {
                x = left;
            }
            else if (x > right)
            {
                x = right;
            }
        }
        if (cH <= height * 2 + 1)
        {
            y = cH / 2 * uH;
        }
        else
        {
            y += uH / 2;
            if (y < top)
            {
                y = top;
            }
            else if (y > bottom)
            {
                y = bottom;
            }
        }
        transform.localPosition = new Vector3(x, y, pos.z);
    }


}
