/*
 * Checks the NG layout and drawing helpers. NGGUI.Layout and NGSize arithmetic are tested
 * directly. NGG and NGGTime calls run inside OnGUI through NGProbe, and the test compares the
 * draws the engine records. Each OnGUI test resets the game, sets the delegate, makes the probe
 * and then runs frames or taps, in that order.
 */
using System;
using System.Linq;
using NG;
using UnityEngine;
using Xunit;

// Calls the NG code under test from OnGUI, as the game's scripts do.
public class NGProbe : MonoBehaviour
{
	/// <summary>
	/// Shared by every probe, and OnGUI calls it directly, so each test assigns it before
	/// Game.Make.
	/// </summary>
	public static Action gui;

	void OnGUI()
	{
		gui();
	}
}

public class NGTests
{
	[Fact]
	public void LayoutAppliesEachLayoutsMargins()
	{
		NGSize size = new NGSize(800, 600);
		NGRect rect = new NGRect(10, 20, 100, 50);
		// On 800x600 with margins 10 and 20: right x = 800 - 100 - 10 = 690, bottom y = 600 - 50 -
		// 20 = 530, centre x = (800 - 100) / 2 + 10 = 360, centre y = (600 - 50) / 2 + 20 = 295.
		var expected = new (NGGUI.LAYOUT layout, float x, float y)[]
		{
			(NGGUI.LAYOUT.LayoutLT, 10, 20),
			(NGGUI.LAYOUT.LayoutRT, 690, 20),
			(NGGUI.LAYOUT.LayoutLB, 10, 530),
			(NGGUI.LAYOUT.LayoutRB, 690, 530),
			(NGGUI.LAYOUT.LayoutCT, 360, 20),
			(NGGUI.LAYOUT.LayoutCC, 360, 295),
			(NGGUI.LAYOUT.LayoutCB, 360, 530),
		};
		foreach (var e in expected)
			Assert.Equal(new NGRect(e.x, e.y, 100, 50), NGGUI.Layout(e.layout, rect, size));
	}

	[Fact]
	public void SizeOperatorsLeaveOperandsUnchanged()
	{
		NGSize a = new NGSize(30, 40);
		NGSize b = new NGSize(10, 15);
		NGSize sum = a + b;
		NGSize difference = a - b;
		Assert.Equal((40f, 55f), (sum.width, sum.height));
		Assert.Equal((20f, 25f), (difference.width, difference.height));
		Assert.Equal((30f, 40f, 10f, 15f), (a.width, a.height, b.width, b.height));
	}

	[Fact]
	public void DrawTextureRatioScalesThenLaysOutOnTheScreen()
	{
		Game.Reset();
		// Ratio 2 doubles every field of the rect to (20, 40, 100, 60) before layout.
		NGG.SetRatio(2);
		Texture tx = new Texture2D { name = "tx" };
		NGProbe.gui = () => NGG.DrawTextureRatio(NGGUI.LAYOUT.LayoutCB, new Rect(10, 20, 50, 30), tx);
		Game.Make("probe", typeof(NGProbe));
		Game.Frames(1);
		// 1280x800 screen: x (1280 - 100) / 2 + 20, y 800 - 60 - 40.
		Assert.Equal(new[] { "tx (x:610.00, y:700.00, width:100.00, height:60.00)" }, Engine.drawn);
	}

	[Fact]
	public void InvisibleButtonIsHitAtItsLaidOutPlaceOnly()
	{
		Game.Reset();
		NGG.SetRatio(2);
		int hits = 0;
		// Laid out at (1160, 700) to (1260, 760).
		NGProbe.gui = () => hits += NGG.ButtonRatio(NGGUI.LAYOUT.LayoutRB, new Rect(10, 20, 50, 30), null) ? 1 : 0;
		Game.Make("probe", typeof(NGProbe));
		Game.Do("tap 1161 701");
		Assert.Equal(1, hits);
		Assert.Empty(Engine.drawn);
		// Each tap is one pixel left of or above the laid-out corner, so neither counts.
		Game.Do("tap 1159 701", "tap 1161 699");
		Assert.Equal(1, hits);
	}

	[Fact]
	public void TimeDrawsMinutesSecondsAndCentiseconds()
	{
		Game.Reset();
		NGGTime time = new NGGTime("t", new NGSize(20, 30), new NGSize(10, 30), new Rect(5, 0, 15, 0), false);
		// 65432 comes out as 10 minutes, 54 seconds and 32 centiseconds. Digits step 20, each
		// colon sits 5 past the pair before it, and the next digit sits 10 after the colon.
		NGProbe.gui = () => time.Draw(NGGUI.LAYOUT.LayoutLT, new Rect(0, 0, 20, 0), 65432);
		Game.Make("probe", typeof(NGProbe));
		Game.Frames(1);
		Assert.Equal(new[] { "t1 (x:0.00", "t0 (x:20.00", "tCol (x:45.00", "t5 (x:55.00", "t4 (x:75.00", "tCol (x:100.00", "t3 (x:110.00", "t2 (x:130.00" },
			Engine.drawn.Select(d => d.Substring(0, d.IndexOf(','))));
	}
}
