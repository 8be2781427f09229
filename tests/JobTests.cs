/*
 * Each test builds a fresh TestScene and drives it with text commands: clicks on cells written as
 * x and y, key presses, button presses, selections, hovers and waits in game seconds. It then
 * checks the screen text the session reports, or the objects and item counts found in the scene.
 * Ground and Top give the ground and surface block of a cell, and Has gives how many of an item
 * the player holds. Time.deltaTime here is a fixed 1/60 s, so the timed checks below can use
 * narrow ranges.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestScene;

/// <summary>
/// One test for each job in the list of jobs, played as the start plays it.
/// </summary>
public class JobTests {
    [Fact]
    public void StartLoadsTheDataAndShowsTheOpeningText() {
        TestScene t = new TestScene(0);
        // Every item type after the first enum value must have data whose itemType is that same
        // value, and likewise for block prefabs below, so a missing or mismatched entry fails
        // here.
        foreach (ItemType i in Enum.GetValues(typeof(ItemType)).Cast<ItemType>().Skip(1))
            Assert.Equal(i, ItemDatabase.GetItemDataForItemType(i).itemType);
        foreach (WorldBlockType b in Enum.GetValues(typeof(WorldBlockType)).Cast<WorldBlockType>().Skip(1))
            Assert.Equal(b, WorldBlockDatabase.GetWorldBlockDataForBlock(b).Prefab.GetComponent<WorldBlock>().blockType);
        Assert.Equal(7, RecipeDatabase.GetAllRecipesForContext("None").Count());
        string s = t.Session.Screen();
        Assert.StartsWith("Tutorial at (640, 360, 0): Welcome", s);
        // At start only the tutorial text shows; the quest, crafting progress, tooltip, star,
        // shovel and cell lines must all be absent.
        foreach (string hidden in new[] { "Quest", "Crafting progress", "Tooltip", "Star", "Shovel", "Cell" })
            Assert.DoesNotContain(hidden, s);
        Assert.All(UnityEngine.Object.FindObjectsOfType<TutorialAnchor>(), a => Assert.False(a.GetComponent<Image>().enabled));
        Assert.False(t.Session.Scene.SelectionFrame.activeSelf);
    }

    [Fact]
    public void TutorialLeadsIntoTheQuests() {
        TestScene t = new TestScene(0);
        // The first click goes to the welcome text, not to placing: dirt is still 10 afterwards,
        // and the next tip moves to (640, 200).
        string s = t.Do("click 0 0");
        Assert.Contains("Tutorial at (640, 200, 0): Let's grow", s);
        Assert.Contains("Inventory: Dirt 10 [selected]", s);
        Assert.NotNull(Ground(0, 0));
        // Four clicks here and six at the next step, ten in all, each on an empty cell beside
        // ground, match the 10 dirt shown at the start; the seed message only comes after them.
        t.Do("click 1 0", "click 2 0", "click 3 0", "click 4 0");
        Assert.Equal(2, t.Game<TutorialManager>().CurrentTutorialIndex);
        s = t.Do("click 0 1", "click 1 1", "click 2 1", "click 3 1", "click 4 1", "click 5 0");
        Assert.Contains("Tutorial at (200, 160, 0): You found a bamboo seed!", s);
        Assert.Contains("(640, 420, 0): Plant the seed", t.Do("select BAMBOO_SEED"));
        // With the seed selected, clicking 1 0 plants it, and a second click on the bamboo moves
        // the tutorial to index 6.
        Assert.Contains("(640, 460, 0): Click the bamboo", t.Do("click 1 0"));
        t.Do("click 1 0");
        Assert.Equal(6, t.Game<TutorialManager>().CurrentTutorialIndex);
        // The first harvest is not checked; the second yields the extra seed that the next tip
        // announces.
        t.GrowAndHarvest("1 0");
        Assert.Contains("(640, 420, 0): You got another seed!", t.GrowAndHarvest("1 0"));
        t.Do("click 2 0");
        Assert.Equal(8, t.Game<TutorialManager>().CurrentTutorialIndex);
        // Key B, which grants 10 bamboo (see DebugKeyGrantsBamboo), also brings the shovel tip and
        // its button here.
        s = t.Do("key B");
        Assert.Contains("(1080, 120, 0): Use the shovel", s);
        Assert.Contains("Shovel button", s);
        s = t.Do("press ShovelButton");
        Assert.Contains("(300, 520, 0): You've unlocked uses", s);
        Assert.Contains("Crafting: Panda Chow (new) | Panda (new)", s);
        // Cancelling the shovel and then crafting Panda Chow ends the tutorial, after which the
        // first quest line shows.
        s = t.Do("press ShovelCancelButton", "craft BAMBOO_BUNDLE");
        Assert.Contains("Quest: Place a Panda in your Small World.", s);
    }

    [Fact]
    public void QuestsFollowInOrder() {
        TestScene t = new TestScene();
        t.Do("click 1 0");
        TutorialManager tutorial = t.Game<TutorialManager>();
        // Quest mode is switched on directly, skipping the tutorial; a star at scale 4 and the
        // QuestComplete sound show within 0.1 s, and the star is gone 1.5 s later.
        tutorial.QuestMode = true;
        tutorial.QuestPanel.SetActive(true);
        string s = t.Do("wait 0.1");
        Assert.Contains("Quest: Place a Panda", s);
        Assert.Contains("Star: scale 4.", s);
        Assert.Contains("Sounds: QuestComplete", s);
        Assert.DoesNotContain("Star", t.Do("wait 1.5"));
        s = t.Place(ItemType.PANDA, "1 0");
        Assert.Contains("Quest: Feed your Panda some Panda Chow.", s);
        Assert.Contains("Crafting: Flooring (new)", s);
        // Chow at 0 0 lies in front of the panda at 1 0, as in PandaEatsTheChowInFront, and about
        // 10 s of eating completes the feeding quest.
        t.Place(ItemType.BAMBOO_BUNDLE, "0 0");
        s = t.Do("wait 10.2");
        Assert.Contains("Quest: Have at least 2 Pandas.", s);
        Assert.Contains("Blowgun Vacuum (new)", s);
        // The second panda needs its own ground first, at 1 1.
        t.Place(ItemType.DIRT, "1 1");
        Assert.Contains("Quest: Grow your Small World", t.Place(ItemType.PANDA, "1 1"));
        // Range(2, 16) gives cells 2 0 to 17 0; these sixteen leave the quest index at 4, and dirt
        // at 18 0 completes the quest.
        t.Place(ItemType.DIRT, Enumerable.Range(2, 16).Select(x => x + " 0").ToArray());
        Assert.Equal(4, tutorial.QuestIndex);
        s = t.Place(ItemType.DIRT, "18 0");
        Assert.Contains("Quest: Have at least 2 Koalas.", s);
        Assert.Contains("Koala (new)", s);
        t.Place(ItemType.KOALA, "2 0");
        Assert.Contains("Quest: Place a Magical Pool", t.Place(ItemType.KOALA, "3 0"));
        s = t.Place(ItemType.MAGICALPOOL, "4 0");
        Assert.Contains("Quest: Place a Trophy", s);
        Assert.Contains("Trophy (new)", s);
        Assert.Contains("Quest: Thank you for playing", t.Place(ItemType.TROPHY, "5 0"));
    }

    [Fact]
    public void GroundGoesNextToABlock() {
        TestScene t = new TestScene();
        // Cell 0 1 touches the ground at 0 0, so the click places dirt there and the stack drops
        // from 10 to 9.
        string s = t.Do("click 0 1");
        Assert.Equal(WorldBlockType.DIRT, Ground(0, 1).blockType);
        Assert.Contains("Dirt 9 [selected]", s);
        Assert.Contains("Sounds: Place", s);
        // Flooring counts as ground, so it can extend the ground from 0 1.
        t.Place(ItemType.FLOORING, "0 2");
        Assert.Equal(WorldBlockType.FLOORING, Ground(0, 2).blockType);
        Assert.Equal(0, t.Has(ItemType.FLOORING));
    }

    [Fact]
    public void SurfaceItemsGoOnGround() {
        TestScene t = new TestScene();
        // Six dirt cells beside 0 0 give a row of seven cells, 0 0 to 6 0, for the seed and the
        // six items.
        t.Do("click 1 0", "click 2 0", "click 3 0", "click 4 0", "click 5 0", "click 6 0");
        t.Place(ItemType.BAMBOO_SEED, "0 0");
        Assert.NotNull(Top(0, 0).GetComponent<Bamboo>());
        ItemType[] items = { ItemType.BAMBOO_BUNDLE, ItemType.PANDA, ItemType.KOALA, ItemType.BLOWGUNVACUUM, ItemType.MAGICALPOOL, ItemType.TROPHY };
        for (int x = 1; x <= 6; x++) {
            t.Place(items[x - 1], x + " 0");
            // Each item becomes the block type of the same name, compared as strings because
            // ItemType and WorldBlockType are separate enums.
            Assert.Equal(items[x - 1].ToString(), Top(x, 0).blockType.ToString());
            Assert.Equal(0, t.Has(items[x - 1]));
        }
    }

    [Fact]
    public void ShovelTakesTheSurfaceThenTheGround() {
        TestScene t = new TestScene();
        t.Do("click 1 0");
        t.Place(ItemType.PANDA, "1 0");
        // The shovel button is shown directly, without the tutorial step that reveals it.
        t.Game<TutorialManager>().ShovelButton.SetActive(true);
        string s = t.Do("press ShovelButton");
        Assert.Contains("Shovel cancel button\nShovel cursor at", s);
        Assert.DoesNotContain("Shovel button", s);
        // The first shovel click takes the panda back into the inventory and leaves the dirt; the
        // second takes the dirt, so the stack goes 10, 9 after placing 1 0, then 10 again.
        t.Do("click 1 0");
        Assert.Null(Top(1, 0));
        Assert.Equal(1, t.Has(ItemType.PANDA));
        s = t.Do("click 1 0");
        Assert.Null(Ground(1, 0));
        Assert.Equal(10, t.Has(ItemType.DIRT));
        Assert.Contains("Shovel cursor at " + Input.mousePosition, s);
        // A click on 9 9, away from all blocks, leaves shovel mode just as the cancel button does
        // below.
        Assert.Contains("Shovel button", t.Do("click 9 9"));
        Assert.Equal(GodHand.GodHandMode.Normal, t.Game<GodHand>().currentMode);
        t.Do("press ShovelButton");
        Assert.Contains("Shovel button", t.Do("press ShovelCancelButton"));
        Assert.Equal(GodHand.GodHandMode.Normal, t.Game<GodHand>().currentMode);
    }

    [Fact]
    public void ClickingASurfaceActsOnIt() {
        TestScene t = new TestScene();
        t.Do("click 1 0", "click 2 0");
        t.Place(ItemType.BAMBOO_SEED, "0 0");
        // One click on a freshly planted seed shows growth 0.2 and plays the Grow sound.
        string s = t.Do("click 0 0");
        Assert.Contains("Bamboo growth 0.2", s);
        Assert.Contains("Sounds: Grow", s);
        // Logical position (51, 50) is the cell this test clicks as 1 0; clicking the poo removes
        // it and gives one dirt: 10, less 2 placed, plus 1 is 9.
        WorldState.GetInstance().PlaceSurfaceBlock(new LogicalPosition(51, 50), WorldBlockType.PANDAPOO);
        t.Do("click 1 0");
        Assert.Null(Top(1, 0));
        Assert.Equal(9, t.Has(ItemType.DIRT));
        t.Place(ItemType.PANDA, "2 0");
        // Each click turns the panda a quarter turn, 90 more yaw: West 90, North 180, East 270,
        // then South back at 0.
        foreach (string turn in new[] { "West, yaw 90", "North, yaw 180", "East, yaw 270", "South, yaw 0" })
            Assert.Contains("Panda facing " + turn, t.Do("click 2 0"));
    }

    [Fact]
    public void BambooGrowsAndIsHarvested() {
        TestScene t = new TestScene();
        t.Place(ItemType.BAMBOO_SEED, "0 0");
        Bamboo b = Top(0, 0).GetComponent<Bamboo>();
        // Half grown after 10 s, so a seed needs about 20 s; the stalk base sits at -0.4 + 0.8 ×
        // 0.5 = 0 here and at 0.4 when full.
        t.Do("wait 10");
        Assert.InRange(b.Growth, 0.49f, 0.51f);
        Assert.Equal(-0.4f + 0.8f * b.Growth, b.StalkBase.transform.localPosition.y, 4);
        Assert.False(b.FullGrowthGeo.activeSelf);
        // The first click on a full stalk does not harvest, as bamboo stays 0; a click after a
        // further 0.2 s does, and growth restarts near 0.
        string s = t.Do("wait 10", "click 0 0");
        Assert.Equal(1f, b.Growth);
        Assert.True(b.FullGrowthEffect.isPlaying);
        Assert.Contains("Bamboo growth 1, stalk 0.4, full growth", s);
        Assert.Equal(0, t.Has(ItemType.BAMBOO));
        s = t.Do("wait 0.2", "click 0 0");
        Assert.Contains("Floating text \"+1 Bamboo\"", s);
        Assert.Contains("Sounds: Harvest", s);
        Assert.Equal(0f, b.Growth, 2);
        Assert.False(b.FullGrowthEffect.isPlaying);
        // seeds is indexed by harvest number and holds the seed count after it: 1 after harvests 2
        // and 3, and one more after harvest 8 than after 7, while every harvest gives one bamboo,
        // 8 in all.
        int[] seeds = new int[9];
        for (int harvest = 2; harvest <= 8; harvest++) {
            t.GrowAndHarvest("0 0");
            seeds[harvest] = t.Has(ItemType.BAMBOO_SEED);
        }
        Assert.Equal(8, t.Has(ItemType.BAMBOO));
        Assert.Equal(new[] { 1, 1 }, new[] { seeds[2], seeds[3] });
        Assert.Equal(seeds[7] + 1, seeds[8]);
    }

    [Fact]
    public void PandaEatsTheChowInFront() {
        TestScene t = new TestScene();
        t.Do("click 1 0");
        t.Place(ItemType.PANDA, "1 0");
        t.Place(ItemType.BAMBOO_BUNDLE, "0 0");
        // After 1 s the panda is eating with 3 or 4 floating texts up; the chow stays at 9.6 s and
        // has become poo by 10.1 s.
        string s = t.Do("wait 1");
        Assert.Equal(Panda.PandaState.Eating, Top(1, 0).GetComponent<Panda>().currentState);
        Assert.InRange(UnityEngine.Object.FindObjectsOfType<FloatingText>().Length, 3, 4);
        t.Do("wait 8.6");
        Assert.Equal(WorldBlockType.BAMBOO_BUNDLE, Top(0, 0).blockType);
        t.Do("wait 0.5");
        Assert.Equal(WorldBlockType.PANDAPOO, Top(0, 0).blockType);
    }

    [Fact]
    public void KoalaCraftsChowInFront() {
        TestScene t = new TestScene();
        t.Do("click 1 0");
        t.Place(ItemType.KOALA, "1 0");
        // Three bamboo, the cost of one Panda Chow as the -3 Bamboo text shows, let the koala
        // craft: it shows !! within 1 s and puts the chow at 0 0 within 4 s.
        t.Player.GrantItem(null, ItemType.BAMBOO, 3);
        Assert.Contains("Floating text \"!!\"", t.Do("wait 1"));
        string s = t.Do("wait 3");
        Assert.Contains("Floating text \"-3 Bamboo\"", s);
        Assert.Contains("Floating text \":)\"", s);
        Assert.Equal(WorldBlockType.BAMBOO_BUNDLE, Top(0, 0).blockType);
        Assert.Equal(0, t.Has(ItemType.BAMBOO));
    }

    [Fact]
    public void VacuumHarvestsTheFourCellsAhead() {
        TestScene t = new TestScene();
        t.Do("click 1 0", "click 2 0", "click 3 0", "click 4 0", "click 5 0", "click -1 0");
        // Stalks stand on -1 0 to 3 0, all made full; the vacuum at 4 0 harvests 3 0 down to 0 0
        // for 4 bamboo, and the stalk at -1 0 stays full.
        t.Place(ItemType.BAMBOO_SEED, "-1 0", "0 0", "1 0", "2 0", "3 0");
        foreach (Bamboo b in UnityEngine.Object.FindObjectsOfType<Bamboo>()) b.Growth = 1f;
        t.Place(ItemType.BLOWGUNVACUUM, "4 0");
        t.Do("wait 1");
        Assert.Equal(4, t.Has(ItemType.BAMBOO));
        Assert.Equal(1f, Top(-1, 0).GetComponent<Bamboo>().Growth);
    }

    [Fact]
    public void MagicalPoolGrowsTheBambooAround() {
        TestScene t = new TestScene();
        t.Do("click 1 0", "click 0 1", "click 1 1");
        t.Place(ItemType.BAMBOO_SEED, "0 0", "1 0", "0 1");
        t.Place(ItemType.MAGICALPOOL, "1 1");
        Assert.Contains("Growth effect at", t.Do("wait 2"));
        // Growing alone, the three stalks would have less than 0.4 between them.
        Assert.True(UnityEngine.Object.FindObjectsOfType<Bamboo>().Sum(b => b.Growth) > 0.4f);
        // The effect is found by its name, GrowthFX; it still shows 6.9 s after the pool was
        // placed and is gone by 7.1 s.
        GameObject effect = UnityEngine.Object.FindObjectsOfType<ParticleSystem>().First(p => p.gameObject.name == "GrowthFX").gameObject;
        t.Do("wait 4.9");
        Assert.True(effect.activeInHierarchy);
        t.Do("wait 0.2");
        Assert.DoesNotContain(effect.GetComponent<ParticleSystem>(), UnityEngine.Object.FindObjectsOfType<ParticleSystem>());
    }

    [Fact]
    public void CraftingQueuesAndGrantsRecipes() {
        TestScene t = new TestScene();
        // Recipes added straight to the open list show as new and dimmed while the player cannot
        // pay for them.
        foreach (ItemType i in new[] { ItemType.PANDA, ItemType.BAMBOO_BUNDLE })
            t.Game<CraftingProcessor>().AddCraftingRecipeToOpenList(RecipeDatabase.GetRecipeForItemType(i));
        Assert.Contains("Crafting: Panda (new) (dimmed, can't be pressed) | Panda Chow (new) (dimmed, can't be pressed)", t.Do("wait 0.1"));
        Assert.StartsWith("not active or can't be pressed", t.Session.Run("craft PANDA"));
        // Two presses of B give 20 bamboo, less 7 is 13; the panda takes 10, leaving 3, and Panda
        // Chow takes those 3, so both buttons then dim.
        t.Do("key B", "key B");
        t.Player.GrantItem(null, ItemType.BAMBOO, -7);
        string s = t.Do("craft PANDA");
        Assert.Contains("Crafting: Panda (dimmed, can't be pressed) | Panda Chow (new)\n", s);
        Assert.Contains("Crafting progress: Panda 0.", s);
        Assert.Equal(3, t.Has(ItemType.BAMBOO));
        Assert.Contains("Panda Chow (dimmed, can't be pressed)\n", t.Do("craft BAMBOO_BUNDLE"));
        // The panda finishes within 3 s; the chow, queued behind it, starts only then and is in
        // the inventory 2 s later, when no progress line remains.
        Assert.Contains("Crafting progress: Panda 1.", t.Do("wait 1"));
        s = t.Do("wait 2");
        Assert.Equal(1, t.Has(ItemType.PANDA));
        Assert.Contains("Crafting progress: Panda Chow 0.", s);
        Assert.Equal(0, t.Has(ItemType.BAMBOO_BUNDLE));
        s = t.Do("wait 2");
        Assert.Equal(1, t.Has(ItemType.BAMBOO_BUNDLE));
        Assert.DoesNotContain("Crafting progress", s);
    }

    [Fact]
    public void InventoryShowsItemsAndSelects() {
        TestScene t = new TestScene();
        t.Player.GrantItem(null, ItemType.BAMBOO_SEED, 2);
        t.Player.GrantItem(null, ItemType.BAMBOO, 5);
        string s = t.Do("wait 0.1");
        Assert.Contains("Inventory: Dirt 10 [selected] | Bamboo Seed 2\n", s);
        Assert.Contains("Resources: Bamboo 5\n", s);
        // The seed button is the inventory panel's second child, after dirt, and each icon is a
        // sprite named after its item.
        GameObject seedButton = t.Session.Scene.InventoryPanel.transform.GetChild(1).gameObject;
        Assert.Equal("InventoryBambooSeed", seedButton.transform.Find("Image").GetComponent<Image>().sprite.name);
        Assert.Equal("InventoryBamboo", t.Session.Scene.ResourcesPanel.transform.GetChild(0).Find("Icon").GetComponent<Image>().sprite.name);
        Assert.Contains("Inventory: Dirt 10 | Bamboo Seed 2 [selected]\n", t.Do("select BAMBOO_SEED"));
        Assert.Equal(ItemType.BAMBOO_SEED, t.Player.GetCurrentlySelectedInventorySlot().itemType);
    }

    [Fact]
    public void TooltipsShowNameCostAndDescription() {
        TestScene t = new TestScene();
        t.Game<CraftingProcessor>().AddCraftingRecipeToOpenList(RecipeDatabase.GetRecipeForItemType(ItemType.BLOWGUNVACUUM));
        // Name, cost lines and description are joined with " / "; dirt has no cost, so its cost
        // part is empty, while the vacuum lists 15 Bamboo and 1 Bamboo Seed.
        Assert.Contains("Tooltip at (-200, 220, 0): Dirt /  / Rich soil", t.Do("hover item DIRT"));
        string s = t.Do("hover craft BLOWGUNVACUUM");
        Assert.Contains("Tooltip at (40, 620, 0): Blowgun Vacuum / Cost: / 15 Bamboo / 1 Bamboo Seed /  / Harvests", s);
        Assert.DoesNotContain("Tooltip", t.Do("unhover"));
    }

    [Fact]
    public void HighlightFollowsTheMouseNearBlocks() {
        TestScene t = new TestScene();
        // The highlight starts on the ground at 0 0 and follows the mouse to 0 -1 once ground is
        // there; at 2 1, with no ground beside it, it hides.
        Assert.Contains("Highlight on 0 0\n", t.Do("wait 0.1"));
        Assert.Contains("Highlight on 0 -1\n", t.Do("click 0 -1"));
        Assert.Contains("Highlight hidden", t.Do("click 2 1"));
        t.Place(ItemType.KOALA, "0 -1");
        // A surface item under the highlight adds the rotation arrow.
        Assert.Contains("Highlight on 0 -1 with rotation arrow", t.Session.Screen());
    }

    [Fact]
    public void DebugKeyGrantsBamboo() {
        TestScene t = new TestScene();
        // One press of B grants 10 bamboo.
        Assert.Contains("Resources: Bamboo 10", t.Do("key B"));
    }

    [Fact]
    public void CameraFollowsAndZoomsOut() {
        TestScene t = new TestScene();
        // Four more dirt make 14, one for each of the cells 1 0 to 14 0.
        t.Player.GrantItem(null, ItemType.DIRT, 4);
        t.Do(Enumerable.Range(1, 14).Select(x => "click " + x + " 0").ToArray());
        Vector3 before = Camera.main.transform.position;
        t.Do("wait 1");
        Vector3 moved = Camera.main.transform.position - before;
        // In 1 s the camera moves about 0.3 along the row spanning 0 to 14 and zooms out to a size
        // just above 6; after 30 s it rests at x 7, halfway along.
        Assert.InRange(moved.x, 0.29f, 0.3f);
        Assert.InRange(Camera.main.orthographicSize, 6f, 6.02f);
        t.Do("wait 30");
        Assert.Equal(7f, Camera.main.transform.position.x, 3);
    }

    [Fact]
    public void FloatingTextDriftsFadesAndGoes() {
        TestScene t = new TestScene();
        // The text rises 1 unit and loses 0.5 alpha each second, so it is clear at 2 s and removed
        // by 2.1 s.
        FloatingText text = t.Session.Scene.HighlightBlock.FloatText("hello");
        Assert.Contains("Floating text \"hello\" at (0, 0, 0), alpha 1", t.Session.Screen());
        Assert.Contains("Floating text \"hello\" at (0, 1, 0), alpha 0.5", t.Do("wait 1"));
        t.Do("wait 1.1");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<FloatingText>());
    }
}
