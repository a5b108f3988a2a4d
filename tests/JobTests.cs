/*
 * Drives the game through Host commands and direct FingerGestures calls, then checks the camera,
 * object names, sprite and text names, PlayerPrefs and console output. Most tests enter a level
 * through Play. Prefs written early in a test stay readable later in the same test, since each
 * test has its own prefs file.
 */
using System.Linq;
using UnityEngine;
using Xunit;

///one test for each thing the game does, behind the licence check
public class JobTests : GameTest {
	static float CameraX { get { return Camera.main.transform.position.x; } }

	/// <summary>
	/// Player.Load and one frame, not Host.Load: the stub package manager reports an empty
	/// signature, the game quits, and the ad call is the last line printed.
	/// </summary>
	[Fact]
	public void StartRefusesTheUnsignedBuildAndRunsToItsEnd() {
		Player.Load("HomePage");
		Player.Frame();
		Assert.True(Player.quit);
		Assert.EndsWith("ad: show", Out.ToString().Trim());
	}

	[Fact]
	public void HomePageMovesBetweenPages() {
		// With LavelIndex 30, btStart shows the page at x 80, while ProgressSurvivesARestart sees
		// 40 for level 2. The selected dot sits 1.1 left of the camera, checked to three decimals.
		PlayerPrefs.SetInt("LavelIndex", 30);
		Host.Load("HomePage");
		Run("tap btStart");
		Assert.Equal(80, CameraX);
		Assert.Equal(80 - 1.1f, Find("dotSelected").transform.position.x, 3);
		// Twenty units over six frames (0.2 s) is 100 units a second, past the swipe distance of 8
		// and speed of 40, so this left swipe turns the page by 40.
		Run("drag 10 0 -10 0");
		Assert.Equal(120, CameraX);
		Run("tap btBack3");
		Assert.Equal(80, CameraX);
		Run("tap btForward2");
		Assert.Equal(120, CameraX);
		Run("drag -10 0 10 0");
		Assert.Equal(80, CameraX);
		Run("tap btBackHome2");
		Assert.Equal(0, CameraX);
		Assert.Null(Find("pagination"));
	}

	[Fact]
	public void CopyrightOpensAndCloses() {
		Host.Load("HomePage");
		Run("tap btCopyright");
		Assert.NotNull(Find("copyright"));
		Run("tap btCoverFram");
		Assert.Null(Find("copyright"));
	}

	[Fact]
	public void LevelButtonsShowStarsAndOpenOnlyOpenLevels() {
		// Only star2 is set, yet level 1 shows star_0; level 3, with no key, shows star_null and
		// ignores a tap.
		PlayerPrefs.SetInt("star2", 2);
		Host.Load("HomePage");
		Assert.Equal("2", Text("levelIndex2"));
		Assert.Equal("star_0", Sprite("level1"));
		Assert.Equal("star_2", Sprite("level2"));
		Assert.Equal("star_null", Sprite("level3"));
		Run("tap level3");
		Assert.Equal("HomePage", Player.scene);
		Run("tap level2");
		Assert.Equal("GamePage", Player.scene);
		Assert.Equal(2, Pref("LavelIndex"));
	}

	[Fact]
	public void LevelStartLaysOutTheBoardHelpAndAds() {
		Play(25);
		// Each box takes a triple: the first two bytes give the cell, the third picks the sprite.
		// The triples end at a 77, and the last byte is the best step count, hence (Length - 2) /
		// 3 boxes.
		byte[] data = Resources.Load<TextAsset>("Levels/c2l1").bytes;
		var roles = All("role");
		Assert.Equal((data.Length - 2) / 3, roles.Count);
		for (int i = 0; data[i] != 77; i += 3) {
			GameObject role = roles.Single(r => r.transform.parent.position.x == -15 + 5 * data[i] && r.transform.parent.position.y == -16 + 5 * data[i + 1]);
			// At level 25, a third byte of 0 expects role1, and 11 expects role0.
			Assert.Equal("role" + (25 + data[i + 2]) % 12, role.GetComponent<tk2dSprite>().spriteName);
		}
		Assert.Equal("" + data[data.Length - 1], Text("bestStep"));
		Assert.Equal("bg_2", Sprite("gameBg"));
		Assert.Contains("play: stage", Out.ToString());
		Assert.Null(Find("userHelp"));
		Assert.DoesNotContain("ad: ", Out.ToString());
		Play(3);
		Assert.Equal("help_3", Sprite("help"));
		// The trailing newline keeps showPopMini from matching.
		Assert.Contains("ad: showPop\n", Out.ToString());
		Play(6);
		Assert.Contains("ad: showPopMini", Out.ToString());
	}

	[Fact]
	public void DraggedBoxSwapsAndLinesVanish() {
		Play(2, Drag(0, 2, 1, 0));
		Assert.Equal("1", Text("nowStep"));
		Assert.Equal(0, Count("roleBox(Clone)"));
		Assert.Equal(6, Count("boxBomb(Clone)"));
		Assert.Contains("play: box_die", Out.ToString());
		// a tap on one box, then a drag of another
		Play(1, Drag(0, 0, 0, 0), Drag(3, 0, -1, 0));
		Assert.NotNull(Find("win"));
	}

	[Fact]
	public void BoxDraggedDownIntoTheGapOfAVanishedLineStaysOnTheBoard() {
		Play(3);
		// After the first flick clears a line, frames run until its bombs appear, plus one more,
		// so the second flick drops a box into the emptied cell mid-clear.
		Flick(2, 0, -1, 0);
		while (Count("boxBomb(Clone)") == 0) Player.Frame();
		Player.Frame();
		Flick(3, 1, 0, -1);
		Run("wait 3");
		Assert.Equal(0, Count("roleBox(Clone)"));
		Assert.NotNull(Find("win"));
	}

	///a quick drag of a cell's box one cell over, within a frame or two
	static void Flick(int col, int row, int dx, int dy) {
		// Crosses the drag threshold on the first move, spends one frame and lifts at once. Five
		// units is too short for a swipe, and no frames follow, so the caller runs the game on.
		float x = -15 + col * 5, y = -16 + row * 5;
		FingerGestures.Down(new Vector2(x, y));
		FingerGestures.Move(new Vector2(x + dx, y + dy));
		Player.Frame();
		FingerGestures.Move(new Vector2(x + 5 * dx, y + 5 * dy));
		FingerGestures.Up(new Vector2(x + 5 * dx, y + 5 * dy));
	}

	[Fact]
	public void EmptyBoardWinsAndOpensTheNextLevel() {
		Play(1, Drag(3, 0, -1, 0));
		Assert.Equal(0, Count("roleBox(Clone)"));
		Assert.NotNull(Find("win"));
		Assert.Null(Find("lost"));
		// Pref gives -1 for an absent key, so 0 shows level 2 opened without stars.
		Assert.Equal(3, Pref("star1"));
		Assert.Equal(0, Pref("star2"));
	}

	[Theory]
	[InlineData("btNext", "GamePage", 2)]
	[InlineData("icebergCover", "GamePage", 2)]
	[InlineData("btAgain", "GamePage", 1)]
	[InlineData("btMenu", "HomePage", 1)]
	public void ResultPanelButtons(string button, string scene, int level) {
		Play(1, Drag(3, 0, -1, 0));
		Assert.Contains("play: star_fly", Out.ToString());
		Run("tap " + button);
		Assert.Equal(scene, Player.scene);
		Assert.Null(Find("icebergBg"));
		Assert.Equal(level, Pref("LavelIndex"));
	}

	[Fact]
	public void InGameButtonsReloadAndGoHome() {
		Play(2, Drag(0, 0, 0, 1));
		Assert.Equal("1", Text("nowStep"));
		Run("tap btReload");
		Assert.Equal("0", Text("nowStep"));
		Run("tap btHome");
		Assert.Equal("HomePage", Player.scene);
	}

	[Fact]
	public void HelpClosesOnItsCover() {
		Play(1);
		Assert.Equal("help_1", Sprite("help"));
		Run("tap helpCover");
		Assert.Null(Find("userHelp"));
	}

	[Fact]
	public void BackKeyShowsTheExitPanelAtTheCamera() {
		Play(1, "key escape");
		// The panel takes the camera's x: 0 on GamePage, and 40 after btStart, where the
		// LavelIndex 1 left by Play sends the camera.
		Assert.Equal(new Vector3(0, -6.5f, -8), Find("exitPanel(Clone)").transform.position);
		Host.Load("HomePage");
		Run("tap btStart", "key home");
		Assert.Equal(new Vector3(40, -6.5f, -8), Find("exitPanel(Clone)").transform.position);
	}

	[Fact]
	public void TitleBubblesAndBoxesMove() {
		Host.Load("HomePage");
		Transform title = Find("title").transform;
		Vector3 start = title.position;
		var first = All("roleBubbles(Clone)");
		Run("wait 0.5");
		Assert.NotEqual(start, title.position);
		Assert.NotEqual(0, first[0].transform.eulerAngles.z);
		// The first bubbles are gone after 30 s while new ones take their place.
		Run("wait 30");
		Assert.All(first, b => Assert.True(b == null));
		Assert.InRange(Count("roleBubbles(Clone)"), 1, 100);
		Play(1);
		Transform role = Find("role").transform;
		Vector3 d = role.position - role.parent.position;
		Assert.InRange(d.x, 0, 0.05f);
		Assert.NotEqual(0, d.x + d.y);
	}

	[Fact]
	public void ProgressSurvivesARestart() {
		// The prefs file outlives the scene, so the rebuilt HomePage reads the win back.
		Play(1, Drag(3, 0, -1, 0), "tap btNext");
		Host.Load("HomePage");
		Assert.Equal("star_3", Sprite("level1"));
		Assert.Equal("star_0", Sprite("level2"));
		Run("tap btStart");
		Assert.Equal(40, CameraX);
		Assert.Equal(2, Pref("LavelIndex"));
	}
}
