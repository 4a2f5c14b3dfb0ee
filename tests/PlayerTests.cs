/*
 * Runs the player's text commands: four bad ones must each print one line starting with "error: ",
 * then the README's indented block after "tap 640 590" must park the car.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void ReadmeExampleParksTheCarAndBadCommandsGetOneLineErrors()
	{
		Game.Start();
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Game.Do("jump", "tap 640", "wait x", "enter Nothing DorvotroCar");
		Assert.Equal(4, output.ToString().Split('\n').Count(l => l.StartsWith("error: ")));
		string[] readme = File.ReadAllLines(Path.Combine(Game.Root, "README.md"));
		Game.Do(readme.SkipWhile(l => l != "    tap 640 590").TakeWhile(l => l.StartsWith("    ")).Select(l => l.Trim()).ToArray());
		// Puts normal standard output back before asserting.
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.True(Game.Drawn("ResultTitle3"));
		Assert.Contains("  DorvotroCar at", output.ToString());
	}
}
