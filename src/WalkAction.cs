/*
 * Moves a sprite one map step per action. Each frame it shifts the transform by a fixed speed in
 * the sprite's direction and calls finish once the target cell's coordinate is reached or passed.
 * creat attaches or reuses the component, stores the step data and enables it. Start reads the
 * current map's cell size and row count, which convert the target cell into local coordinates.
 */
using UnityEngine;
using Nortadex.Util;
public class WalkAction : Action
{
    SpriteController target;
    Pos nextPoint;//下一步行走的位置
    float walkSpeed;//行走速度
    int mapUnitHeight;//一个地图块的高和宽
    int height;//地图的行数
    RoleDir targetDir;//行动开始时的方向
    Vector3 localPosition;

    public WalkAction()
    {

    }
    void Start()
    {
        mapUnitHeight = ManagerFinder.instance.grand.currMapWrapper.mapBaseData.description.mapUnitHeight;
        height = ManagerFinder.instance.grand.currMapWrapper.mapBaseData.map.height;
    }
    /// <summary>
    /// 按速度朝当前方向行走，到达下一步的位置后完成
    /// </summary>
    void Update()
    {

        // Movement is per frame and not scaled by frame time. The position is not snapped, so it
        // can pass the target by up to walkSpeed.
        switch (targetDir)
        {
            case RoleDir.UP:
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + walkSpeed, this.transform.localPosition.z);
                // Rows count from the top while y grows upward, hence (height - row) *
                // mapUnitHeight. For example, 20 rows, row 5 and 64-unit cells give 960.
                if (this.transform.localPosition.y >= (height - nextPoint.row) * mapUnitHeight)
                {
                    this.finish();
                }
                break;
            case RoleDir.DOWN:
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y - walkSpeed, this.transform.localPosition.z);
                if (this.transform.localPosition.y <= (height - nextPoint.row) * mapUnitHeight)
                {
                    this.finish();
                }
                break;
            // Columns map to x as col * mapUnitHeight, using the same cell size as rows.
            case RoleDir.LEFT:
                this.transform.localPosition = new Vector3(this.transform.localPosition.x - walkSpeed, this.transform.localPosition.y, this.transform.localPosition.z);
                if (this.transform.localPosition.x <= nextPoint.col * mapUnitHeight)
                {
                    this.finish();
                }
                break;
            case RoleDir.RIGHT:
                this.transform.localPosition = new Vector3(this.transform.localPosition.x + walkSpeed, this.transform.localPosition.y, this.transform.localPosition.z);
                if (this.transform.localPosition.x >= nextPoint.col * mapUnitHeight)
                {
                    this.finish();
                }
                break;
        }
    }
    /// <summary>
    /// Reuses an existing WalkAction on the sprite, so one component serves all steps of that
    /// object. The direction is captured here, so later turns of the sprite do not affect this
    /// step.
    /// </summary>
    public static WalkAction creat(SpriteController target, Pos nextPoint, float walkSpeed, EventActionFinsih back)
    {
        WalkAction wa = target.GetComponent<WalkAction>();
        if (wa == null)
        {
            wa = target.gameObject.AddComponent<WalkAction>();
        }
        wa.targetDir = target.dir;
        wa.target = target;
        wa.nextPoint = nextPoint;
        wa.walkSpeed = walkSpeed;
        wa.eventActionFinsih = back;
        wa.localPosition = target.transform.localPosition;
        wa.resume();
        return wa;
    }

}
