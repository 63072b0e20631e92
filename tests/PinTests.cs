/*
 * Drives pin mode through the example's commands: dropping a pin on the skull and naming it,
 * colouring pins, toggling and deleting a pin's popup, clearing pins, and labels that follow pins
 * on screen. Each test starts a fresh scene with Start and then reads masterScript fields and
 * init.mode. Drop chains the commands that enter pin mode, click a screen point, type a name and
 * confirm it. Pins dropped in order fill m.pins from index 0.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PinTests : AppTest
{
	[Fact]
	public void PinModeSlidesThePinChipsOutAndThePenChipsBack()
	{
		Start();
		Run("send ClickedOnPen", "send ClickedOnPin", "wait 1");
		Assert.Equal("pin", init.mode);
		Assert.True(m.btnPinSel.active);
		Assert.False(m.btnPenSel.active);
		// After the one-second slide, the pin chips sit 40 pixels apart from x 78 and the black
		// pen chip is back at 38. A second ClickedOnPin returns to rotate mode, and the purple
		// chip goes back to 38.
		Assert.Equal(new float[] { 78, 118, 158 }, new[] { m.pinChipRed, m.pinChipGreen, m.pinChipPurple }.Select(c => c.pixelInset.x));
		Assert.Equal(38, m.penChipBlack.pixelInset.x);
		Run("send ClickedOnPin", "wait 1");
		Assert.Equal("rotate", init.mode);
		Assert.Equal(38, m.pinChipPurple.pixelInset.x);
	}

	void Drop(string at, string label)
	{
		Run("send ClickedOnPin", "click " + at, "type " + label, "done");
	}

	[Fact]
	public void PinColourSetsButtonDotAndTheNextPinsTexture()
	{
		Start();
		Drop("450 420", "Frontal bone");
		Run("send ClickedOnColorChip pin teal");
		// Teal changes the pin button's texture and moves the dot to x -116. The pin already
		// placed stays purple, so the colour applies only to pins dropped after the choice.
		Assert.Same(m.btnPinSelTealTex, m.btnPinSelGUITex.texture);
		Assert.Equal(-116, m.pinDot.pixelInset.x);
		Drop("580 300", "Mandible");
		// Renderer.material gives each renderer its own copy with mainTexture taken from the
		// shared material, so this reads the texture given to that one pin.
		Assert.Same(m.pinTealTex, m.pins[1].renderer.material.mainTexture);
		Assert.Same(m.pinPurpleTex, m.pins[0].renderer.material.mainTexture);
	}

	[Fact]
	public void DropAndNameAPin()
	{
		Start();
		Run("send ClickedOnPin", "click 560 420");
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(560, 420, 0));
		GameObject pin = Assert.Single(m.pins);
		// The pin must lie on the ray through the clicked pixel. The cross product of its offset
		// from the ray origin with the ray direction has zero length only when the two are
		// parallel. Its z is -2 to four places, and its head has a smaller z than its origin.
		Assert.Equal(-2, pin.transform.position.z, 4);
		Assert.Equal(0, Vector3.Cross(pin.transform.position - ray.origin, ray.direction).magnitude, 4);
		Assert.True(pin.transform.Find("head").position.z < pin.transform.position.z);
		Assert.Same(m.pinPurpleTex, pin.renderer.material.mainTexture);
		// Dropping the pin already switches back to rotate mode, before any name is typed.
		Assert.Equal("rotate", init.mode);
		Run("type Nasal bone", "done");
		Assert.Equal("Nasal bone", m.labels[0].text);
		Assert.True(m.popupsLeft[0].enabled && m.popupsRight[0].enabled && m.labels[0].enabled && m.deleteBtns[0].enabled);
	}

	[Fact]
	public void ClickingAPinTogglesItsLabel()
	{
		Start();
		Drop("560 420", "Nasal bone");
		// A click on the pin's screen point hides its popup, label and delete button, and a second
		// click shows them again. The delete button starts at alpha 0.5 and has faded to 0 three
		// seconds later.
		Run("click 560 420");
		Assert.False(m.popupsLeft[0].enabled || m.labels[0].enabled || m.deleteBtns[0].enabled);
		Run("click 560 420");
		Assert.True(m.popupsLeft[0].enabled && m.labels[0].enabled);
		Assert.Equal(0.5f, m.deleteBtns[0].color.a);
		Run("wait 3");
		Assert.Equal(0, m.deleteBtns[0].color.a);
		Run("send ClickedOnLabelBtn");
		// With anatomy labels on, clicking the screen point of the object named Nasal bone shows
		// the default label, and the captured console text then holds the selection line.
		Run("click " + At(GameObject.Find("Nasal bone").transform.position));
		Assert.True(m.labelsDefault[0].enabled);
		Assert.Contains("Pin Selected: Nasal bone", output.ToString());
	}

	[Fact]
	public void DeleteButtonRemovesThatPin()
	{
		Start();
		Drop("450 420", "Frontal bone");
		GameObject first = m.pins[0];
		GUITexture popup = m.popupsLeft[0];
		GUIText label = m.labels[0];
		Drop("580 300", "Mandible");
		Rect delete = m.deleteBtns[0].pixelInset;
		// Clicks 24 pixels right of and above the corner of the first pin's delete button, taken
		// from its pixelInset.
		Run(FormattableString.Invariant($"click {delete.x + 24} {delete.y + 24}"));
		// The old references compare equal to null once removed. m.pins keeps a null at index 0
		// instead of moving the second pin down.
		Assert.True(first == null && popup == null && label == null);
		Assert.Null(m.pins[0]);
		Assert.NotNull(m.pins[1]);
	}

	[Fact]
	public void AfterDeletingTheFirstPinTheSecondStillToggles()
	{
		Start();
		Drop("450 420", "Frontal bone");
		Drop("580 300", "Mandible");
		// After pin 0 is deleted by message, pin 1's first click must still hide its label and its
		// next click show it.
		Run("send ClickedOnPopDelete 0", "click 580 300");
		Assert.False(m.labels[1].enabled);
		Run("click 580 300");
		Assert.True(m.labels[1].enabled);
	}

	[Fact]
	public void AfterDeletingAPinDrawingWithLabelsOnStillWorks()
	{
		Start();
		Drop("450 420", "Frontal bone");
		Drop("580 300", "Mandible");
		Rect delete = m.deleteBtns[0].pixelInset;
		Run(FormattableString.Invariant($"click {delete.x + 24} {delete.y + 24}"));
		// After a deletion, label mode and a pen stroke must still produce lines, and a click on
		// the second pin must still toggle its label off.
		Run("send ClickedOnLabelBtn", "send ClickedOnPen", "drag 450 400 600 420");
		Assert.NotEmpty(m.lines);
		Run("send ClickedOnPen", "click 580 300");
		Assert.False(m.labels[1].enabled);
	}

	[Fact]
	public void OnePinClearsAtOnce()
	{
		Start();
		Drop("450 420", "Frontal bone");
		// With one pin, clearing needs no confirmation and the deletePopPins popup stays hidden.
		// With two pins the popup shows, and both pins stay until ClearPins is sent.
		Run("send ClickedOnClearPins");
		Assert.Empty(m.pins);
		Assert.False(m.deletePopPins.active);
	}

	[Fact]
	public void MorePinsAskFirst()
	{
		Start();
		Drop("450 420", "Frontal bone");
		Drop("580 300", "Mandible");
		GameObject first = m.pins[0];
		Run("send ClickedOnClearPins");
		Assert.True(m.deletePopPins.active);
		Assert.Equal(2, m.pins.Count);
		Run("send ClearPins");
		Assert.Empty(m.pins);
		Assert.True(first == null);
	}

	[Fact]
	public void LabelsFollowTheirPinsAndFadeBehindTheSkull()
	{
		Start();
		Drop("560 420", "Nasal bone");
		Vector3 head = Camera.main.WorldToScreenPoint(m.pins[0].transform.Find("head").position);
		// The label's pixelOffset matches the head's screen point, raised 34 pixels, and the right
		// popup's x matches the head's x, to three places.
		Assert.Equal(head.x, m.labels[0].pixelOffset.x, 3);
		Assert.Equal(head.y + 34, m.labels[0].pixelOffset.y, 3);
		Assert.Equal(head.x, m.popupsRight[0].pixelInset.x, 3);
		// A pin saved behind the skull (as the skull was turned) comes back faded, and shows once the view leaves it uncovered.
		PlayerPrefs.SetInt("Slot -1 Number of Pins", 1);
		// Slot -1 is the autosave slot that Start reads back. The material entry is the texture's
		// ToString form.
		PlayerPrefsX.SetVector3Array("Slot -1 Positions", new[] { new Vector3(1, 0.5f, 2.8f) });
		PlayerPrefsX.SetQuaternionArray("Slot -1 Rotations", new[] { m.pins[0].transform.rotation });
		PlayerPrefsX.SetStringArray("Slot -1 Materials", new[] { "Pin_Color_Red (UnityEngine.Texture2D)" });
		PlayerPrefsX.SetStringArray("Slot -1 Labels", new[] { "Occipital bone" });
		Start();
		Run("wait 1");
		// After a second the popup and label have faded to alpha 0. View 3 brings the popup back
		// to 0.5 and the label to 1.
		Assert.Equal(0, m.popupsLeft[0].color.a);
		Assert.Equal(0, m.labels[0].color.a);
		Run("send ClickedOnViewBtn", "tap View 3", "wait 1");
		Assert.Equal(0.5f, m.popupsLeft[0].color.a);
		Assert.Equal(1, m.labels[0].color.a);
	}
}
