/*
 * Builds the whole game scene in code. It makes the block and UI prefabs first, then the camera,
 * the Game object carrying every processor, and the canvas panels, and then fills the components'
 * public fields with these objects and sounds. EngineLoop.Reset at the start keeps the loop
 * loading, so no Awake runs while objects are made and wired; EngineLoop.Load at the end wakes the
 * scene with every field already set. EngineLoop.Asset pulls the prefabs out of the scene, and the
 * block prefabs are also registered with Resources. Session drives and prints the game through the
 * public GameObject fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the editor's part: builds the scene and the prefabs in code, wires the inspector fields,
/// then loads the scene on the engine stand-in.
/// </summary>
public class SceneBuilder {
    /// <summary>
    /// Scene objects that Session presses, hovers and reads; the constructor sets each of them
    /// once.
    /// </summary>
    public GameObject Game, HighlightBlock, TutorialPanel, QuestPanel, ShovelButton, ShovelCancelButton, ShovelCursor;
    public GameObject InventoryPanel, ResourcesPanel, SelectionFrame, CraftingPanel, ProgressBar, Tooltip, Star;

    /// <summary>
    /// Every block prefab made by Block, kept so they can all be registered with Resources in one
    /// pass once they are built.
    /// </summary>
    List<GameObject> blocks = new List<GameObject>();

    public SceneBuilder() {
        // Clears any earlier scene, assets, clock and input and switches the loop into loading, so
        // a second SceneBuilder starts from empty and nothing wakes before Load.
        EngineLoop.Reset();
        // Prefabs first: WorldBlockDatabase loads them when it wakes.
        Block("Dirt", WorldBlockType.DIRT);
        Block("Flooring", WorldBlockType.FLOORING);
        GameObject bamboo = Block("Bamboo", WorldBlockType.BAMBOO, typeof(Bamboo));
        Bamboo b = bamboo.GetComponent<Bamboo>();
        // Children made under the bamboo prefab belong to its tree, so Asset below takes them out
        // of the scene along with it; Session's Describe reads StalkBase's height and
        // FullGrowthGeo's active flag.
        b.StalkBase = Make("StalkBase", bamboo.transform);
        b.FullGrowthEffect = Make("FullGrowthEffect", bamboo.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        b.FullGrowthGeo = Make("FullGrowthGeo", bamboo.transform);
        Block("BambooBundle", WorldBlockType.BAMBOO_BUNDLE, typeof(BambooBundle));
        // Panda, Koala and BlowgunVacuum also carry Rotatable, which is what makes Session print a
        // facing and yaw for them.
        Block("Panda", WorldBlockType.PANDA, typeof(Panda), typeof(Rotatable));
        Block("PandaPoo", WorldBlockType.PANDAPOO, typeof(PandaPoo));
        Block("Koala", WorldBlockType.KOALA, typeof(Koala), typeof(Rotatable));
        Block("BlowgunVacuum", WorldBlockType.BLOWGUNVACUUM, typeof(BlowgunVacuum), typeof(Rotatable));
        Block("MagicalPool", WorldBlockType.MAGICALPOOL, typeof(MagicalPool));
        Block("Trophy", WorldBlockType.TROPHY, typeof(Trophy));
        // Asset removes each prefab tree from the scene, so it is never found, updated or woken,
        // and Register files it under its object name, for example "BlockDirt" for the Dirt block.
        foreach (GameObject prefab in blocks)
            Resources.Register(prefab.name, EngineLoop.Asset(prefab));

        // Session looks up the UI prefabs' child objects by name ("Amount", "Name", "ResultName",
        // "NewText"), so renaming one breaks the screen printout.
        GameObject inventoryButton = Ui("InventoryButton", null, 0, 0, 64, 64, typeof(Image), typeof(InventoryButton), typeof(Button));
        inventoryButton.GetComponent<Button>().onClick.AddListener(inventoryButton.GetComponent<InventoryButton>().InventoryButtonClicked);
        Ui("Image", inventoryButton.transform, 0, 0, 64, 64, typeof(Image));
        Label("Amount", inventoryButton.transform, 40, 0, "");
        GameObject resourceLabel = Ui("ResourceLabel", null, 0, 0, 160, 32);
        Ui("Icon", resourceLabel.transform, 0, 0, 32, 32, typeof(Image));
        Label("Name", resourceLabel.transform, 40, 0, "");
        Label("Amount", resourceLabel.transform, 120, 0, "");
        GameObject craftingButton = Ui("CraftingButton", null, 0, 0, 96, 96, typeof(Image), typeof(CraftingButton), typeof(Button));
        craftingButton.GetComponent<Button>().onClick.AddListener(craftingButton.GetComponent<CraftingButton>().Craft);
        Label("ResultName", craftingButton.transform, 0, -40, "");
        Ui("ResultImage", craftingButton.transform, 0, 0, 64, 64, typeof(Image));
        Label("NewText", craftingButton.transform, 30, 40, "new");
        GameObject floatingText = Make("FloatingText", null, typeof(Text), typeof(FloatingText));
        GameObject growthFX = Make("GrowthFX", null, typeof(ParticleSystem));
        // These UI prefabs are not registered with Resources; components reach them only through
        // the fields filled further down.
        foreach (GameObject prefab in new[] { inventoryButton, resourceLabel, craftingButton, floatingText, growthFX })
            EngineLoop.Asset(prefab);

        // The scene
        GameObject camera = Make("Main Camera", null, typeof(Camera));
        // Ten units above the origin. The camera's screen mapping uses its X and Z position, so
        // world X 0, Z 0 falls at the screen's centre, which is where a click on cell 0 0 lands.
        camera.transform.position = new Vector3(0, 10, 0);
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        // One object carries every database and processor, so they all wake in the same Load pass.
        Game = Make("Game", null, typeof(PlayerState), typeof(ItemDatabase), typeof(WorldBlockDatabase), typeof(RecipeDatabase),
            typeof(StartupInitialization), typeof(FloatingTextManager), typeof(PlayerCommandProcessor), typeof(TutorialManager),
            typeof(GodHand), typeof(CraftingProcessor), typeof(UIInventoryProcessor), typeof(BambooProcessor),
            typeof(BlowgunVacuumProcessor), typeof(KoalaProcessor), typeof(PandaProcessor), typeof(MagicalPoolProcessor),
            typeof(RotatableProcessor), typeof(CameraUpdater));
        // Session turns this object's position into a cell and looks up its RotationArrow child by
        // name.
        HighlightBlock = Make("HighlightBlock", null);
        GameObject rotationArrow = Make("RotationArrow", HighlightBlock.transform);

        // Ui places the panels below at these local X and Y offsets within the 1280 by 720 canvas.
        GameObject canvas = Ui("Canvas", null, 0, 0, 1280, 720, typeof(Canvas));
        // Each row is a name suffix followed by X and Y: the row {1, 640, 200} becomes
        // TutorialLocation1 at 640, 200, because a whole float converts to text without decimals.
        float[][] anchors = { new float[] { 1, 640, 200 }, new float[] { 3, 200, 160 }, new float[] { 4, 640, 420 }, new float[] { 5, 640, 460 },
            new float[] { 7, 640, 420 }, new float[] { 9, 1080, 120 }, new float[] { 11, 300, 520 } };
        foreach (float[] a in anchors)
            Ui("TutorialLocation" + a[0], canvas.transform, a[1], a[2], 360, 80, typeof(Image), typeof(TutorialAnchor));
        TutorialPanel = Ui("TutorialPanel", canvas.transform, 640, 360, 420, 100, typeof(Image));
        Text tutorialText = Label("TutorialText", TutorialPanel.transform, 0, 0, "Welcome to your Small World! Click anywhere to begin.");
        QuestPanel = Ui("QuestPanel", canvas.transform, 1040, 600, 400, 100, typeof(Image));
        Text questText = Label("QuestText", QuestPanel.transform, 0, 0, "");
        // Starts hidden; Screen prints the quest line only while the panel is active.
        QuestPanel.SetActive(false);
        // Both shovel buttons share one spot, and they start hidden along with the cursor.
        // Session's press command finds them by these exact names.
        ShovelButton = Ui("ShovelButton", canvas.transform, 1200, 60, 64, 64, typeof(Image), typeof(Button));
        ShovelCancelButton = Ui("ShovelCancelButton", canvas.transform, 1200, 60, 64, 64, typeof(Image), typeof(Button));
        ShovelCursor = Ui("ShovelCursor", canvas.transform, 0, 0, 32, 32, typeof(Image));
        foreach (GameObject hidden in new[] { ShovelButton, ShovelCancelButton, ShovelCursor })
            hidden.SetActive(false);
        InventoryPanel = Ui("InventoryPanel", canvas.transform, 40, 60, 600, 64, typeof(Image), typeof(HorizontalLayoutGroup));
        ResourcesPanel = Ui("ResourcesPanel", canvas.transform, 700, 60, 400, 32, typeof(HorizontalLayoutGroup));
        // Session marks an inventory button [selected] when this frame is active and lies within
        // 0.1 units of it.
        SelectionFrame = Ui("InventorySelectionFrame", canvas.transform, 0, 0, 64, 64, typeof(Image));
        CraftingPanel = Ui("CraftingPanel", canvas.transform, 40, 640, 900, 96, typeof(Image), typeof(Crafter), typeof(HorizontalLayoutGroup));
        ProgressBar = Ui("CraftingProgressBar", canvas.transform, 40, 520, 300, 24, typeof(Slider), typeof(CraftingProgressBar));
        // The progress bar follows the crafting panel's Crafter; Screen shows progress only while
        // the RecipeName label below is active.
        ProgressBar.GetComponent<CraftingProgressBar>().Crafter = CraftingPanel.GetComponent<Crafter>();
        Ui("Background", ProgressBar.transform, 0, 0, 300, 24, typeof(Image));
        Ui("Fill Area", ProgressBar.transform, 0, 0, 300, 24, typeof(Image));
        Label("RecipeName", ProgressBar.transform, 0, 30, "");
        Tooltip = Ui("Tooltip", canvas.transform, 0, 0, 240, 140, typeof(Image), typeof(TooltipHelper));
        TooltipHelper tooltip = Tooltip.GetComponent<TooltipHelper>();
        tooltip.tooltipRect = Tooltip.GetComponent<RectTransform>();
        tooltip.tooltipText = Label("TooltipText", Tooltip.transform, 0, 0, "");
        // Screen prints the star only while its RawImage is enabled.
        Star = Ui("GlamStar", canvas.transform, 640, 360, 128, 128, typeof(RawImage), typeof(FlyingStar));

        // The inspector's fields
        GodHand hand = Game.GetComponent<GodHand>();
        hand.ShovelCursor = ShovelCursor;
        hand.HighlightBlock = HighlightBlock;
        hand.RotationArrow = rotationArrow;
        hand.ShovelButton = ShovelButton;
        hand.ShovelCancelButton = ShovelCancelButton;
        // The scene's shovel buttons get their handlers here; PointerInput.Click invokes these
        // listeners when Session presses them.
        ShovelButton.GetComponent<Button>().onClick.AddListener(hand.ShovelButtonClicked);
        ShovelCancelButton.GetComponent<Button>().onClick.AddListener(hand.CancelShovelButtonClicked);
        TutorialManager tutorial = Game.GetComponent<TutorialManager>();
        tutorial.TutorialCanvas = canvas.GetComponent<Canvas>();
        tutorial.TutorialPanel = TutorialPanel;
        tutorial.TutorialText = tutorialText;
        tutorial.ShovelButton = ShovelButton;
        tutorial.QuestPanel = QuestPanel;
        tutorial.QuestText = questText;
        tutorial.GlamStar = Star.GetComponent<FlyingStar>();
        // Sound needs Game to be set, because each clip becomes a named child of it; Session
        // reports plays by these child names.
        tutorial.audioQuestComplete = Sound("QuestComplete");
        Game.GetComponent<PlayerCommandProcessor>().blockPlace = Sound("Place");
        BambooProcessor bambooProcessor = Game.GetComponent<BambooProcessor>();
        // Each clip is its own AudioSource, so Session counts the grow and harvest sounds
        // separately.
        bambooProcessor.growClips = new[] { Sound("Grow1"), Sound("Grow2"), Sound("Grow3") };
        bambooProcessor.harvestClip = new[] { Sound("Harvest1"), Sound("Harvest2") };
        CraftingProcessor crafting = Game.GetComponent<CraftingProcessor>();
        crafting.CraftingPanel = CraftingPanel;
        crafting.CraftingButtonPrefab = craftingButton;
        UIInventoryProcessor inventory = Game.GetComponent<UIInventoryProcessor>();
        inventory.inventoryParent = InventoryPanel;
        inventory.inventoryButtonPrefab = inventoryButton;
        inventory.inventorySelectionFrame = SelectionFrame;
        inventory.resourcesParent = ResourcesPanel;
        inventory.resourcesPrefab = resourceLabel;
        Game.GetComponent<MagicalPoolProcessor>().GrowthFX = growthFX;
        Game.GetComponent<FloatingTextManager>().FloatingTextPrefab = floatingText;

        // Wakes the root objects still in the scene; the prefabs were taken out and stay asleep.
        EngineLoop.Load();
    }

    /// <summary>
    /// A null parent leaves the object at the root, and roots are where Load starts waking.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components) {
        GameObject go = new GameObject(name, components);
        go.transform.SetParent(parent);
        return go;
    }

    static GameObject Ui(string name, Transform parent, float x, float y, float width, float height, params Type[] components) {
        // RectTransform goes first so the sizeDelta line can find it; X and Y are local to the
        // parent, and width and height become sizeDelta.
        GameObject go = Make(name, parent, components.Prepend(typeof(RectTransform)).ToArray());
        go.transform.localPosition = new Vector3(x, y, 0);
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return go;
    }

    static Text Label(string name, Transform parent, float x, float y, string text) {
        // Every label is 120 by 24; only its position and its text vary.
        Text label = Ui(name, parent, x, y, 120, 24, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    AudioSource Sound(string name) {
        return Make(name, Game.transform, typeof(AudioSource)).GetComponent<AudioSource>();
    }

    // A world block prefab, registered for Resources.Load as "Block" + its internal name.
    GameObject Block(string internalName, WorldBlockType type, params Type[] components) {
        // WorldBlock is added after the listed components and given the block type, and the object
        // is queued for registration.
        GameObject go = Make("Block" + internalName, null, components);
        go.AddComponent<WorldBlock>().blockType = type;
        blocks.Add(go);
        return go;
    }
}
