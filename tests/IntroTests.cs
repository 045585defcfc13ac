/*
 * Steps the intro, the loading text and the starting animation frame by frame, and checks their
 * visible output over time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class IntroTests : GameTest
{
	[Fact]
	public void IntroTypesLinesInOrderThenLoadsTutorial ()
	{
		IntroSceneScript intro = Make<IntroSceneScript> ("Intro");
		TextMesh[] lines = new TextMesh[11];
		for (int i = 0; i < 11; i++)
			lines [i] = Text ("text" + (i + 1), intro.transform);
		List<string[]> seen = new List<string[]> ();
		// Steps up to 3000 frames until a level loads, keeping a snapshot of all 11 lines after
		// each frame.
		for (int f = 0; f < 3000 && Application.loadedLevelName == ""; f++) {
			Engine.Step ();
			seen.Add (Array.ConvertAll (lines, t => t.text));
		}
		Assert.Equal ("TutorialScene", Application.loadedLevelName);
		string[] full = seen [seen.Count - 1];
		Assert.Equal ("Earth has been saved by mighty", full [0]);
		Assert.Equal ("finish this once and for all!", full [10]);
		// A line may show text only once the line above it is complete.
		foreach (string[] s in seen)
			for (int i = 1; i < 11; i++)
				if (s [i] != "")
					Assert.Equal (full [i - 1], s [i - 1]);
		// The last line must pass through every length from empty to full. "finish this once and
		// for all!" has 29 characters, so it must show 30 distinct texts.
		Assert.Equal (full [10].Length + 1, seen.Select (s => s [10]).Distinct ().Count ());
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void LoadingDotsCycle ()
	{
		TextMesh text = Text ("Loading");
		Make<LoadTextAnimation> ("Loader", l => l.LoadingText = text);
		List<string> seen = new List<string> ();
		for (int f = 0; f < 30; f++) {
			Engine.Step (0.05f);
			// Only changes are recorded, so the list shows the cycle of dots.
			if (seen.Count == 0 || seen [seen.Count - 1] != text.text)
				seen.Add (text.text);
		}
		Assert.Equal (new[] { "LOADING.", "LOADING..", "LOADING...", "LOADING.", "LOADING.." }, seen.Take (5));
	}

	[Fact]
	public void CannonEnabledAfterFourSeconds ()
	{
		Cannon cannon = Make<Cannon> ("Cannon", c => c.enabled = false);
		Make<StartingAnimationHandler> ("Handler", h => h.cannon = cannon);
		// The cannon is enabled between 3.9 s and 4.1 s.
		Engine.Run (3.9f);
		Assert.False (cannon.enabled);
		Engine.Run (0.2f);
		Assert.True (cannon.enabled);
	}
}
