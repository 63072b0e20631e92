/*
 * Checks the menus and display choices: the eight view radios and the model, colliders, materials
 * and pin set each view shows, how the view, logo, save and settings menus close one another, the
 * light or dark background, and anatomy label mode.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ViewTests : AppTest
{
	[Fact]
	public void ChoosingAViewShowsThatModelItsCollidersMaterialsAndPins()
	{
		Start();
		Run("send ClickedOnLabelBtn", "send ClickedOnViewBtn", "tap View 6");
		Assert.Equal(6, masterScript.currentModelView);
		// Hidden models and colliders are moved to x 2000 and shown ones to 0. View 6 uses the
		// right skull and the upper right collider.
		Assert.Equal(0, m.skullRight.transform.position.x);
		Assert.All(new[] { m.skullFull, m.skullLeft, m.skullTrans }, s => Assert.Equal(2000, s.transform.position.x));
		Assert.Equal(0, GameObject.Find("collider_upperRight").transform.position.x);
		Assert.Equal(2000, GameObject.Find("collider_upperLeft").transform.position.x);
		Assert.Same(m.skullHemiRightUpColor, m.skullMeshRightUpperObj.renderer.materials[0]);
		GUITexture[] radios = Enumerable.Range(1, 8).Select(n => GameObject.Find("radio" + n).guiTexture).ToArray();
		// Exactly one radio, the sixth, must be radioOrange, and every other one radioGray.
		Assert.Equal(new[] { 6 }, Enumerable.Range(1, 8).Where(n => radios[n - 1].texture.name == "radioOrange"));
		Assert.All(radios.Where(r => r.texture.name != "radioOrange"), r => Assert.Equal("radioGray", r.texture.name));
		Assert.False(m.viewPopup.active);
		// Labels were turned on first, so view 6 shows the right pin set, not the complete one.
		Assert.True(m.pinsRight.active);
		Assert.False(m.pinsComplete.active);
	}

	[Fact]
	public void MenusToggleAndCloseTheSaveMenu()
	{
		Start();
		Run("send ClickedOnViewBtn", "send ClickedOnLogoBtn");
		Assert.True(m.viewPopup.active && m.isoPopup.active);
		// The view and logo popups can be open together, but opening settings closes them and the
		// save menu.
		Run("send ClickedOnViewBtn", "send ClickedOnLogoBtn", "send ClickedOnSaveMenu", "send ClickedOnSettingsBtn");
		Assert.False(m.viewPopup.active || m.isoPopup.active || m.showingSaveMenu);
		Assert.True(m.settingsPopup.active);
		Run("send ClickedOnSettingsBtn");
		Assert.False(m.settingsPopup.active);
	}

	[Fact]
	public void BackgroundChoiceShowsAndLastsARestart()
	{
		Start();
		Run("send ClickedOnSettingsBtn", "tap Light");
		Assert.Same(m.lightTexture, m.backMaterial.mainTexture);
		// The orange dot marks the choice: x -115 for light and -238 for dark. The light choice
		// outlasts a quit and restart.
		Assert.Equal(-115, m.bkndSelOrngDot.pixelInset.x);
		Run("quit");
		Start();
		Assert.Same(m.lightTexture, m.backMaterial.mainTexture);
		Run("send ClickedOnSettingsBtn", "tap Dark");
		Assert.Same(m.darkTexture, m.backMaterial.mainTexture);
		Assert.Equal(-238, m.bkndSelOrngDot.pixelInset.x);
	}

	[Fact]
	public void AnatomyLabelsShowTheViewsPinsAndFeatureMaterials()
	{
		Start();
		Run("send ClickedOnLabelBtn");
		Assert.True(m.pinsComplete.active && m.btnLabelSel.active);
		Assert.False(m.pinsLeft.active);
		// Label mode adds a second material to the full upper mesh, keeping skullCompUp first.
		// Turning it off leaves only skullCompUp.
		Assert.Equal(2, m.skullMeshFullUpperObj.renderer.materials.Length);
		Assert.Same(m.skullCompUp, m.skullMeshFullUpperObj.renderer.materials[0]);
		Run("send ClickedOnLabelBtn");
		Assert.False(m.pinsComplete.active || m.btnLabelSel.active);
		Assert.Equal(new[] { m.skullCompUp }, m.skullMeshFullUpperObj.renderer.materials);
	}
}
