using System;
using Xunit;
using Xunit.Abstractions;
public class Probe
{
	readonly ITestOutputHelper o; public Probe(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void P1()
	{
		using var g = Game.Start("en", wait: 0);
		o.WriteLine($"game {g.On("game")} load {g.Find("LoadCanvas") != null}");
		g.Wait(3);
		o.WriteLine($"game {g.On("game")} load {g.Find("LoadCanvas") != null} ads {g.On("ads")} cam {g.W.Camera.enabled}");
		g.Do("show game/UI/Top", "tap 400 560", "tap 400 560", "wait 30", "world", "show game/UI/Top");
		o.WriteLine(g.NewLog());
		using var h = Game.Start("ja");
		h.Do("show game/UI/Top", "tap 400 560", "tap 400 560", "wait 30", "world", "show game/UI/Top");
		o.WriteLine(h.NewLog());
	}
}
