/*
 * Checks the rules the job tests rest on: stars per wasted step, boxes falling into gaps, lost
 * boards, drags off the board's edge, and that every level file lays out on the board.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

///the rules that the jobs rest on
public class RuleTests : GameTest {
	[Theory]
	[InlineData(0, 3, 0)]
	[InlineData(1, 2, -1)]
	[InlineData(2, 1, -1)]
	public void StarsFollowTheStepsAndOnlyThreeOpenTheNextLevel(int wasted, int stars, int next) {
		Play(1);
		// Each drag up from (0,0) wastes a step. No waste gives 3 stars and opens level 2; one or
		// two give 2 or 1 and leave star2 at -1, so icebergCover replays level 1.
		for (int i = 0; i < wasted; i++) Run(Drag(0, 0, 0, 1));
		Run(Drag(3, 0, -1, 0));
		Assert.Equal(stars, Pref("star1"));
		Assert.Equal(stars, new[] { "star1", "star2", "star3", "star4", "star5", "star6" }.Count(s => Find(s) != null));
		Assert.Equal(next, Pref("star2"));
		Assert.Equal(next == 0, Find("btNext") != null);
		Run("tap icebergCover");
		Assert.Equal(next == 0 ? 2 : 1, Pref("LavelIndex"));
	}

	[Fact]
	public void BoxesFallIntoTheGapAndTheirFallMakesANewLine() {
		Play(3, Drag(2, 0, -1, 0), "wait 1");
		Assert.Equal(0, Count("roleBox(Clone)"));
		Assert.NotNull(Find("win"));
	}

	[Fact]
	public void BoxesThatCanNoLongerBeClearedLose() {
		Play(3, Drag(2, 2, -1, 0), "wait 1");
		Assert.Equal(1, Count("roleBox(Clone)"));
		Assert.NotNull(Find("lost"));
		Assert.Null(Find("win"));
		Assert.Null(Find("btNext"));
		Assert.Equal(-1, Pref("star3"));
	}

	[Fact]
	public void DragsAgainstTheBoardsEdgePutTheBoxBack() {
		// Cell (0,0) has no neighbour left or below, so both drags are undone: no step counts and
		// the leftmost box stays at x -15.
		Play(1, Drag(0, 0, -1, 0), Drag(0, 0, 0, -1));
		Assert.Equal("0", Text("nowStep"));
		Assert.Equal(-15, All("roleBox(Clone)").Min(o => o.transform.position.x));
		Run(Drag(3, 0, -1, 0));
		Assert.NotNull(Find("win"));
	}

	[Fact]
	public void EveryLevelLoadsInsideTheBoard() {
		// Twenty-four levels per file prefix: level 48 reads c2l24, level 49 reads c3l1. Only one
		// frame runs, so boxes are checked where they were laid out.
		for (int level = 1; level <= 96; level++) {
			PlayerPrefs.SetInt("LavelIndex", level);
			Player.Load("GamePage");
			Player.Frame();
			byte[] data = Resources.Load<TextAsset>("Levels/c" + ((level - 1) / 24 + 1) + "l" + ((level - 1) % 24 + 1)).bytes;
			Assert.Equal(77, data[data.Length - 2]);
			var cells = new HashSet<(float, float)>(All("roleBox(Clone)").Select(o => (o.transform.position.x, o.transform.position.y)));
			Assert.Equal((data.Length - 2) / 3, cells.Count);
			// The set's size proves no two boxes share a cell; each box stands on the bottom row
			// (y -16) or on a box 5 below.
			Assert.All(cells, c => Assert.True(c.Item2 == -16 || cells.Contains((c.Item1, c.Item2 - 5))));
			Assert.Equal("" + data[data.Length - 1], Text("bestStep"));
		}
	}
}
