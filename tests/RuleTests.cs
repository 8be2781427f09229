/*
 * Tests the game's rules on a fresh scene: grid position conversion, XML item and recipe parsing,
 * ground and surface placement, inventory and reagents, crafter states and a koala giving up. Most
 * tests drive a TestScene with click, wait and select lines. They then read the world through the
 * static Ground and Top helpers and the player's item counts. Scenes reset the WorldState and
 * TooltipHelper statics, so earlier tests leave nothing behind.
 */
using System.Globalization;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;
using static TestScene;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests {
    [Fact]
    public void LogicalPositionsAroundTheOffset() {
        TestScene t = new TestScene(0);
        LogicalPosition lp = WorldState.GetInstance().LogicalPositionFromWorldPosition(new Vector3(-2.4f, 0.5f, 3.6f));
        // The world point rounds to cells -2 and 4, shifted by the scene offsets. The return trip
        // gives back those cells, with y dropped to 0.
        Assert.Equal((48, 54), (lp.x, lp.z));
        Vector3 back = WorldState.GetInstance().WorldPositionFromLogicalPosition(lp);
        Assert.Equal((-2f, 0f, 4f), (back.x, back.y, back.z));
        (Direction, int, int)[] steps = { (Direction.North, 49, 54), (Direction.East, 48, 53), (Direction.South, 47, 54), (Direction.West, 48, 55) };
        // North raises x, South lowers x, East lowers z and West raises z.
        foreach ((Direction d, int x, int z) in steps) {
            LogicalPosition next = LogicalPosition.NextLogicalPosition(lp, d);
            Assert.Equal((x, z), (next.x, next.z));
        }
    }

    [Fact]
    public void ItemDataLeavesOptionalFieldsUnset() {
        XmlDocument doc = new XmlDocument();
        // Resource 'maybe' and PlaceAsGround 'yes' both read as false, while 'True' reads as true.
        // PlaceAs and PlaceOnOnly are absent, so they stay NONE.
        doc.LoadXml("<Item Type='TROPHY' Resource='maybe'><Name>T</Name><InternalName>T</InternalName><Description>D</Description>"
            + "<PlaceAsGround>yes</PlaceAsGround><PlaceAsSurface>True</PlaceAsSurface></Item>");
        ItemData item = new ItemData(doc.DocumentElement);
        Assert.Equal((WorldBlockType.NONE, WorldBlockType.NONE), (item.PlaceAs, item.PlaceOnOnly));
        Assert.Equal((false, false, true), (item.Resource, item.PlaceAsGround, item.PlaceAsSurface));
    }

    [Fact]
    public void RecipeCraftingTimeReadsADotUnderACommaLocale() {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml("<Recipe ItemType='PANDA'><Context>None</Context><QuestUnlockState>0</QuestUnlockState>"
            + "<CraftingTime>1.5</CraftingTime><Reagents/></Recipe>");
        // A culture with a comma decimal and a dot grouping separator, so only a
        // culture-independent parse reads "1.5" as 1.5.
        CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo before = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = comma;
        // The finally block restores the culture for the tests that follow.
        try { Assert.Equal(1.5f, new Recipe(doc.DocumentElement).CraftingTime); }
        finally { CultureInfo.CurrentCulture = before; }
    }

    [Fact]
    public void GroundNeedsANeighbourAndAFreeCell() {
        TestScene t = new TestScene(0);
        // With the opening click not yet made, clicking 9 9 lays the starting ground at 0 0, not
        // at the clicked cell, and gives 10 dirt.
        t.Do("click 9 9");
        Assert.NotNull(Ground(0, 0));
        Assert.Null(Ground(9, 9));
        Assert.Equal(10, t.Has(ItemType.DIRT));
        // An occupied cell and a cell with no neighbouring ground each spend no dirt and play no
        // sound.
        string s = t.Do("click 0 0", "click 2 0");
        Assert.Equal(10, t.Has(ItemType.DIRT));
        Assert.Contains("Sounds: none", s);
        // Back at tutorial step 0, a placement command queued straight onto the player, even at
        // neighbouring cell 1 0, lays no ground.
        t.Game<TutorialManager>().CurrentTutorialIndex = 0;
        t.Player.commandList.Add(new InputCommand { command = Command.PLACEBLOCK, positionData = new Vector3(1, 0, 0) });
        t.Do("wait 0.1");
        Assert.Null(Ground(1, 0));
    }

    [Fact]
    public void SurfacesNeedTheirGroundAndAFreeCell() {
        TestScene t = new TestScene();
        t.Place(ItemType.FLOORING, "1 0");
        // The seed is refused on this flooring and stays in the inventory.
        t.Place(ItemType.BAMBOO_SEED, "1 0");
        Assert.Null(Top(1, 0));
        Assert.Equal(1, t.Has(ItemType.BAMBOO_SEED));
        // Of three trophies, only the first lands. The repeat on 1 0 and the cell 0 1 with no
        // ground are refused, so two are left.
        t.Place(ItemType.TROPHY, "1 0", "1 0", "0 1");
        Assert.Equal(WorldBlockType.TROPHY, Top(1, 0).blockType);
        Assert.Equal(2, t.Has(ItemType.TROPHY));
        Assert.Null(Ground(0, 1));
        // With the selected slot emptied, a click places nothing.
        t.Player.GetCurrentlySelectedInventorySlot().Count = 0;
        t.Do("click 0 0");
        Assert.Null(Top(0, 0));
    }

    [Fact]
    public void PlayerStateSlotsReagentsAndSelection() {
        TestScene t = new TestScene(0);
        PlayerState p = t.Player;
        p.GrantItem(null, ItemType.BAMBOO, 14);
        p.GrantItem(null, ItemType.BAMBOO, 1);
        // Both grants stack into one slot.
        Assert.Single(p.GetFullInventory());
        Assert.Equal(15, t.Has(ItemType.BAMBOO));
        Recipe vacuum = RecipeDatabase.GetRecipeForItemType(ItemType.BLOWGUNVACUUM);
        Assert.False(p.HasReagentsForRecipe(vacuum));
        p.GrantItem(null, ItemType.BAMBOO_SEED, 1);
        Assert.True(p.HasReagentsForRecipe(vacuum));
        // Charging empties both the bamboo and the seed counts.
        p.ChargeReagentsForRecipe(vacuum);
        Assert.Equal((0, 0), (t.Has(ItemType.BAMBOO), t.Has(ItemType.BAMBOO_SEED)));
        p.SelectItemType(ItemType.BAMBOO_SEED);
        // Selecting a type the player doesn't hold keeps the earlier selection.
        p.SelectItemType(ItemType.PANDA);
        Assert.Equal(ItemType.BAMBOO_SEED, p.GetCurrentlySelectedInventorySlot().itemType);
    }

    [Fact]
    public void CrafterQueuesOnlyWithReagentsAndStartsForOneFrame() {
        TestScene t = new TestScene();
        Crafter crafter = t.Session.Scene.CraftingPanel.GetComponent<Crafter>();
        Recipe chow = RecipeDatabase.GetRecipeForItemType(ItemType.BAMBOO_BUNDLE);
        t.Player.GrantItem(null, ItemType.BAMBOO, 2);
        // Two bamboo are too few for the bundle, so nothing is queued or charged.
        crafter.QueueRecipe(chow);
        Assert.Empty(crafter.ActiveRecipes);
        Assert.Equal(2, t.Has(ItemType.BAMBOO));
        t.Player.GrantItem(null, ItemType.BAMBOO, 1);
        crafter.QueueRecipe(chow);
        // The Starting state lasts exactly one frame before Crafting.
        EngineLoop.Frame();
        Assert.Equal(Crafter.CraftState.Starting, crafter.state);
        EngineLoop.Frame();
        Assert.Equal(Crafter.CraftState.Crafting, crafter.state);
    }

    [Fact]
    public void KoalaGivesUpWhenTheCellIsTaken() {
        TestScene t = new TestScene();
        t.Do("click 1 0");
        t.Place(ItemType.KOALA, "1 0");
        t.Player.GrantItem(null, ItemType.BAMBOO, 3);
        t.Do("wait 1");
        // The trophy takes cell 0 0 while the koala waits. The koala shows ":(" and never ":)",
        // and the bamboo is not spent.
        t.Place(ItemType.TROPHY, "0 0");
        string s = t.Do("wait 3");
        Assert.Contains("Floating text \":(\"", s);
        Assert.DoesNotContain(":)", s);
        Assert.Equal(3, t.Has(ItemType.BAMBOO));
    }
}
