using UnityEngine;
using Xunit;

public class SmokeTests
{
	[Fact]
	public void SplashLoadsMenu()
	{
		Play.Scene(0, "Splash");
		Play.Script<Splash>();
		Host.Run(5.2f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}
}
