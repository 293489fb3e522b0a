/*
 * Drives the raft-building screen through its singletons and checks the budget text, the inventory
 * tabs, marker dragging, placing, deleting and saving. Parts reads the raft back as one string per
 * child of the hero's box, and Buttons collects the inventory buttons. Every test first calls
 * OpenCraft, which loads the scene and steps one frame so the screen is built before any helper
 * reads it. Place and Drag act on Scr_Mobile_Tud directly and move the marker held in
 * Craft.draggingGameObject.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CraftTests : SceneTest {
	static Scr_InventoryCraft Craft { get { return Scr_InventoryCraft.In; } }
	static Transform Raft { get { return Craft.hero.GetComponent<Player_Control>().box; } }
	static Transform Marker { get { return Craft.draggingGameObject.transform; } }
	/// <summary>
	/// Each child becomes its name, its local position in Vector3's two-decimal text form and its z
	/// angle, in child order, so whole layouts compare as string arrays.
	/// </summary>
	static string[] Parts() {
		return Enumerable.Range(0, Raft.childCount).Select(i => Raft.GetChild(i))
			.Select(t => t.name + " " + t.localPosition + " " + t.eulerAngles.z).ToArray();
	}
	static ScrBtnBox[] Buttons() {
		return Enumerable.Range(0, Craft.tranform_inven.childCount).Select(i => Craft.tranform_inven.GetChild(i).GetComponent<ScrBtnBox>()).ToArray();
	}
	static void OpenCraft() {
		Open("room_craft");
		Engine.Step(Scenes.Frame);
	}
	/// <summary>
	/// Each call is a fresh press at (100,100) and a drag by dx pixels, so moves are relative to
	/// the marker's current cell: 20 px leaves it in place, 40 px moves it one cell.
	/// </summary>
	static void Drag(float dx) {
		Scr_Mobile_Tud.In.OnPointerDown(new PointerEventData { position = new Vector2(100, 100) });
		Scr_Mobile_Tud.In.OnDrag(new PointerEventData { position = new Vector2(100 + dx, 100) });
	}
	/// <summary>
	/// Loads the part by name from Resources, puts the marker at world x with y 0 and presses
	/// craft; results are read only after a frame step.
	/// </summary>
	static void Place(string part, float x) {
		Scr_Mobile_Tud.In.item_obj = (GameObject)Resources.Load(part);
		Marker.position = new Vector3(x, 0, 0);
		Scr_Mobile_Tud.In.btnCraft();
	}

	[Fact]
	public void CraftScreenOpensWithTheDefaultRaftTheInventoryAndTheGrid() {
		OpenCraft();
		// 35 is the points used by the four default parts; 120 is the budget with nothing saved.
		Assert.Equal("35/120", Craft.txt_point.text);
		Assert.Equal(new[] { "box00 (1.00, 0.00, 0.00) 0", "box00 (-1.00, 0.00, 0.00) 0", "gun00 (0.00, 1.00, 0.00) 0", "jet00 (0.00, -1.00, 0.00) 0" }, Parts());
		Assert.Equal(new[] { "box00 5", "box01 8" }, Buttons().Select(b => b.item_obj.name + " " + b.item_point.text));
		// The build grid holds 15 by 11 cells.
		Assert.Equal(15 * 11, One<ScrCraftRobot>().robot.childCount);
	}

	/// <summary>
	/// Nothing saved gives 120; pointmax 450 reaches the 500 cap with or without buy120; pointmax
	/// 30 with both flags set gives 320.
	/// </summary>
	[Theory]
	[InlineData(null, 0, 0, 120)]
	[InlineData(450, 0, 0, 500)]
	[InlineData(30, 1, 1, 320)]
	[InlineData(450, 0, 1, 500)]
	public void BudgetAddsSavedPointmaxCappedAt500AndThePurchaseFlagsAsRead(int? pointmax, int buy50, int buy120, int budget) {
		if (pointmax != null) PlayerPrefs.SetInt("pointmax", pointmax.Value);
		PlayerPrefs.SetInt("buy50", buy50);
		PlayerPrefs.SetInt("buy120", buy120);
		OpenCraft();
		Assert.Equal(budget, Craft.point_max);
		Assert.Equal("35/" + budget, Craft.txt_point.text);
	}

	[Fact]
	public void InventoryTabsListJetsGunsWithTheirBarrelsAndArmor() {
		OpenCraft();
		Scr_GameData data = Scr_GameData.In;
		Craft.getItemCraft(1);
		Engine.Step(Scenes.Frame);
		Assert.Equal(data.itemJet, Buttons().Select(b => b.item_obj));
		Craft.getItemCraft(2);
		Engine.Step(Scenes.Frame);
		Assert.Equal(data.itemGun, Buttons().Select(b => b.item_obj));
		// In the gun tab each button's third child image shows the sprite of the prefab's first
		// child, its barrel.
		Assert.All(Buttons(), b => Assert.Same(b.item_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite, b.transform.GetChild(2).GetComponent<Image>().sprite));
		Craft.getItemCraft(3);
		Engine.Step(Scenes.Frame);
		Assert.Equal(data.itemArmor, Buttons().Select(b => b.item_obj));
		// A tab index with no item list leaves the inventory empty.
		Craft.getItemCraft(7);
		Engine.Step(Scenes.Frame);
		Assert.Empty(Buttons());
	}

	[Fact]
	public void PickingAPartGivesTheMarkerItsSpriteAndOverlayOnlyWhenItHasOne() {
		OpenCraft();
		Craft.getItemCraft(2);
		Engine.Step(Scenes.Frame);
		ScrBtnBox gun = Buttons()[1];
		gun.OnPointerDown(new PointerEventData());
		ScrTempBox temp = Craft.draggingGameObject.GetComponent<ScrTempBox>();
		Assert.Same(gun.item_obj, temp.item_obj);
		Assert.Same(gun.item_obj, Scr_Mobile_Tud.In.item_obj);
		Assert.Same(gun.item_obj.GetComponent<SpriteRenderer>().sprite, temp.item_spr.sprite);
		Assert.True(Marker.GetChild(0).gameObject.active);
		Assert.Same(gun.item_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite, Marker.GetChild(0).GetComponent<SpriteRenderer>().sprite);

		// Tab 0's first item has no overlay, so the marker's first child is hidden.
		Craft.getItemCraft(0);
		Engine.Step(Scenes.Frame);
		Buttons()[0].OnPointerDown(new PointerEventData());
		Assert.False(Marker.GetChild(0).gameObject.active);
	}

	[Fact]
	public void DraggingMovesTheMarkerCellByCellWithinTheGridAndShowsThePartUnderIt() {
		OpenCraft();
		Drag(20);
		Assert.Equal(Vector3.zero, Marker.position);
		Drag(40);
		Assert.Equal(new Vector3(1, 0, 0), Marker.position);
		Assert.True(Scr_Mobile_Tud.In.img_showitem.gameObject.active);
		Assert.Same(Raft.GetChild(0).GetComponent<SpriteRenderer>().sprite, Scr_Mobile_Tud.In.img_showitem.sprite);
		Assert.False(Scr_Mobile_Tud.In.img_showitem2.gameObject.active);
		Drag(-40);
		Drag(0);
		Drag(-40);
		Assert.Equal(new Vector3(-1, 0, 0), Marker.position);

		// A drag that would leave the grid keeps the marker at (11,4), and with no part under it
		// the preview hides.
		Marker.position = new Vector3(11, 4, 0);
		Drag(40);
		Assert.Equal(new Vector3(11, 4, 0), Marker.position);
		Assert.False(Scr_Mobile_Tud.In.img_showitem.gameObject.active);

		Scr_Mobile_Tud.In.btnRot();
		// One rotate press from 0 leaves the z angle at 270, compared to three decimals.
		Assert.Equal(270f, Marker.eulerAngles.z, 3);
	}

	[Fact]
	public void PlacingAddsThePartWithinTheBudgetOnTheGridOnly() {
		OpenCraft();
		Scr_Mobile_Tud.In.btnRot();
		Place("gun01", 2);
		Engine.Step(Scenes.Frame);
		Assert.Equal("gun01 (2.00, 0.00, 0.00) 270", Parts()[0]);
		Assert.Equal(50, Craft.point);

		// None of the next three placements adds a part: x 20 is off the grid, and once points are
		// forced to 110 a 15-point gun would pass 120, so the raft stays at five parts.
		Place("gun01", 20);
		Craft.point = 110;
		Place("gun01", 3);
		Place("gun01", 1);
		Engine.Step(Scenes.Frame);
		Assert.Equal(5, Raft.childCount);
		Assert.Equal(110, Craft.point);
	}

	[Fact]
	public void DeletingRemovesThePartUnderTheMarkerButNeverTheHero() {
		OpenCraft();
		// Deleting gun00 at (0,1) drops points from 35 to 20; the delete at the origin, where the
		// hero sits, removes nothing.
		Marker.position = new Vector3(0, 1, 0);
		Scr_Mobile_Tud.In.btnDele();
		Marker.position = Vector3.zero;
		Scr_Mobile_Tud.In.btnDele();
		Engine.Step(Scenes.Frame);
		Assert.Equal(new[] { "box00 (1.00, 0.00, 0.00) 0", "box00 (-1.00, 0.00, 0.00) 0", "jet00 (0.00, -1.00, 0.00) 0" }, Parts());
		Assert.Equal(20, Craft.point);
		Assert.True(Craft.hero.gameObject);
	}

	[Fact]
	public void SavedLayoutIsRebuiltAndAnOverBudgetOneIsNotSaved() {
		OpenCraft();
		Scr_Mobile_Tud.In.btnRot();
		Place("armor00", 2);
		Engine.Step(Scenes.Frame);
		string[] layout = Parts();
		// A within-budget save moves on to room_name, storing the part count in slot0 and each
		// part under keys like slot0_0name, slot0_0px and slot0_0rz.
		Craft.Play_Save();
		Engine.Step(Scenes.Frame);
		Assert.Equal("room_name", Application.loadedLevelName);
		Assert.Equal(5, PlayerPrefs.GetInt("slot0"));
		Assert.Equal(("armor00", 2f, 270f), (PlayerPrefs.GetString("slot0_0name"), PlayerPrefs.GetFloat("slot0_0px"), PlayerPrefs.GetFloat("slot0_0rz")));

		// Reopening rebuilds the saved layout, and the points now include armor00's 12.
		OpenCraft();
		Assert.Equal(layout, Parts());
		Assert.Equal("47/120", Craft.txt_point.text);

		// Resetting point to 0 after each placement lets all eight armor pieces past the budget
		// check; the save is still refused, staying in room_craft with slot0 unchanged.
		for (int x = 3; x < 11; x++) {
			Place("armor00", x);
			Craft.point = 0;
		}
		Engine.Step(Scenes.Frame);
		Craft.Play_Save();
		Engine.Step(Scenes.Frame);
		Assert.Equal("room_craft", Application.loadedLevelName);
		Assert.Equal(5, PlayerPrefs.GetInt("slot0"));
	}
}
