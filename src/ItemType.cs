/*
 * Kinds of item held in the player's inventory and placed in the world.
 */
using UnityEngine;

public enum ItemType {
    NONE,
    DIRT,
    BAMBOO_SEED,
    BAMBOO,
    BAMBOO_BUNDLE,
    PANDA,
    FLOORING,
    BLOWGUNVACUUM,
    KOALA,
    TROPHY,
    MAGICALPOOL
};
