using UnityEngine;
using Xunit;

public class LevelCreatorTests : Play
{
	[Theory]
	[InlineData(1, 3, 2)]
	[InlineData(5, 5, 4)]
	[InlineData(12, 6, -1)]
	public void ColourSharesDependOnThePainting(int n, int usable, int active)
	{
		Start("game");
		float[] c = Find<LevelCreator>("Manager").ChoseColorParameters(n);
		int on = 0;
		float sum = 0;
		for (int i = 0; i < 6; i++)
		{
			if (i >= usable) Assert.Equal(0, c[i]);
			if (c[i] > 0) on++;
			sum += c[i];
		}
		// A negative active count only requires two to six colours.
		if (active > 0) Assert.Equal(active, on);
		else Assert.InRange(on, 2, 6);
		// Expected total for n=5 is 100*(1-5/10) = 50, checked to two decimals.
		Assert.Equal(100 * (1 - 5f / (n + 5)), sum, 2);
	}
}
