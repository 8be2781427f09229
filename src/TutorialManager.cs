/*
 * Drives a scripted tutorial and then a chain of quests by polling game state every frame. Update
 * first runs one tutorial step chosen by CurrentTutorialIndex. Each step waits on inventory
 * counts, the selected slot, the GodHand mode or bamboo activation before it advances. Step 11
 * switches QuestMode on, and from then on only quest checks run; each one scans the scene for
 * objects of a type and advances QuestIndex when enough exist. Both kinds of advance update
 * on-screen text from their own string arrays, and quest advances also unlock recipes tied to the
 * new quest index through the CraftingProcessor on this GameObject.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour {
    public int CurrentTutorialIndex = 0;
    public Canvas TutorialCanvas = null;
    public GameObject TutorialPanel = null;
    public Text TutorialText = null;
    public GameObject ShovelButton = null;

    public int QuestIndex = 0;
    public bool QuestMode = false;
    public GameObject QuestPanel = null;
    public Text QuestText = null;

    public FlyingStar GlamStar = null;

    public AudioSource audioQuestComplete = null;

    /// <summary>
    /// Index i describes the condition checked by quest case i; index 0 is empty because quest 0
    /// advances at once, and the last entry is shown after quest 7 and has no check of its own.
    /// </summary>
    string[] questStrings = new string[] {
        "",

        "Place a Panda in your Small World.",

        "Feed your Panda some Panda Chow.",

        "Have at least 2 Pandas.",

        "Grow your Small World to over 20 dirt",

        "Have at least 2 Koalas.",

        "Place a Magical Pool in the World",

        "Place a Trophy in the World",

        "Thank you for playing\nBamboo Life  #LDJAM38\nt: @example_dev",
    };


    /// <summary>
    /// Text for the step just reached, indexed by CurrentTutorialIndex; it is only shown if the
    /// canvas has a matching TutorialLocation child.
    /// </summary>
    string[] textStrings = new string[] {
        "Tutorial 0",
        "Let's grow your Small World. Click next to your plot.",
        "",
        "You found a bamboo seed! Click here to select it.",
        "Plant the seed in some dirt.",
        "Click the bamboo to make it grow faster.",
        "",
        "You got another seed! Plant it!",
        "",
        "Use the shovel to remove an item.",
        "",
        "You've unlocked uses for your bamboo. Try it out.",
        ""
    };

    /// <summary>
    /// Found in Start and used only by step 0; later steps read the PlayerState component on this
    /// GameObject.
    /// </summary>
    PlayerState playerState = null;
    /// <summary>
    /// Baselines for steps 7 and 11, which wait for a count to fall below the last value seen.
    /// </summary>
    int TutorialBambooSeedCount = 0;
    int TutorialBambooCount = 0;

    // Use this for initialization
    void Start () {
        playerState = UnityEngine.Object.FindObjectOfType<PlayerState>();
    }
	
	// Update is called once per frame
	void Update () {

        // Once quest mode is on, the tutorial switch below is skipped for good, since nothing here
        // sets QuestMode back to false.
        if (QuestMode)
        {
            switch (QuestIndex)
            {
                // Quest 0 has no condition, so entering quest mode moves straight on to quest 1 on
                // the next frame.
                case 0:
                    AdvanceToNextQuest();
                    break;
                case 1:
                    if (UnityEngine.Object.FindObjectOfType<Panda>() != null)
                    {
                        AdvanceToNextQuest();
                    }
                    break;
                case 2:
                    if (UnityEngine.Object.FindObjectOfType<PandaPoo>() != null)
                    {
                        AdvanceToNextQuest();
                    }
                    break;
                case 3:
                    if (UnityEngine.Object.FindObjectsOfType<Panda>().Length >= 2)
                    {
                        AdvanceToNextQuest();
                    }
                    break;
                case 4:
                    // Counts only DIRT ground blocks among all WorldBlock objects; for example, 19
                    // dirt blocks do not pass no matter how many other blocks exist.
                    var wblocks = UnityEngine.Object.FindObjectsOfType<WorldBlock>();
                    int count = 0;
                    foreach (var wblock in wblocks)
                    {
                        if (wblock.blockType == WorldBlockType.DIRT) count++;
                    }
                    if (count >= 20)
                    {
                        AdvanceToNextQuest();
                    }
                    break;
                case 5:
                    if (UnityEngine.Object.FindObjectsOfType<Koala>().Length >= 2)
                    {
                        AdvanceToNextQuest();
                    }
                    break;
                case 6:
                    if (UnityEngine.Object.FindObjectsOfType<MagicalPool>().Length >= 1)
                    {
                        AdvanceToNextQuest();
                    }
                    break;
                case 7:
                    if (UnityEngine.Object.FindObjectsOfType<Trophy>().Length >= 1)
                    {
                        AdvanceToNextQuest();
                    }
                    break;
            }
            return;
        }

		switch (CurrentTutorialIndex)
        {
            case 0:
                // The first click grants 11 dirt, selects it and queues a block placement at the
                // world origin with verification bypassed, so the starting plot is laid without
                // the player aiming.
                if (Input.GetMouseButtonDown(0))
                {
                    playerState.GrantItem(null, ItemType.DIRT, 11);
                    playerState.SelectItemType(ItemType.DIRT);
                    InputCommand cmd = new InputCommand();
                    cmd.command = Command.PLACEBLOCK;
                    cmd.positionData = Vector3.zero;
                    cmd.bypassVerification = true;
                    playerState.commandList.Add(cmd);
                    AdvanceToNextTutorial();
                }
                break;
            case 1:
                // Advances once enough dirt has been used that fewer than 7 remain.
                if (this.GetComponent<PlayerState>().GetAmountOfItem(ItemType.DIRT) < 7)
                {
                    AdvanceToNextTutorial();
                }
                break;
            case 2:
                // The single seed is granted only after all the dirt is gone.
                if (this.GetComponent<PlayerState>().GetAmountOfItem(ItemType.DIRT) == 0)
                {
                    playerState.GrantItem(null, ItemType.BAMBOO_SEED, 1);
                    AdvanceToNextTutorial();
                }
                break;
            case 3:
                if (this.GetComponent<PlayerState>().GetCurrentlySelectedInventorySlot() != null && this.GetComponent<PlayerState>().GetCurrentlySelectedInventorySlot().itemType == ItemType.BAMBOO_SEED)
                {
                    AdvanceToNextTutorial();
                }
                break;
            case 4:
                // Waits until no seeds are held, that is, until the seed has left the inventory.
                if (this.GetComponent<PlayerState>().GetAmountOfItem(ItemType.BAMBOO_SEED) == 0)
                {
                    AdvanceToNextTutorial();
                }
                break;
            case 5:
                foreach (var b in UnityEngine.Object.FindObjectsOfType<Bamboo>())
                {
                    if (b.Activate) AdvanceToNextTutorial();
                }
                break;
            case 6:
                // Waits for a seed to come back and records the count, 1, as the baseline for step
                // 7.
                if (this.GetComponent<PlayerState>().GetAmountOfItem(ItemType.BAMBOO_SEED) == 1)
                {
                    AdvanceToNextTutorial();
                    TutorialBambooSeedCount = this.GetComponent<PlayerState>().GetAmountOfItem(ItemType.BAMBOO_SEED);
                }
                break;
            case 7:
                // Advances when the seed count drops below the baseline; otherwise the baseline
                // follows the count, so gaining a seed (1 to 2) and then planting one (2 to 1)
                // still counts.
                if (this.GetComponent<PlayerState>().GetAmountOfItem(ItemType.BAMBOO_SEED) < TutorialBambooSeedCount)
                {
                    AdvanceToNextTutorial();
                }
                else
                {
                    TutorialBambooSeedCount = this.GetComponent<PlayerState>().GetAmountOfItem(ItemType.BAMBOO_SEED);
                }
                break;
            case 8:
                if (this.GetComponent<PlayerState>().GetAmountOfItem(ItemType.BAMBOO) >= 9)
                {
                    // The shovel button is revealed only at this point, before step 9 asks for
                    // shovel mode.
                    ShovelButton.SetActive(true);
                    AdvanceToNextTutorial();
                }
                break;
            case 9:
                if (this.GetComponent<GodHand>().currentMode == GodHand.GodHandMode.Shovel)
                {
                    AdvanceToNextTutorial();
                }
                break;
            case 10:
                if (this.GetComponent<PlayerState>().GetAmountOfItem(ItemType.BAMBOO) >= 12)
                {
                    // QuestMode is still off here, so QuestIndex is 0 and this unlocks the recipes
                    // tagged for quest state 0.
                    UnlockRecipesForQuestState();
                    AdvanceToNextTutorial();
                    TutorialBambooCount = this.GetComponent<PlayerState>().GetAmountOfItem(ItemType.BAMBOO);
                }
                break;
            case 11:
                // Spending bamboo, which drops the count below the baseline, ends the tutorial and
                // hands control to quest mode.
                if (this.GetComponent<PlayerState>().GetAmountOfItem(ItemType.BAMBOO) < TutorialBambooCount)
                {
                    AdvanceToNextTutorial();
                    QuestMode = true;
                    QuestPanel.SetActive(true);
                }
                else
                {
                    TutorialBambooCount = this.GetComponent<PlayerState>().GetAmountOfItem(ItemType.BAMBOO);
                }
                break;
            case 12:

                break;
        }
	}

    void UnlockRecipesForQuestState()
    {
        // Only recipes from the "None" context are considered; each one whose QuestUnlockState
        // equals the current QuestIndex is added to the CraftingProcessor's open list.
        var recipes = RecipeDatabase.GetAllRecipesForContext("None");
        foreach (var r in recipes)
        {
            if (r.QuestUnlockState == QuestIndex)
            {
                this.GetComponent<CraftingProcessor>().AddCraftingRecipeToOpenList(r);
            }
        }
    }

    void AdvanceToNextQuest()
    {
        this.PulseStar();
        this.audioQuestComplete.Play();
        // The index goes up before the text lookup, so the panel shows the next quest's
        // description; after quest 7 it shows the final entry at index 8.
        this.QuestIndex++;
        this.QuestText.text = questStrings[QuestIndex];
        UnlockRecipesForQuestState();
    }

    void AdvanceToNextTutorial()
    {
        this.CurrentTutorialIndex++;
        // Looks up a canvas child named TutorialLocation plus the new index, for example
        // TutorialLocation3; when none exists, the panel keeps its previous place and text.
        var loc = TutorialCanvas.transform.Find("TutorialLocation" + CurrentTutorialIndex);
        if (loc != null)
        {
            var rt = loc.gameObject.GetComponent<RectTransform>();
            TutorialPanel.GetComponent<RectTransform>().position = rt.position;
            TutorialPanel.GetComponent<RectTransform>().sizeDelta = rt.sizeDelta;
            TutorialText.text = textStrings[CurrentTutorialIndex];
        }
    }

    void PulseStar()
    {
        GlamStar.Pulse();
    }
}
