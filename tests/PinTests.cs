using System.Linq;
using UnityEngine;
using Xunit;

public class PinTests : AppTest
{
	[Fact]
	public void J11_PinModeSlidesThePinChipsOutAndThePenChipsBack()
	{
		Start();
		Run("send ClickedOnPen", "send ClickedOnPin", "wait 1");
		Assert.Equal("pin", init.mode);
		Assert.True(m.btnPinSel.active);
		Assert.False(m.btnPenSel.active);
		Assert.Equal(new float[] { 78, 118, 158 }, new[] { m.pinChipRed, m.pinChipGreen, m.pinChipPurple }.Select(c => c.pixelInset.x));
		Assert.Equal(38, m.penChipBlack.pixelInset.x);
		Run("send ClickedOnPin", "wait 1");
		Assert.Equal("rotate", init.mode);
		Assert.Equal(38, m.pinChipPurple.pixelInset.x);
	}
}
