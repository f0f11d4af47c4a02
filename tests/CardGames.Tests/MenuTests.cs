using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	static float Fade() { return GameObject.Find("Fade").GetComponent<SpriteRenderer>().color.a; }

	[Fact]
	public void LogoFadesInAndOutThenLoadsTheTitleAtFrame240()
	{
		Load("logo", 1);
		Wait(30);
		Assert.False(FadeChange.isFadeIn);
		Assert.Equal(0, Fade());
		Wait(208);
		Assert.Equal(1, Fade());
		Assert.Equal("logo", Engine.sceneName);
		Wait(1);
		Assert.Equal("title", Engine.sceneName);
	}
}
