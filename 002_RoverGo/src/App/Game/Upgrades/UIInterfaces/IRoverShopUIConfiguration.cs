/*
 * Supplies the Unity parent transform and three prefabs for building the shop: column, plain item
 * and leveled item.
 */
using UnityEngine;

namespace RoverGo.App.Game.Upgrades.UIInterfaces
{
    public interface IRoverShopUIConfiguration
    {
        Transform GetUpgradeColumnParentTransform();
        GameObject GetUpgradeColumnPrefab();
        GameObject GetUpgradeItemPrefab();
        GameObject GetLeveledUpgradeItemPrefab();
    }
}
