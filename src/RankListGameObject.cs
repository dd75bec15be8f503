/*
 * A component that holds a public PlayerPvp record, created empty for each instance.
 */
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;

public class RankListGameObject : ManagerFinder
{
    public PlayerPvp playerPvp = new PlayerPvp();
}
