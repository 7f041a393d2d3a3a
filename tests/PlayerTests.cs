/*
 * Drives the player's controls on level 1 through xUnit facts. Each fact loads the level with
 * Start, adds an item to the shared inventory and selects it through its slot, aims the camera
 * with Look and presses the action button with Fire. It then checks the cells through At, the
 * inventory counts and the hand, brush and marker objects. The helpers share the singletons
 * reached through Inv, Me and Hands, so Start must come before any of them. Select and Fire
 * advance simulated time with UnityHost.Run, and the checks rely on those waits.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PlayerTests : GameTest
{
    /// <summary>
    /// Expression-bodied, so each use reads Instance again and follows the objects the latest Load
    /// created.
    /// </summary>
    static NewInventory Inv => NewInventory.Instance;
    static PlayerControl Me => PlayerControl.Instance;
    static PlayerAnimation Hands => PlayerAnimation.Instance;
    /// <summary>
    /// The tint expected on a chosen brush shape or a selected slot; white marks the unchosen
    /// state.
    /// </summary>
    static readonly Color Grey = new Color(0.4f, 0.4f, 0.4f);

    // Level 1 as the start builds it; the camera looks at the ground cell (8, 7, 6).
    static void Start(string mode = "TDM", string team = "Contra")
    {
        // Mode and team are set before Load so the level is built with them. The sensitivity of 5
        // is the value the options fact expects the slider to open at.
        GameInfo.GameMode = mode;
        GameInfo.PlayerID = team;
        Options.MouseSensevity = 5;
        Load(1);
    }

    /// <summary>
    /// Writes a cell straight through its chunk, so no button, fire rate or inventory count is
    /// involved.
    /// </summary>
    static void Set(float x, float y, float z, ushort id) { VoxelInfo v = Info(x, y, z); v.chunk.SetVoxel(v.index, id, false); }
    /// <summary>
    /// Slot objects are found by the name "Item" plus the id, so null means the item has no slot.
    /// </summary>
    static GameObject Slot(ushort item) => GameObject.Find("Item" + item);

    // The player's eye at one point, looking at another.
    static void Look(Vector3 eye, Vector3 at)
    {
        // The player's position is put 0.7 below the eye point, e.g. eye (8, 9.5, 8) gives (8,
        // 8.8, 8).
        Me.transform.position = eye - new Vector3(0, 0.7f, 0);
        Vector3 d = at - eye;
        // Pitch is minus the elevation angle of d and yaw is atan2(x, z), both in degrees. From
        // (8, 10.5, 9.5) to (8, 7.45, 12), d is (0, -3.05, 2.5), which gives a pitch of about
        // +50.7 (downward) and a yaw of 0.
        Camera.main.transform.localRotation = Quaternion.Euler((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI),
            (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
    }

    // A click on the item's slot, and the time until it is in the hands.
    static void Select(ushort item, ushort quantity = 1)
    {
        // The item is added first because its slot exists only while the inventory holds it. The
        // 0.7 second run covers the hand change, which the slot fact sees finish between 0.5 and
        // 0.7 seconds.
        Inv.AddInventoryItem(item, quantity);
        Slot(item).GetComponent<DragHandler>().SelectThisItem();
        UnityHost.Run(0.7f);
    }

    // The action button, once any fire-rate wait is over.
    static void Fire(int button)
    {
        // The wait runs before the press, so consecutive Fire calls never meet the fire-rate limit
        // tested below.
        UnityHost.Run(2.5f);
        Me.Fire(button);
    }

    // Which shapes can be chosen: Small, the lines, Cross, Medium, Normal, Big.
    static string Shapes()
    {
        Brush b = Brush.Instance;
        // One character per shape in the listed order, "1" where its button is interactable;
        // "1110000" means only Small and the two lines.
        return string.Concat(new[] { b.SmallBrush, b.HorizontalLine, b.VerticalLine, b.Cross, b.MediumBrush, b.NormalBrush, b.BigBrush }
            .Select(i => i.GetComponent<UnityEngine.UI.Button>().interactable ? "1" : "0"));
    }

    [Fact]
    public void BrushPanelEnablesShapesByTheTeamsBlocks()
    {
        Start(team: "Terror");
        Brush b = Brush.Instance;
        b.ShowBrushPanel(true);
        // With the Terror team and an empty stock, every shape but Big can be chosen.
        Assert.Equal("1111110", Shapes());
        b.SelectCross();
        Assert.Equal(Grey, b.Cross.color);
        Assert.Equal(Color.white, b.SmallBrush.color);
        // After 100 of block 28 and 5 of block 33 are added, the recalculation narrows the choice
        // to Small and the lines. The chosen Cross falls back to Small and loses its grey tint.
        Inv.AddInventoryItem(28, 100);
        Inv.AddInventoryItem(33, 5);
        b.CalculateAvalBrushes(false);
        Assert.Equal(BrushState.Small, b.MyBrush);
        Assert.Equal(Color.white, b.Cross.color);
        Assert.Equal("1110000", Shapes());
    }

    [Fact]
    public void BuildAndDigThroughTheActionButton()
    {
        Start();
        Select(28, 20);
        Fire(1);
        // Button 1 builds above the looked-at ground cell (8, 7, 6) and spends one block, 20 to
        // 19; button 0 then removes it.
        Assert.Equal(28, At(8, 8, 6));
        Assert.Equal(19, Inv.GetQantityItems(28));
        Fire(0);
        Assert.Equal(0, At(8, 8, 6));
        // Button 5 leaves the ground cell at 38, level 1's ground block. With block 11 set above
        // it, the same button clears (8, 8, 6).
        Fire(5);
        Assert.Equal(38, At(8, 7, 6));
        Set(8, 8, 6, 11);
        Fire(5);
        Assert.Equal(0, At(8, 8, 6));
    }

    [Fact]
    public void BrushShapesPlaceTheirCellsAndChargeTheirCost()
    {
        Start();
        Select(28, 1000);
        // Each entry is a shape, the cells it fills and the blocks it costs. The larger shapes
        // cost fewer blocks than they fill: Big fills 121 cells for 40.
        var shapes = new (BrushState brush, int cells, int cost)[] { (BrushState.Single, 1, 1), (BrushState.Small, 1, 1), (BrushState.HorizontalLine, 3, 3),
            (BrushState.VerticalLine, 3, 3), (BrushState.Cross, 5, 6), (BrushState.Medium, 9, 8), (BrushState.Normal, 25, 16), (BrushState.Big, 121, 40) };
        for (int s = 0; s < shapes.Length; s++)
        {
            // Shapes sit on a 16-unit grid so their counting squares never overlap. For example, s
            // = 4 (Cross) goes to x = 8, z = 8, and s = 7 (Big) goes to x = 8, z = 24. The stock
            // is read before the build.
            int x = -8 + 16 * (s % 3), z = -8 + 16 * (s / 3), stock = Inv.GetQantityItems(28);
            Brush.Instance.MyBrush = shapes[s].brush;
            // The eye stands 2.5 back in z, looking down at the ground top at (x, z), so the build
            // lands at height 8 around that point.
            Look(new Vector3(x, 10.5f, z - 2.5f), new Vector3(x, 7.45f, z));
            Fire(1);
            int cells = 0;
            // Counts block 28 in a 13 by 13 square at height 8, wide enough for Big's 121 cells.
            for (int i = -6; i <= 6; i++)
                for (int j = -6; j <= 6; j++)
                    if (At(x + i, 8, z + j) == 28) cells++;
            Assert.Equal(shapes[s].cells, cells);
            Assert.Equal(stock - shapes[s].cost, Inv.GetQantityItems(28));
            // The lines are told apart by direction: horizontal reaches x + 1, vertical reaches z
            // + 1.
            if (shapes[s].brush == BrushState.HorizontalLine) Assert.Equal(28, At(x + 1, 8, z));
            if (shapes[s].brush == BrushState.VerticalLine) Assert.Equal(28, At(x, 8, z + 1));
        }
    }

    [Fact]
    public void LastBlocksHideHandPanelAndMarker()
    {
        // Builder mode with a single block, so the one build empties the stock.
        Start("Builder");
        Select(28, 1);
        Assert.Equal(1, Brush.Instance.transform.localScale.x);
        Fire(1);
        // After one frame the empty stock shows: the brush panel is scaled to zero, the marker is
        // at the origin, the slot is gone and nothing is selected.
        UnityHost.Frame(0.02f);
        Assert.False(Hands.EmptyHandGO.activeSelf);
        Assert.Equal(0, Brush.Instance.transform.localScale.x);
        Assert.Equal(Vector3.zero, SelectedBlockInst.Instance.transform.position);
        Assert.Null(Slot(28));
        Assert.Equal(0, Inv.SelectedItem);
    }

    [Fact]
    public void BuildingIsRefusedAtTheCameraAndOnAnAvatarAndLiftsAPlayer()
    {
        Start();
        Select(28, 100);
        // Looking straight down from (8, 9.5, 8), the target cell (8, 8, 8) is at the camera.
        // Nothing is built and the marker stays on the ground cell.
        Look(new Vector3(8, 9.5f, 8), new Vector3(8, 7.4f, 8));
        Fire(1);
        Assert.Equal(0, At(8, 8, 8));
        Assert.Equal(new Vector3(8, 7, 8), SelectedBlockInst.Instance.transform.position);
        GameObject avatar = new GameObject("Avatar");
        avatar.AddComponent<BoxCollider>();
        // The avatar's collider and PositionPlayer sit at (8, 9, 12), just above the target cell.
        // While it is active the build is refused and the stock stays at 100.
        avatar.AddComponent<AvatarAnim>().PositionPlayer = avatar.transform.position = new Vector3(8, 9, 12);
        Look(new Vector3(8, 10.5f, 9.5f), new Vector3(8, 7.45f, 12));
        Fire(1);
        Assert.Equal(0, At(8, 8, 12));
        Assert.Equal(100, Inv.GetQantityItems(28));
        // Deactivating the avatar lets the same build through.
        avatar.SetActive(false);
        Fire(1);
        Assert.Equal(28, At(8, 8, 12));
        // The player starts at (8, 10.3, 16). Building below leaves it at (8, 9, 16), one above
        // the new block.
        Look(new Vector3(8, 11, 16), new Vector3(8, 7.4f, 16));
        Fire(1);
        Assert.Equal(28, At(8, 8, 16));
        Assert.Equal(new Vector3(8, 9, 16), Me.transform.position);
    }

    [Fact]
    public void AWeaponStepsTheLookedAtBlockAlongItsChain()
    {
        Start();
        // Block 28 is set on the cell Start looks at. Each shot of weapon 125 moves it one step
        // along 29, 30, 31 and then clears it.
        Set(8, 8, 6, 28);
        Select(125);
        string seen = "";
        for (int i = 0; i < 4; i++)
        {
            Fire(0);
            seen += At(8, 8, 6) + " ";
        }
        Assert.Equal("29 30 31 0 ", seen);
    }

    [Fact]
    public void EachHandlerStepsItsChainAnd38And78Stay()
    {
        Start();
        // Each row lists what the six starting blocks become after one shot of that item, in the
        // order of blocks; none of the handlers changes 38 or 78.
        ushort[] blocks = { 28, 11, 63, 100, 38, 78 };
        var handlers = new (ushort item, string after)[] { (125, "29 12 64 0 38 78"), (122, "29 14 66 0 38 78"), (123, "32 0 0 0 38 78"),
            (124, "0 0 0 0 38 78"), (136, "29 12 63 0 38 78"), (137, "31 0 0 0 38 78"), (120, "28 11 63 0 38 78") };
        foreach (var h in handlers)
        {
            Inv.SelectedItem = h.item;
            // With FireRate at zero, Me.Fire can be called directly with no waits. The item is
            // selected by setting SelectedItem instead of clicking a slot.
            Me.FireRate = 0;
            Assert.Equal(h.after, string.Join(" ", blocks.Select(b => { Set(8, 8, 6, b); Me.Fire(0); return At(8, 8, 6); })));
        }
    }

    [Fact]
    public void ActionsComeNoOftenerThanTheFireRate()
    {
        Start();
        Set(8, 8, 6, 28);
        Select(125);
        // This shot takes 28 to 29. The immediate press and the one 0.3 seconds later are ignored,
        // and only a press 0.55 seconds after the shot reaches 30.
        Fire(0);
        Me.Fire(0);
        UnityHost.Run(0.3f);
        Me.Fire(0);
        Assert.Equal(29, At(8, 8, 6));
        UnityHost.Run(0.25f);
        Me.Fire(0);
        Assert.Equal(30, At(8, 8, 6));
    }

    [Fact]
    public void TheMarkerFollowsTheLookOnlyWithTheEmptyHand()
    {
        Start();
        // With the empty hand the marker sits on the looked-at ground cell. Item 120 moves it to
        // the origin, and block 28 brings it back.
        Assert.Equal(new Vector3(8, 7, 6), SelectedBlockInst.Instance.transform.position);
        Select(120);
        Assert.Equal(Vector3.zero, SelectedBlockInst.Instance.transform.position);
        Select(28);
        Assert.Equal(new Vector3(8, 7, 6), SelectedBlockInst.Instance.transform.position);
    }

    [Fact]
    public void ASlotSelectsAndEquipsItsItem()
    {
        Start();
        Inv.AddInventoryItem(120, 1);
        GameObject slot = Slot(120);
        // The slot sits two levels under ItemPanel. A click selects 120 and greys the slot. The
        // rifle appears between 0.5 and 0.7 seconds later with the AK47 shop's range and fire
        // rate, a 30-round clip and the shop's total in the clip text.
        Assert.Equal("ItemPanel", slot.transform.parent.parent.name);
        Assert.False(Shop.Instance.AK47ButtonOFF.activeSelf);
        slot.GetComponent<DragHandler>().OnPointerClick(new PointerEventData());
        Assert.Equal(120, Inv.SelectedItem);
        Assert.Equal(Grey, slot.GetComponent<UnityEngine.UI.Image>().color);
        UnityHost.Run(0.5f);
        Assert.False(Hands.RifleGO.activeSelf);
        UnityHost.Run(0.2f);
        Assert.True(Hands.RifleGO.activeSelf);
        Assert.False(Hands.EmptyHandGO.activeSelf);
        Assert.Equal((LobbyInventory.AK47Shop.Range, LobbyInventory.AK47Shop.FireRate, 30, "Rifle"), (Me.Range, Me.FireRate, Me.MaxAmmo, Hands.Animation));
        Assert.Equal("30/" + LobbyInventory.AK47Shop.TotalAmmo, ReloadButton.Instance.ClipText.text);
        // A begin, move and end with no pointer motion leaves the slot under Cell0 at its old
        // position, clears the selection and restores white.
        Vector3 at = slot.transform.position;
        PointerEventData drag = new PointerEventData();
        slot.GetComponent<DragHandler>().OnBeginDrag(drag);
        slot.GetComponent<DragHandler>().OnDrag(drag);
        slot.GetComponent<DragHandler>().OnEndDrag(drag);
        Assert.Equal("Cell0", slot.transform.parent.name);
        Assert.Equal(at, slot.transform.position);
        Assert.Equal(0, Inv.SelectedItem);
        Assert.Equal(Color.white, slot.GetComponent<UnityEngine.UI.Image>().color);
    }

    [Fact]
    public void EachWeaponKeepsItsAmmoAndTheGrenadeGoesToHand()
    {
        Start();
        // Block 28 goes in hand first. The rifle's ammo, set to 7, survives a switch to two
        // grenades and back and is held in the AK47 shop entry too.
        Select(28);
        Select(120);
        Me.TotalAmmo = 7;
        Select(124, 2);
        Assert.True(Hands.GrenadeGO.activeSelf && Hands.EndGrenadeGO.activeSelf);
        Assert.Equal((30f, "Grenade"), (Me.Range, Hands.Animation));
        Select(120);
        Assert.Equal(7, Me.TotalAmmo);
        Assert.Equal(7, LobbyInventory.AK47Shop.TotalAmmo);
        // Nothing is left in the hands from the block or the grenade.
        Assert.Equal("RifleGO", string.Join(",", Hands.GetComponentsInChildren<Transform>().Where(t => t != Hands.transform).Select(t => t.name)));
        // AddAllAmmo raises the AK47's total to 120.
        LobbyInventory.AddAllAmmo();
        Assert.Equal(120, LobbyInventory.AK47Shop.TotalAmmo);
    }

    [Fact]
    public void OneStoreServesBothInventoriesWithACellPerItem()
    {
        Start();
        // Adds through the old Inventory show in NewInventory, and removals through NewInventory
        // show in Inventory. The slot is gone a frame later.
        Inventory.Instance.AddInventoryItem(28, 5);
        Assert.Equal(5, Inv.GetQantityItems(28));
        Inv.ReduceInventoryItem(28, 5);
        UnityHost.Frame(0.02f);
        Assert.Equal(0, Inventory.Instance.GetQantityItems(28));
        Assert.Null(Slot(28));
        // Twelve distinct items fill every cell and a thirteenth kind is refused, but more of a
        // held item still fits and adds to its count.
        for (ushort i = 1; i <= 12; i++)
            Assert.True(Inv.AddInventoryItem(i, 1));
        Assert.False(Inv.AddInventoryItem(13, 1));
        Assert.True(Inv.AddInventoryItem(12, 1));
        Assert.Equal(2, Inv.GetQantityItems(12));
    }

    [Fact]
    public void DeletingAKindRemovesOnlyItsItemsAndShowPutsTheHeldOneInHand()
    {
        Start();
        // Of 120, 123, 119, 125 and 124, the two deletions leave only 119 and 125.
        foreach (ushort item in new ushort[] { 120, 123, 119, 125, 124 })
            Inv.AddInventoryItem(item, 1);
        Inv.DeleteMainGunsFromInventory();
        Inv.DeleteExplosFromInventory();
        Assert.Equal("0 0 1 1 0", string.Join(" ", new ushort[] { 120, 123, 119, 125, 124 }.Select(i => Inv.GetQantityItems(i))));
        // ShowSecondaryWeapoon selects 119, and after the 0.7 second hand change the Glock is
        // shown.
        Hands.ShowSecondaryWeapoon();
        UnityHost.Run(0.7f);
        Assert.Equal(119, Inv.SelectedItem);
        Assert.True(Hands.PistolGlokGO.activeSelf);
    }

    [Fact]
    public void OptionsSliderSetsSensitivityAndHidingSavesIt()
    {
        Start();
        OptionsGame options = OptionsGame.Instance;
        // The window opens at full scale, showing the 5 that Start set.
        options.ShowOptionsWindow();
        Assert.Equal((1f, 5f, "5"), (options.transform.localScale.x, options.OptionsLookSensevitySlider.value, options.OptionsLookSensevitySliderValue.text));
        // Moving the slider to 7 updates the option, its label and the mobile look sensitivity at
        // once.
        options.OptionsLookSensevitySlider.value = 7;
        Assert.Equal((7f, "7", 7f), (Options.MouseSensevity, options.OptionsLookSensevitySliderValue.text, vp_FPInputMobile.Instance.MouseLookSensitivity.y));
        // Hiding scales the window to zero a frame later and leaves 7 saved in PlayerPrefs.
        options.HideOptionsWindow();
        UnityHost.Frame(0.02f);
        Assert.Equal(0, options.transform.localScale.x);
        Assert.Equal(7f, PlayerPrefs.GetFloat("MouseSensevity"));
    }

    [Fact]
    public void ZoomOnlyWithASniperRifleAndItKeepsTheSensitivityShare()
    {
        Start();
        // The zoom button shows with item 123 but not with 120.
        Select(120);
        Assert.False(ZoomButton.Instance.ZoomButtonGO.activeSelf);
        Select(123);
        Assert.True(ZoomButton.Instance.ZoomButtonGO.activeSelf);
        // While zoomed, a slider value of 8 gives a horizontal sensitivity of 8 × 0.3 = 2.4.
        // Switching to 120 hides the button and restores the full 8.
        ZoomButton.Instance.Zoom();
        OptionsGame.Instance.OptionsLookSensevitySlider.value = 8;
        Assert.Equal(8 * 0.3f, vp_FPInputMobile.Instance.MouseLookSensitivity.x, 4);
        Select(120);
        Assert.Equal((false, 8f), (ZoomButton.Instance.ZoomButtonGO.activeSelf, vp_FPInputMobile.Instance.MouseLookSensitivity.x));
    }
}
