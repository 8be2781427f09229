/*
 * Reads the shared data for one item type from an XML node: its name, description, whether it is a
 * resource, and how it may be placed in the world.
 */
using System;
using System.Xml;


// ItemData holds the information which applies to every instance
// of a given item type.
public class ItemData {
    public ItemType itemType;
    public string Name;
    public string InternalName;
    public string Description;

    public bool Resource;

    public WorldBlockType PlaceAs = WorldBlockType.NONE;
    public WorldBlockType PlaceOnOnly = WorldBlockType.NONE;
    public bool PlaceAsGround = false;
    public bool PlaceAsSurface = false;

    public ItemData(XmlNode node)
    {
        // The "Type" attribute is required and must name an ItemType, or Enum.Parse throws.
        this.itemType = (ItemType)Enum.Parse(typeof(ItemType), node.Attributes["Type"].Value);
        this.Name = node["Name"].InnerText;
        this.InternalName = node["InternalName"].InnerText;
        this.Description = node["Description"].InnerText;
        // The "Resource" attribute must be present; a value that does not parse leaves it false.
        bool.TryParse(node.Attributes["Resource"].Value, out this.Resource);

        // PlaceAs and PlaceOnOnly are optional and keep NONE when absent.
        if (node["PlaceAs"] != null) this.PlaceAs = (WorldBlockType)Enum.Parse(typeof(WorldBlockType), node["PlaceAs"].InnerText);
        if (node["PlaceOnOnly"] != null) this.PlaceOnOnly = (WorldBlockType)Enum.Parse(typeof(WorldBlockType), node["PlaceOnOnly"].InnerText);
        // Unlike PlaceAs, these two elements must be present; an unparsable value leaves false.
        bool.TryParse(node["PlaceAsGround"].InnerText, out this.PlaceAsGround);
        bool.TryParse(node["PlaceAsSurface"].InnerText, out this.PlaceAsSurface);
    }
}
