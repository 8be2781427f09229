/*
 * Lists placed block kinds and builds one block definition from an XML entry.
 */
using System.Xml;
using UnityEngine;

public enum WorldBlockType {
    NONE,
    DIRT,
    BAMBOO,
    BAMBOO_BUNDLE,
    PANDA,
    PANDAPOO,
    FLOORING,
    BLOWGUNVACUUM,
    KOALA,
    TROPHY,
    MAGICALPOOL
};

public class WorldBlockData {
    public WorldBlockType blockType;
    public GameObject Prefab;
    public string InternalName;
    public ItemType breaksInto;

    public WorldBlockData(XmlNode node)
    {
        // Type and BreaksInto must name enum members exactly, or Enum.Parse throws; the prefab is
        // loaded from Resources at "Block" plus InternalName.
        blockType = (WorldBlockType)System.Enum.Parse(typeof(WorldBlockType), node.Attributes["Type"].Value);
        InternalName = node["InternalName"].InnerText;
        breaksInto = (ItemType)System.Enum.Parse(typeof(ItemType), node["BreaksInto"].InnerText);
        Prefab = Resources.Load<GameObject>("Block" + InternalName);
    }
}
