/*
 * Checks what the scene shows at start and what it restores from stored prefs: the GUI set chosen
 * by screen width, slot names, the background, the view and autosaved work, and what a pause
 * writes. Several tests call Start a second time on the same prefs file to see state outlast a
 * quit or pause.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : AppTest
{
	[Fact]
	public void FreshStartShowsTheGuiAndEmptySlots()
	{
		Start();
		Assert.True(m.GUI1024.active);
		Assert.False(m.GUI2048.active);
		Assert.Equal(new[] { "empty slot 1", "empty slot 2", "empty slot 3", "empty slot 4" }, new[] { m.slotText1, m.slotText2, m.slotText3, m.slotText4 }.Select(t => t.text));
		Assert.Equal(1, masterScript.currentModelView);
		Assert.Same(m.darkTexture, m.backMaterial.mainTexture);
		// Console text is captured, with log lines prefixed justomics:. A bare tab is accepted,
		// and a command after a leading tab still runs.
		Assert.Contains("justomics: View", output.ToString());
		Run("\t", "\tsend ClickedOnViewBtn");
		Assert.True(m.viewPopup.active);
	}

	[Fact]
	public void StartBringsBackTheSavedNamesBackgroundAndAutosave()
	{
		Start();
		Run("send ClickedOnViewBtn", "tap View 4", "send ClickedOnPen", "drag 450 400 600 420", "send ClickedOnPin", "click 460 420", "type Nasal bone", "done", "send ClickedOnSettingsBtn", "tap Light");
		int lines = m.lines.Count;
		Run("quit");
		// The slot name is written straight into prefs between runs, so the second start must read
		// slot names from PlayerPrefs.
		PlayerPrefs.SetString("Slot 2 Name", "Lesson 1");
		Start(1024, true);
		Assert.Equal("Lesson 1", m.slotText2.text);
		Assert.Same(m.lightTexture, m.backMaterial.mainTexture);
		Assert.Equal(4, masterScript.currentModelView);
		Assert.True(lines > 0);
		Assert.Equal(lines, m.lines.Count);
		Assert.Equal("Nasal bone", Assert.Single(m.labels).text);
		// On this start the resolution line appears exactly once.
		Assert.Single(output.ToString().Split('\n'), l => l.StartsWith("justomics: LogCustom Screen Res: 1024 X 768"));
	}

	[Fact]
	public void RetinaScreenUsesTheRetinaGui()
	{
		// Width 2048 selects the retina GUI: scale 2, retina chips at x 0x4c, and shared fields
		// such as saveBtn and slotText1 pointing at the retina objects.
		Start(2048);
		Assert.True(m.GUI2048.active);
		Assert.False(m.GUI1024.active);
		Assert.Equal(2, m.retinaScale);
		Assert.Same(m.saveBtnRetina, m.saveBtn);
		Assert.Same(m.slotText1Retina, m.slotText1);
		Assert.All(new[] { m.penChipRedRetina, m.penChipBlackRetina, m.pinChipPurpleRetina }, c => Assert.Equal(0x4c, c.pixelInset.x));
		Run("send ClickedOnViewBtn");
		Assert.True(m.viewPopupRetina.active);
		Run("tap View 2");
		Assert.Equal(2, masterScript.currentModelView);
		Assert.False(m.viewPopupRetina.active);
	}

	[Fact]
	public void PauseStoresTheWorkAndClosesTheKeyboard()
	{
		Start();
		// The pause comes right after the pin click, while the naming keyboard is open. It must
		// close the keyboard and write the work, including the unnamed pin, to slot -1.
		Run("send ClickedOnPen", "drag 450 400 600 420", "send ClickedOnPin", "click 560 300", "pause");
		Assert.False(iPhoneKeyboard.current.active);
		Assert.Equal(m.lines.Count, PlayerPrefs.GetInt("Slot -1 Number of Lines"));
		Assert.Equal(1, PlayerPrefs.GetInt("Slot -1 Number of Pins"));
		Assert.Equal("empty slot 1", PlayerPrefs.GetString("Slot 1 Name"));
		Assert.Equal(0, PlayerPrefs.GetInt("isDark"));
		int lines = m.lines.Count;
		// A restart on the same prefs restores the paused lines and the one pin.
		Start();
		Assert.Equal(lines, m.lines.Count);
		Assert.Single(m.pins);
	}
}
