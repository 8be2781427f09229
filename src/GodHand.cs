/*
 * Turns the mouse into world actions. Each frame it projects the cursor onto the block plane,
 * highlights the cell under it, and adds a place or shovel command to the player's command list on
 * click. A mode switch driven by the shovel buttons chooses which command is sent and which
 * buttons and cursor are shown.
 */
using UnityEngine;

public class GodHand : MonoBehaviour
{
    PlayerState player = null;

    public GameObject ShovelCursor = null;
    public GameObject HighlightBlock = null;
    public GameObject RotationArrow = null;
    public GameObject ShovelButton = null;
    public GameObject ShovelCancelButton = null;

    public enum GodHandMode {
        Normal,
        Shovel
    }
    public GodHandMode currentMode = GodHandMode.Normal;

    // Use this for initialization
    void Start () {
        player = FindObjectOfType<PlayerState>();
        // Always replaces any RotationArrow set in the inspector with the child of HighlightBlock.
        RotationArrow = HighlightBlock.transform.Find("RotationArrow").gameObject;
    }

    // Update is called once per frame
    void Update ()
    {
        // Find the world position under the mouse
        Vector3 mouse = Input.mousePosition;
        Ray ray = Camera.main.ScreenPointToRay(mouse);
        // With an up normal and a distance of -0.5, this plane lies at y = 0.5.
        Plane p = new Plane(Vector3.up, -0.5f);
        float distance = 0.0f;
        p.Raycast(ray, out distance);
        Vector3 intersect = ray.GetPoint(distance);

        LogicalPosition lp = WorldState.GetInstance().LogicalPositionFromWorldPosition(intersect);
        bool showHighlight = false;
        // A cell is highlighted if it or any of its four side neighbours has a block, so empty
        // cells on the edge of the world can be chosen too.
        if (WorldState.GetInstance().BlockAt(lp) != null || WorldState.GetInstance().BlockAt(lp.x-1, lp.z) != null || WorldState.GetInstance().BlockAt(lp.x+1, lp.z) != null || WorldState.GetInstance().BlockAt(lp.x, lp.z-1) != null || WorldState.GetInstance().BlockAt(lp.x, lp.z+1) != null)
            showHighlight = true;

        if (showHighlight) {
            HighlightBlock.SetActive(true);
            HighlightBlock.transform.position = WorldState.GetInstance().WorldPositionFromLogicalPosition(lp);
            // The arrow appears only when the cell's surface block can be rotated.
            if (WorldState.GetInstance().SurfaceAt(lp)!=null && WorldState.GetInstance().SurfaceAt(lp).GetComponent<Rotatable>()!=null)
                RotationArrow.SetActive(true);
            else
                RotationArrow.SetActive(false);
        }
        else {
            HighlightBlock.SetActive(false);
        }

        // If the player clicked, issue a command
        if (Input.GetMouseButtonDown(0)) {
            InputCommand command = new InputCommand();
            if (currentMode == GodHandMode.Shovel)
            {
                // Player clicked where they want to destroy a block.
                command.command = Command.SHOVELBLOCK;
                // A click away from any highlight leaves shovel mode, but the shovel command below
                // is still added.
                if (!showHighlight) {
                    SetCurrentMode(GodHandMode.Normal);
                }
            }
            else
            {
                // Place a block
                command.command = Command.PLACEBLOCK;
            }
            // The raw world point is sent, not the cell, so whatever handles the command turns it
            // into a cell.
            command.positionData = intersect;
            player.commandList.Add(command);
        }

        if (currentMode == GodHandMode.Shovel)
        {
            // The cursor is placed at the mouse position in screen pixels.
            ShovelCursor.transform.position = Input.mousePosition;
        }

        // In debug builds only, B grants 10 bamboo.
        if (Debug.isDebugBuild)
        {
            if (Input.GetKeyDown(KeyCode.B))
            {
                player.GrantItem(null, ItemType.BAMBOO, 10);
            }
        }
    }

    /// <summary>
    /// Keeps the UI in step with the mode: in shovel mode only the cancel button and shovel cursor
    /// show, and in normal mode only the shovel button.
    /// </summary>
    private void SetCurrentMode(GodHandMode mode)
    {
        this.currentMode = mode;
        if (this.currentMode == GodHandMode.Shovel) {
            this.ShovelButton.SetActive(false);
            this.ShovelCancelButton.SetActive(true);
            this.ShovelCursor.SetActive(true);
        }
        else {
            this.ShovelButton.SetActive(true);
            this.ShovelCancelButton.SetActive(false);
            this.ShovelCursor.SetActive(false);
        }
    }

    public void ShovelButtonClicked()
    {
        SetCurrentMode(GodHandMode.Shovel);
    }

    public void CancelShovelButtonClicked()
    {
        SetCurrentMode(GodHandMode.Normal);
    }

}
