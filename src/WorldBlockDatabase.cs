/*
 * Loads block definitions once in Awake from the Resources asset Xml/WorldBlocks into a static
 * dictionary keyed by block type, which GetWorldBlockDataForBlock reads.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class WorldBlockDatabase : MonoBehaviour {
    static Dictionary<WorldBlockType, WorldBlockData> dictionary;

    void Awake()
    {
        dictionary = new Dictionary<WorldBlockType, WorldBlockData>();

        TextAsset textAsset = Resources.Load<TextAsset>("Xml/WorldBlocks");
        // A missing file only writes a log, leaving the dictionary empty, so every later lookup
        // throws.
        if (textAsset == null)
        {
            Debug.Log("Failed to load WorldBlockDatabase Data XML file!");
        }
        else
        {
            XmlDocument dataXmlDoc = new XmlDocument();
            dataXmlDoc.LoadXml(textAsset.text);

            XmlNode blocks = dataXmlDoc["Blocks"];
            foreach (XmlNode node in blocks)
            {
                WorldBlockData wbd = new WorldBlockData(node);

                // A repeated Type in the file makes Add throw.
                dictionary.Add(wbd.blockType, wbd);
            }
        }
    }

    public static WorldBlockData GetWorldBlockDataForBlock(WorldBlockType wbt)
    {
        return dictionary[wbt];
    }
}
