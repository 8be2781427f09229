using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps statics (WorldState, TooltipHelper), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene from the start's own builder, driven as the start drives it.
/// </summary>
public class TestScene {
    public readonly Session Session;

    // Past the first click, with the tutorial set to the given step (12: nothing left to do).
    public TestScene(int tutorialStep = 12) {
        // As entering play mode does, the statics that outlive a scene start empty.
        typeof(WorldState).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        typeof(TooltipHelper).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Random.InitState(7);
        Session = new Session();
        if (tutorialStep > 0) {
            Do("click 0 0");
            Game<TutorialManager>().CurrentTutorialIndex = tutorialStep;
        }
    }

    public T Game<T>() { return Session.Scene.Game.GetComponent<T>(); }
    public PlayerState Player { get { return Game<PlayerState>(); } }
    public int Has(ItemType t) { return Player.GetAmountOfItem(t); }

    public string Do(params string[] lines) {
        foreach (string line in lines) Assert.Equal("", Session.Run(line));
        return Session.Screen();
    }

    // Grants one item for each cell, selects it and clicks each cell ("X Z").
    public string Place(ItemType t, params string[] cells) {
        Player.GrantItem(null, t, cells.Length);
        return Do(new[] { "wait 0.02", "select " + t }.Concat(cells.Select(cell => "click " + cell)).ToArray());
    }

    public static WorldBlock Ground(int x, int z) { return WorldState.GetInstance().BlockAt(x - WorldState.xOffset, z - WorldState.zOffset); }
    public static WorldBlock Top(int x, int z) { return WorldState.GetInstance().SurfaceAt(x - WorldState.xOffset, z - WorldState.zOffset); }

    // Clicks a fresh bamboo full, waits out the harvest delay, and clicks it again.
    public string GrowAndHarvest(string cell) {
        return Do("click " + cell, "click " + cell, "click " + cell, "click " + cell, "click " + cell, "wait 0.3", "click " + cell);
    }
}
