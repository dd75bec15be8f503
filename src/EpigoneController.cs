/*
 * Models followers that form a chain behind the hero. leader points to the member ahead and follow
 * to the one behind, and join appends this object to the tail of the chain that starts at
 * gameManager.hero. Path checks treat active NPCs as obstacles. The helpers pick a facing toward
 * the leader and set sprite depth along the chain.
 */
using System;
using LitJson;
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Task;
using Nortadex.Map;
using Nortadex.Util;


/// <summary>
/// 尾随模型控制
/// </summary>
public class EpigoneController : SpriteController
{
    public EpigoneController follow;

    public EpigoneController leader;

    public RoleDir followDirection;

    protected override void Start()
    {
        base.Start();
    }

    protected override Boolean checkBarrier(int pointx, int pointy)
    {
        // An active NPC blocks both its current cell and its planned next cell, whose col and row
        // map to x and y; otherwise the base check decides.
        foreach (NpcController npc in gameManager.grand.npcs)
        {
            if (npc.gameObject.activeSelf)
            {
                if (npc.currPos.x == pointx && npc.currPos.y == pointy)
                {
                    return true;
                }
                else if (npc.nextPoint != null && npc.nextPoint.col == pointx && npc.nextPoint.row == pointy)
                {
                    return true;
                }
            }
        }
        return base.checkBarrier(pointx, pointy);
    }

    private void adjustArmyDepth()
    {
        // Walks toward the head of the chain. Every leader on the same row overwrites the depth,
        // so the one furthest ahead sets it to its own depth minus 1.
        EpigoneController follow = leader;
        while (follow != null)
        {
            if (currPos.y == follow.currPos.y)
            {
                spriteAnimation.gameObject.GetComponent<UISprite>().depth = follow.spriteAnimation.gameObject.GetComponent<UISprite>().depth - 1;
            }
            follow = follow.leader;
        }
    }

    private RoleDir getEpigoneDirection(Nortadex.Util.Point leaderPos, Nortadex.Util.Point epigonePos)
    {
        // The larger axis difference wins: leader (5,3) and follower (2,3) give RIGHT, and a
        // smaller leader y gives UP. Equal non-zero differences fall through to the x test, and
        // equal points give None.
        if (Mathf.Abs(leaderPos.x - epigonePos.x) > Mathf.Abs(leaderPos.y - epigonePos.y))
        {
            if (leaderPos.x < epigonePos.x)
            {
                return RoleDir.LEFT;
            }
            else if (leaderPos.x > epigonePos.x)
            {
                return RoleDir.RIGHT;
            }
        }
        else if (Mathf.Abs(leaderPos.x - epigonePos.x) < Mathf.Abs(leaderPos.y - epigonePos.y))
        {
            if (leaderPos.y < epigonePos.y)
            {
                return RoleDir.UP;
            }
            else if (leaderPos.y > epigonePos.y)
            {
                return RoleDir.DOWN;
            }
        }
        if (leaderPos.x != epigonePos.x)
        {
            if (leaderPos.x < epigonePos.x)
            {
                return RoleDir.LEFT;
            }
            if (leaderPos.x > epigonePos.x)
            {
                return RoleDir.RIGHT;
            }
        }
        if (leaderPos.y != epigonePos.y)
        {
            if (leaderPos.y < epigonePos.y)
            {
                return RoleDir.UP;
            }
            if (leaderPos.y > epigonePos.y)
            {
                return RoleDir.DOWN;
            }
        }
        return RoleDir.None;
    }

    public void join()
    {
        leader = gameManager.hero;
        // Follows follow links from the hero to the last member, which becomes this object's
        // leader.
        while (leader.follow != null)
        {
            leader = leader.follow;
        }
        leader.follow = this;
    }
}
