// The scenes HomePage and GamePage, built in code where the Unity editor would have saved them: the objects and
// prefabs that the scripts' fields name, wired as the fields need. The art is missing: a sprite is its name.
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Each builder runs inside Player.Load while its building flag is set, so AddComponent sends
	/// no OnEnable until the whole scene is built and Load enables the roots.
	/// </summary>
	public static void Register() {
		Player.Register("HomePage", HomePage);
		Player.Register("GamePage", GamePage);
	}

	static void HomePage() {
		GameObject cam = Camera();
		HomeMain home = cam.AddComponent<HomeMain>();
		cam.AddComponent<HomeTouch>().mtk2dCamera = cam;
		Make("title", null, 0, 22, "title").AddComponent<HomeTitle>();
		home.btStart = Make("btStart", null, 0, -10, "bt_start", true);
		home.btCopyright = Make("btCopyright", null, 14, -34, "bt_copyright", true);
		home.mCopyright = Make("copyright", null, 0, 0, "copyright");
		home.btCoverFram = Make("btCoverFram", home.mCopyright, 0, 0, "cover", true);
		// This is hidden only after its cover button is made under it, so the button hides with
		// it: Player.Objects skips an inactive object's whole subtree, so Host.Find cannot reach
		// the button either.
		home.mCopyright.SetActive(false);
		home.mPagination = Make("pagination", null, 0, -36);
		Pagination pagination = home.mPagination.AddComponent<Pagination>();
		pagination.mDot = Make("dots", home.mPagination, 0, -36, "dots");
		pagination.mDotSelected = Make("dotSelected", home.mPagination, 0, -36, "dot_selected");
		home.mPagination.SetActive(false);
		// The array is indexed by page number, 1 to 4, and slot 0 stays null.
		var backHome = new GameObject[5];
		for (int page = 1; page <= 4; page++) {
			// Pages sit at x 40, 80, 120 and 160, each beyond the 20 units around x 0 that
			// Host.Show lists for a camera at the origin.
			float x = 40 * page;
			GameObject p = Make("levels_bt_page" + page, null, x, 0);
			LevelBtPage buttons = p.AddComponent<LevelBtPage>();
			buttons.mtk2dCamera = cam;
			// Positions are world units, so corner buttons sit 14 either side of the page's x;
			// names carry the page number so Host.Find, which takes the first active match, tells
			// them apart.
			buttons.btHome = Make("btHome" + page, p, x - 14, 34, "bt_home", true);
			buttons.btBack = Make("btBack" + page, p, x - 14, -30, "bt_back", true);
			buttons.btForward = Make("btForward" + page, p, x + 14, -30, "bt_forward", true);
			backHome[page] = Make("btBackHome" + page, p, x + 14, 34, "bt_back_home", true);
			for (int i = 0; i < 24; i++) {
				// Levels run 1 to 96 across the four pages: page 2 with i 5 gives 24 + 5 + 1 = 30.
				int index = (page - 1) * 24 + i + 1;
				// This makes a grid of four columns and six rows by integer division: x-12, x-4,
				// x+4, x+12 and y 24, 15, 6, -3, -12, -21; on page 1, i 5 lands at (36, 15).
				float lx = x - 12 + i % 4 * 8, ly = 24 - i / 4 * 9;
				LevelPage level = Make("levelPage" + index, p, lx, ly).AddComponent<LevelPage>();
				level.iIndex = index;
				// The tappable part is the star background named level plus the index, so tap
				// level30 reaches level 30's button.
				level.mStarBg = Make("level" + index, level.gameObject, lx, ly, "star_null", true);
				level.mIndex = Make("levelIndex" + index, level.gameObject, lx, ly + 2);
				level.mIndex.AddComponent<tk2dTextMesh>();
			}
		}
		home.btBackHome1 = backHome[1];
		home.btBackHome2 = backHome[2];
		home.btBackHome3 = backHome[3];
		home.btBackHome4 = backHome[4];
		RoleBubblesFactory factory = Make("roleBubblesFactory", null, 0, 0).AddComponent<RoleBubblesFactory>();
		// Prefab takes the new root out of Player.roots, so it and the children made under it get
		// no Start or Update and Host.Show never lists them until Instantiate copies them in.
		factory.mRoleBubbles = Player.Prefab(Make("roleBubbles", null, 0, 0));
		RoleBubbles bubbles = factory.mRoleBubbles.AddComponent<RoleBubbles>();
		bubbles.mBubble = Make("bubble", factory.mRoleBubbles, 0, 0, "bubble");
		// mRole takes the sprite component, not the object; Instantiate's Relink points both
		// fields at the copy's own children.
		bubbles.mRole = Make("bubbleRole", factory.mRoleBubbles, 0, 0, "role0").GetComponent<tk2dSprite>();
		factory.mBubbles = Player.Prefab(Make("bubbleSmall", null, 0, 0, "bubble_small"));
		home.mExitPanel = Player.Prefab(Make("exitPanel", null, 0, 0, "exit_panel"));
	}

	static void GamePage() {
		GameObject cam = Camera();
		GameMain game = cam.AddComponent<GameMain>();
		cam.AddComponent<GameTouch>().mMainCamera = cam;
		GameObject box = Player.Prefab(Make("roleBox", null, 0, 0));
		RoleBox roleBox = box.AddComponent<RoleBox>();
		roleBox.mBg = Make("box", box, 0, 0, "box");
		roleBox.mRole = Make("role", box, 0, 0, "role0");
		game.mRoleBox = box;
		game.mGameBg = Make("gameBg", null, 0, 12, "bg_1");
		game.mBgMusic = Make("bgMusic", null, 0, 0);
		game.mBgMusic.AddComponent<AudioSource>();
		// These are bare named clips: AudioSource.Play only prints the clip's name.
		game.mStage1 = new AudioClip { name = "stage1" };
		game.mStage2 = new AudioClip { name = "stage2" };
		game.mStage3 = new AudioClip { name = "stage3" };
		game.mStage4 = new AudioClip { name = "stage4" };
		game.btHome = Make("btHome", null, -15, 40, "bt_home", true);
		game.btReload = Make("btReload", null, 15, 40, "bt_reload", true);
		game.mBestStepText = Make("bestStep", null, -5, 40);
		game.mBestStepText.AddComponent<tk2dTextMesh>();
		game.mNowStepText = Make("nowStep", null, 5, 40);
		tk2dTextMesh now = game.mNowStepText.AddComponent<tk2dTextMesh>();
		now.text = "0";
		now.Commit();
		game.mBoxBomb = Player.Prefab(new GameObject("boxBomb"));
		game.mBoxDie = Make("boxDie", null, 0, 0).AddComponent<AudioSource>();
		game.mBoxDie.clip = new AudioClip { name = "box_die" };
		game.mUserHelp = Make("userHelp", null, 0, 0);
		UserHelp help = game.mUserHelp.AddComponent<UserHelp>();
		help.mHelp = Make("help", game.mUserHelp, 0, 0, "help_1").GetComponent<tk2dSprite>();
		help.mCoverFram = Make("helpCover", game.mUserHelp, 0, 0, "cover", true).GetComponent<tk2dButton>();
		game.mUserHelp.SetActive(false);
		game.mExitPanel = Player.Prefab(Make("exitPanel", null, 0, 0, "exit_panel"));
		// This is a scene object, not a prefab, so it is hidden once its children exist rather
		// than taken out of the roots.
		GameObject r = game.mIcebergBg = Make("icebergBg", null, 0, 0, "iceberg_bg");
		IcebergBg result = r.AddComponent<IcebergBg>();
		result.mOoverFram = Make("icebergCover", r, 0, 0, "cover", true);
		result.mBtForward = Make("btNext", r, 8, -12, "bt_next", true);
		result.nBtMenu = Make("btMenu", r, -8, -12, "bt_menu", true);
		result.mBtReload = Make("btAgain", r, 0, -12, "bt_reload", true);
		result.mGameNextText = Make("nextText", r, 0, -20, "game_next_text");
		result.mLost = Make("lost", r, 0, 12, "lost");
		result.mWin = Make("win", r, 0, 12, "win");
		result.mStar1 = Make("star1", r, -6, 4, "star");
		result.mStar2 = Make("star2", r, 0, 4, "star");
		result.mStar3 = Make("star3", r, 6, 4, "star");
		result.mStar4 = Make("star4", r, -3, 4, "star");
		result.mStar5 = Make("star5", r, 3, 4, "star");
		result.mStar6 = Make("star6", r, 0, 4, "star");
		// star6 shares star2's spot at (0, 4); all six start hidden.
		foreach (GameObject star in new[] { result.mStar1, result.mStar2, result.mStar3, result.mStar4, result.mStar5, result.mStar6 }) star.SetActive(false);
		result.mStarFly = Make("starFly", r, 0, 0);
		result.mStarFly.AddComponent<AudioSource>().clip = new AudioClip { name = "star_fly" };
		r.SetActive(false);
	}

	static GameObject Camera() {
		// Camera.main takes the first Camera component among active objects, so this object must
		// stay active.
		GameObject cam = Make("Main Camera", null, 0, 0);
		cam.AddComponent<Camera>();
		return cam;
	}

	///an object at a position under a parent, showing a sprite, and a button when asked
	static GameObject Make(string name, GameObject parent, float x, float y, string sprite = null, bool button = false) {
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		// The position is given in world coordinates, which the Transform turns into an offset
		// from the parent.
		go.transform.position = new Vector3(x, y, 0);
		if (sprite != null) go.AddComponent<tk2dSprite>().SetSprite(sprite);
		if (button) go.AddComponent<tk2dButton>();
		return go;
	}
}
