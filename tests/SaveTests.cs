/*
 * Tests the save slots. Save and Load drive the save menu by command. Work builds a state to
 * store: view 2, a green pen stroke and one teal pin named Nasal bone. The checks read PlayerPrefs
 * and PlayerPrefsX directly, so the key names asserted here are the layout that saving writes and
 * loading reads.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : AppTest
{
	void Save(int slot, string name)
	{
		// Saving asks for a slot name, so type and done follow the slot choice, while loading
		// takes no name.
		Run("send ClickedOnSaveMenu", "send ClickedOnSave", "send ClickedOnSaveSlot " + slot, "type " + name, "done");
	}

	void Load(int slot)
	{
		Run("send ClickedOnSaveMenu", "send ClickedOnLoad", "send ClickedOnSaveSlot " + slot);
	}

	void Work()
	{
		// The second ClickedOnPen leaves pen mode before the pin colour and the pin are chosen.
		Run("send ClickedOnViewBtn", "tap View 2", "send ClickedOnColorChip pen green", "send ClickedOnPen", "drag 450 400 600 420", "send ClickedOnPen");
		Run("send ClickedOnColorChip pin teal", "send ClickedOnPin", "click 560 300", "type Nasal bone", "done");
	}

	[Fact]
	public void SaveMenuButtonsToggle()
	{
		Start();
		Run("send ClickedOnSaveMenu");
		Assert.True(m.showingSaveMenu && m.saveBtn.enabled && m.loadBtn.enabled);
		Run("send ClickedOnSaveMenu");
		Assert.False(m.showingSaveMenu || m.saveBtn.enabled || m.loadBtn.enabled);
	}

	[Fact]
	public void SaveStoresViewLinesAndPinsAndNamesTheSlot()
	{
		Start();
		Work();
		Save(2, "Lesson 1");
		Assert.Equal("Lesson 1", m.slotText2.text);
		Assert.False(m.showingSaveMenu);
		Assert.Equal(2, PlayerPrefs.GetInt("2view"));
		Assert.Equal(m.lines.Count, PlayerPrefs.GetInt("Slot 2 Number of Lines"));
		// Index 3 is read, so the one stroke must yield at least four lines. The colour key has no
		// space between Slot 2 and Lines, unlike the points key, and holds the material's ToString
		// form.
		Assert.Equal(m.lines[3].points3, PlayerPrefsX.GetVector3Array("Slot 2 Lines. Line - 3"));
		Assert.Equal("lineGreen (UnityEngine.Material)", PlayerPrefs.GetString("Slot 2Lines. Line - 3 color"));
		Assert.Equal(new[] { m.pins[0].transform.position }, PlayerPrefsX.GetVector3Array("Slot 2 Positions"));
		Assert.Equal(new[] { m.pins[0].transform.rotation }, PlayerPrefsX.GetQuaternionArray("Slot 2 Rotations"));
		Assert.Equal(new[] { "Pin_Color_Teal (UnityEngine.Texture2D)" }, PlayerPrefsX.GetStringArray("Slot 2 Materials"));
		Assert.Equal(new[] { "Nasal bone" }, PlayerPrefsX.GetStringArray("Slot 2 Labels"));
	}

	[Fact]
	public void LoadBringsBackTheSavedWork()
	{
		Start();
		Work();
		Vector3[] points = m.lines.Select(l => l.points3[0]).ToArray();
		Vector3 pin = m.pins[0].transform.position;
		Save(2, "Lesson 1");
		// Clearing lines and pins and moving to view 5 first means each value checked after
		// loading comes from the slot.
		Run("send ClickedOnClearLines", "send ClearPins", "send ClickedOnViewBtn", "tap View 5");
		Load(2);
		Assert.Equal(2, masterScript.currentModelView);
		// Lines are compared by their first points, in order.
		Assert.Equal(points, m.lines.Select(l => l.points3[0]));
		Assert.Equal("lineGreen", m.lines[0].material.name);
		Assert.Equal(pin, Assert.Single(m.pins).transform.position);
		Assert.Same(m.pinTealTex, m.pins[0].renderer.material.mainTexture);
		Assert.Equal("Nasal bone", m.labels[0].text);
		Assert.False(m.showingSaveMenu);
	}

	[Fact]
	public void LoadingTheSameSlotAgainAddsNoCopies()
	{
		Start();
		Work();
		Save(2, "Lesson 1");
		int lines = m.lines.Count;
		// Loading twice must replace the slot's lines and pin, not add to them.
		Load(2);
		Load(2);
		Assert.Equal(lines, m.lines.Count);
		Assert.Single(m.pins);
	}

	[Fact]
	public void AnEmptySlotGivesView1()
	{
		Start();
		Run("send ClickedOnViewBtn", "tap View 7");
		// Slot 3 was never saved. Loading it resets view 7 to view 1 and leaves no lines.
		Load(3);
		Assert.Equal(1, masterScript.currentModelView);
		Assert.Empty(m.lines);
	}

	[Fact]
	public void SavingPassesOverADeletedPin()
	{
		Start();
		Run("send ClickedOnPin", "click 450 420", "type Frontal bone", "done");
		Run("send ClickedOnPin", "click 580 300", "type Mandible", "done");
		Rect delete = m.deleteBtns[0].pixelInset;
		// Deleting the first pin leaves a null at index 0. Saving must pass over it, so only
		// Mandible comes back after reloading.
		Run(FormattableString.Invariant($"click {delete.x + 24} {delete.y + 24}"));
		Assert.Null(m.pins[0]);
		Save(2, "Lesson 1");
		Assert.Equal("Lesson 1", m.slotText2.text);
		Run("send ClearPins");
		Load(2);
		Assert.Equal("Mandible", Assert.Single(m.labels).text);
	}
}
