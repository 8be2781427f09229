/*
 * Turns each typed command into simulated pointer or key input, steps the engine loop, and renders
 * the resulting state as text. Building Scene resets and wakes the scene, and the constructor's
 * single frame runs every Start before the first command. A successful command returns an empty
 * string, a failed one returns a reason, and show returns Screen. hovered holds the hovered button
 * so that a later click, hover or unhover first sends it the pointer exit; heard keeps each
 * sound's play count, so Screen lists only the plays since its previous call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays typed input lines on the scene and prints what a player would see in place of the
/// renderer. A click, key or button press is down for one frame and takes a tenth of a second.
/// </summary>
public class Session {
    /// <summary>
    /// Frames per input command; with wait's count of 60 frames per second this is a tenth of a
    /// second.
    /// </summary>
    const int InputFrames = 6;

    public readonly SceneBuilder Scene = new SceneBuilder();
    GameObject hovered = null;
    /// <summary>
    /// Each AudioSource's timesPlayed as of the last Screen call; a missing entry counts as zero.
    /// </summary>
    Dictionary<AudioSource, int> heard = new Dictionary<AudioSource, int>();

    public Session() {
        // One frame, so every component's Start runs before the first command.
        Frames(1);
    }

    /// <summary>
    /// Carries out one line; returns why when it changes nothing, the screen on "show", else "".
    /// </summary>
    public string Run(string line) {
        // A null separator splits on any whitespace, and dropping empty entries leaves a blank
        // line with no words.
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        switch (w.Length > 0 ? w[0] : "") {
            case "":
                return "";
            case "click":
                int x, z;
                if (w.Length != 3 || !int.TryParse(w[1], out x) || !int.TryParse(w[2], out z) || Math.Abs(x) > 48 || Math.Abs(z) > 48)
                    return "click takes a cell X Z, each from -48 to 48";
                // Leave first, so a hovered button gets its exit before the pointer moves.
                Leave();
                // With the camera over the origin, cell 0 0 maps to the screen's centre. The mouse
                // is set there, and button 0 stays down for one frame only, because
                // EngineLoop.Frame clears it at the end of the first of the six frames.
                Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(x, 0, z));
                Input.mousePosition = new Vector3(p.x, p.y, 0);
                Input.mouseButtonDown = 0;
                return Frames(InputFrames);
            case "key":
                KeyCode key;
                if (w.Length != 2 || !Enum.TryParse(w[1], true, out key)) return "no such key: " + line;
                Input.keyDown = key;
                return Frames(InputFrames);
            case "press":
                // Only the two shovel buttons can be pressed by name; any other word gives null
                // and the "no such button" reply.
                return Click(Scene.ShovelButton.name == Arg(w, 1) ? Scene.ShovelButton : Scene.ShovelCancelButton.name == Arg(w, 1) ? Scene.ShovelCancelButton : null, line);
            case "select":
                return Click(Find(Scene.InventoryPanel, w, 1), line);
            case "craft":
                return Click(Find(Scene.CraftingPanel, w, 1), line);
            case "hover":
                // "hover item T" targets the inventory button for item type T, and "hover craft T"
                // targets the crafting button whose recipe makes T.
                GameObject target = Find(Arg(w, 1) == "item" ? Scene.InventoryPanel : Arg(w, 1) == "craft" ? Scene.CraftingPanel : null, w, 2);
                if (target == null || !target.activeInHierarchy) return "no such button: " + line;
                Leave();
                // The pointer is placed on the button before its enter handlers run once.
                Input.mousePosition = target.transform.position;
                PointerInput.Enter(target);
                hovered = target;
                return Frames(InputFrames);
            case "unhover":
                Leave();
                return Frames(1);
            case "wait":
                float seconds;
                if (w.Length != 2 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                    return "wait takes seconds: " + line;
                // Sixty frames per second, rounded: wait 0.5 runs 30 frames, while wait 0.005
                // rounds 0.3 down to no frames.
                return Frames((int)Math.Round(seconds * 60));
            case "show":
                return Screen();
            default:
                return "no such command: " + line;
        }
    }

    static string Arg(string[] w, int i) {
        return w.Length > i ? w[i] : null;
    }

    // The button under a panel for item type w[i]: an inventory button, or the crafting button whose recipe makes it.
    static GameObject Find(GameObject panel, string[] w, int i) {
        ItemType type;
        // The word must be the last on the line and name an ItemType, case ignored; a missing
        // panel or an extra word gives null.
        if (panel == null || w.Length != i + 1 || !Enum.TryParse(w[i], true, out type)) return null;
        // Inventory children match on itemType, and any other child is read as a CraftingButton;
        // FirstOrDefault gives null when nothing matches.
        return Children(panel).FirstOrDefault(b => b.GetComponent<InventoryButton>() != null ? b.GetComponent<InventoryButton>().itemType == type
            : b.GetComponent<CraftingButton>().GetAssignedRecipe().Result == type);
    }

    string Click(GameObject button, string line) {
        if (button == null) return "no such button: " + line;
        // When the click is refused, no frames pass.
        if (!PointerInput.Click(button)) return "not active or can't be pressed: " + line;
        return Frames(InputFrames);
    }

    void Leave() {
        // hovered is cleared even when nothing was hovered, so Leave can run before any pointer
        // move.
        if (hovered != null) PointerInput.Exit(hovered);
        hovered = null;
    }

    /// <summary>
    /// Returns "", so a successful command prints nothing.
    /// </summary>
    string Frames(int n) {
        for (int i = 0; i < n; i++) EngineLoop.Frame();
        return "";
    }

    static IEnumerable<GameObject> Children(GameObject o) {
        for (int i = 0; i < o.transform.childCount; i++) yield return o.transform.GetChild(i).gameObject;
    }

    static string TextOf(GameObject o, string child) {
        // Newlines become " / " so each on-screen text stays on one output line; a child with that
        // name must exist.
        return o.transform.Find(child).GetComponent<Text>().text.Replace("\n", " / ");
    }

    static string Num(float f) {
        // Up to two decimals in the invariant culture: 0.456 gives "0.46", and 2 gives "2".
        return f.ToString("0.##", CultureInfo.InvariantCulture);
    }

    static string ItemName(ItemType t) {
        return ItemDatabase.GetItemDataForItemType(t).Name;
    }

    /// <summary>
    /// Sections print in a fixed order, and the optional ones appear only while visible. Each call
    /// updates heard, so a second call right after the first lists no sounds.
    /// </summary>
    public string Screen() {
        StringBuilder s = new StringBuilder();
        if (Scene.TutorialPanel.activeInHierarchy)
            s.AppendLine("Tutorial at " + Scene.TutorialPanel.transform.position + ": " + TextOf(Scene.TutorialPanel, "TutorialText"));
        if (Scene.QuestPanel.activeInHierarchy) s.AppendLine("Quest: " + TextOf(Scene.QuestPanel, "QuestText"));
        // A button counts as selected when the active frame's squared distance to it is under
        // 0.01, that is, within 0.1 units.
        s.AppendLine("Inventory: " + string.Join(" | ", Children(Scene.InventoryPanel).Select(b => ItemName(b.GetComponent<InventoryButton>().itemType) + " " + TextOf(b, "Amount")
            + (Scene.SelectionFrame.activeSelf && (Scene.SelectionFrame.transform.position - b.transform.position).sqrMagnitude < 0.01f ? " [selected]" : ""))));
        s.AppendLine("Resources: " + string.Join(" | ", Children(Scene.ResourcesPanel).Select(r => TextOf(r, "Name") + " " + TextOf(r, "Amount"))));
        s.AppendLine("Crafting: " + string.Join(" | ", Children(Scene.CraftingPanel).Select(c => TextOf(c, "ResultName")
            + (c.transform.Find("NewText").gameObject.activeSelf ? " (new)" : "") + (c.GetComponent<Button>().interactable ? "" : " (dimmed, can't be pressed)"))));
        if (Scene.ProgressBar.transform.Find("RecipeName").gameObject.activeSelf) {
            Slider slider = Scene.ProgressBar.GetComponent<Slider>();
            s.AppendLine("Crafting progress: " + TextOf(Scene.ProgressBar, "RecipeName") + " " + Num(slider.value) + "/" + Num(slider.maxValue));
        }
        if (Scene.Tooltip.activeInHierarchy) s.AppendLine("Tooltip at " + Scene.Tooltip.transform.position + ": " + TextOf(Scene.Tooltip, "TooltipText"));
        foreach (FloatingText ft in UnityEngine.Object.FindObjectsOfType<FloatingText>())
            s.AppendLine("Floating text \"" + ft.GetComponent<Text>().text + "\" at " + ft.transform.position + ", alpha " + Num(ft.GetComponent<Text>().color.a));
        if (Scene.Star.GetComponent<RawImage>().enabled)
            s.AppendLine("Star: scale " + Num(Scene.Star.transform.localScale.x) + ", spin " + Num(Scene.Star.transform.localRotation.eulerAngles.z));
        if (Scene.ShovelButton.activeSelf) s.AppendLine("Shovel button");
        if (Scene.ShovelCancelButton.activeSelf) s.AppendLine("Shovel cancel button");
        if (Scene.ShovelCursor.activeSelf) s.AppendLine("Shovel cursor at " + Scene.ShovelCursor.transform.position);
        // Cells are walked by index from 0 and printed with the world offsets added back; a cell
        // with no ground block is left out.
        for (int x = 0; x < WorldState.xSize; x++)
            for (int z = 0; z < WorldState.zSize; z++) {
                WorldBlock ground = WorldState.GetInstance().BlockAt(x, z);
                if (ground != null) s.AppendLine("Cell " + (x + WorldState.xOffset) + " " + (z + WorldState.zOffset) + ": " + Describe(ground) + Describe(WorldState.GetInstance().SurfaceAt(x, z)));
            }
        foreach (ParticleSystem fx in UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Where(p => p.gameObject.name == "GrowthFX"))
            s.AppendLine("Growth effect at " + fx.transform.position);
        // The highlight's position becomes a cell in the same way, with the offsets added.
        LogicalPosition h = new LogicalPosition(Scene.HighlightBlock.transform.position);
        s.AppendLine(!Scene.HighlightBlock.activeSelf ? "Highlight hidden" : "Highlight on " + (h.x + WorldState.xOffset) + " " + (h.z + WorldState.zOffset)
            + (Scene.HighlightBlock.transform.Find("RotationArrow").gameObject.activeSelf ? " with rotation arrow" : ""));
        s.AppendLine("Camera at " + Camera.main.transform.position + ", size " + Num(Camera.main.orthographicSize));
        List<string> sounds = new List<string>();
        foreach (AudioSource a in Scene.Game.GetComponentsInChildren<AudioSource>()) {
            int before;
            heard.TryGetValue(a, out before);
            // A source at 3 plays that stood at 1 last time prints as its name followed by " x2";
            // a single new play prints the name alone.
            if (a.timesPlayed > before) sounds.Add(a.gameObject.name + (a.timesPlayed - before > 1 ? " x" + (a.timesPlayed - before) : ""));
            heard[a] = a.timesPlayed;
        }
        s.AppendLine("Sounds: " + (sounds.Count > 0 ? string.Join(", ", sounds) : "none"));
        return s.ToString();
    }

    static string Describe(WorldBlock block) {
        if (block == null) return "";
        // Dirt and flooring print bare and every other type gets a " + " prefix, so a ground block
        // followed by its surface block reads as one joined description.
        string s = (block.blockType == WorldBlockType.DIRT || block.blockType == WorldBlockType.FLOORING ? "" : " + ")
            + WorldBlockDatabase.GetWorldBlockDataForBlock(block.blockType).InternalName;
        Bamboo bamboo = block.GetComponent<Bamboo>();
        // Bamboo adds its growth, the height of its stalk base, and whether the full-growth
        // geometry is showing.
        if (bamboo != null)
            s += " growth " + Num(bamboo.Growth) + ", stalk " + Num(bamboo.StalkBase.transform.localPosition.y) + (bamboo.FullGrowthGeo.activeSelf ? ", full growth" : "");
        Rotatable turn = block.GetComponent<Rotatable>();
        // A Rotatable block adds its facing and its world yaw in degrees.
        if (turn != null) s += " facing " + turn.currentFacing + ", yaw " + Num(block.transform.rotation.eulerAngles.y);
        return s;
    }
}
