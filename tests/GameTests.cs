/*
 * Drives the console host exactly as typed input would, then checks the printed lines, the objects
 * left in Engine and the game's statics. Input, PlayerPrefs and the game scripts keep state in
 * statics, so the constructor resets the ones the tests touch and parallel runs are switched off.
 * All console output goes into one StringWriter, so Screen reads the last printed line and Count
 * counts across everything printed. The Android activity stub prints to the same writer, which
 * lets tests check activity calls as plain text.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job typed at the example's host as a player would, one input line at a time.
/// </summary>
public class GameTests {
	// Screen points (camera at world (-20, -10)): sling (11, 6); menu start (20, 12), more (20, 9),
	// exit (20, 6); play level zhu (2, 18), back (5, 18), next (8, 18), ad (34, 18), adf (37, 18).
	static readonly string[] Shot = { "down 11 6", "down 6 6", "up" };	// a pull of 5 to the left
	readonly StringWriter output = new StringWriter();

	public GameTests() {
		Console.SetOut(output);
		// This writes an empty PlayerPrefs.txt in the working folder, so HighScore reads 0 until a
		// test sets it.
		PlayerPrefs.DeleteAll();
		MenuButton.LevelIndex = 1;
		scoreCon.myScore = scoreCon.lastMilestone = 0;
		sling.launchForce = 7;
		// A held button left by an earlier test would make the first down in Run count as no
		// press.
		Input.held = false;
		UnityEngine.Screen.sleepTimeout = -2;
	}

	void Play(params string[] lines) {
		foreach (string line in lines) Host.Run(line);
	}

	void Play(int level, params string[] lines) {
		Host.Load(level);
		Play(lines);
	}

	string Printed => output.ToString();
	/// <summary>
	/// The last non-empty line, which after a normal command is Show's screen line.
	/// </summary>
	string Screen => Printed.Split('\n', StringSplitOptions.RemoveEmptyEntries).Last();
	/// <summary>
	/// Splitting on the text gives one more piece than there are non-overlapping occurrences.
	/// </summary>
	int Count(string text) => Printed.Split(text).Length - 1;
	/// <summary>
	/// The newest object of that name, hidden or not, since later clones are appended to
	/// Engine.objects.
	/// </summary>
	static GameObject Any(string name) => Engine.objects.LastOrDefault(o => o.name == name);
	static string Text(string name) => ((exSpriteFont)Any(name).GetComponent(typeof(exSpriteFont))).text;
	static Rigidbody Bird => Any("bird(Clone)").rigidbody;
	static string Anim(GameObject o) => ((exSpriteAnimation)o.GetComponent(typeof(exSpriteAnimation))).playing;

	[Fact]
	public void DianJinPlatform_calls_reach_the_activity_under_their_Java_names_with_their_argument_types() {
		DianJinPlatform.SetAppIdAndKey(7, "key");
		DianJinPlatform.setOfferViewColor(2);
		DianJinPlatform.setOfferWallEvent();
		DianJinPlatform.ShowOfferWall();
		DianJinPlatform.showcha();
		DianJinPlatform.showwall();
		DianJinPlatform.startgame();
		DianJinPlatform.moregame();
		DianJinPlatform.goc1();
		DianJinPlatform.goc2();
		DianJinPlatform.exitgame();
		DianJinPlatform.SetBannerPostion(0.5f);
		DianJinPlatform.ShowBanner();
		DianJinPlatform.HideBanner();
		DianJinPlatform.GetBalance();
		DianJinPlatform.Consume(30f);
		DianJinPlatform.setAppActivate();
		DianJinPlatform.DianJinDestroy();
		Assert.Equal(new[] {
			"initialize(Int32 7, String key)", "setBannerBackgroundColor(Int32 2)", "showOfferWallState()", "openOfferWall()",
			"showcha()", "showwall()", "startgame()", "moregame()", "goc1()", "goc2()", "exitgame()",
			"setbannerPosition(Single 0.5)", "showBanner()", "hideBanner()", "getBalance()", "consume(Single 30)",
			"sendActiveMessage()", "destroy()" }.Select(c => "activity: " + c),
			Printed.Split('\n', StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void Ninja_plays_the_named_clip_on_its_objects_animation() {
		GameObject o = new GameObject("ninja");
		Animation animation = (Animation)o.AddComponent(typeof(Animation));
		((ninja)o.AddComponent(typeof(ninja))).PlayAnimationClip("run");
		Assert.Equal("run", animation.playing);
	}

	[Fact]
	public void Begin_keeps_the_screen_awake_once_the_menu_starts() {
		Host.Load(0);
		Assert.Equal(-2, UnityEngine.Screen.sleepTimeout);
		Play("up");
		Assert.Equal(0, UnityEngine.Screen.sleepTimeout);
	}

	[Fact]
	public void Menu_start_shows_the_loading_text_and_loads_level_1() {
		// After start, a back press reloads level 1, which shows that start set the index back to
		// 1.
		MenuButton.LevelIndex = 3;	// back home from level 3
		Play(0, "down 20 12");
		// The scene still reads level 0 on the down line, because the load waits for the release.
		Assert.Equal("level 0: loading \"loading\" | start | more | exit", Screen);
		Play("up");
		Assert.StartsWith("level 1: birds \"*3\" | sling | idlebird", Screen);
		Play("down 5 18", "up");
		Assert.Equal(1, Host.level);
	}

	[Fact]
	public void Menu_more_games_and_exit_reach_the_activity() {
		Play(0, "down 20 9", "up", "down 20 6");
		Assert.Contains("activity: moregame()\n", Printed);
		Assert.Contains("activity: exitgame()\n", Printed);
		Assert.Equal(0, Host.level);
	}

	[Fact]
	public void Back_reloads_the_current_level_afresh() {
		MenuButton.LevelIndex = 2;
		Play(2, Shot);
		GameObject sling = Any("sling");
		Play("down 5 18", "up");
		Assert.Contains("activity: showcha()", Printed);
		Assert.Equal(2, Host.level);
		Assert.NotSame(sling, Any("sling"));
		Assert.Equal("*3", Text("birds"));
		// global:: is needed because the local variable sling hides the class.
		Assert.Equal(3, global::sling.birdNumber);
	}

	[Fact]
	public void Next_goes_up_one_level_each_time() {
		Play(1, "down 8 18", "up", "down 8 18");
		Assert.Equal(2, Count("activity: showcha()"));
		Assert.Equal(3, MenuButton.LevelIndex);
		Assert.Equal(3, Host.level);
	}

	[Fact]
	public void Zhu_goes_home_to_the_menu() {
		Play(1, "down 2 18", "up");
		Assert.Contains("activity: showcha()", Printed);
		Assert.Equal("level 0: start | more | exit", Screen);
	}

	[Fact]
	public void Ad_hides_itself_and_gives_one_more_bird() {
		// The first line after a Load is the frame that runs every Start; the click comes on the
		// next line.
		Play(1, "up", "down 34 18");
		Assert.DoesNotContain("| ad |", Screen);
		Assert.Equal(4, sling.birdNumber);
		Assert.Contains("birds \"*4\"", Screen);
	}

	[Fact]
	public void Adf_shows_the_bonus_panel_and_makes_only_the_next_shot_strong() {
		Play(1, "up", "down 37 18");
		Assert.EndsWith("| ad | yu | plays bonus", Screen);
		Play(Shot);
		Assert.Equal("afa2", Anim(Bird.gameObject));
		Assert.DoesNotContain("| yu", Screen);
		Assert.Equal("(90, 0, 0)", Bird.velocity.ToString());
		// The next bird is ready 2 s after a launch, as the 1.9 s and 2.0 s checks in the sling
		// test show.
		Play("wait 2");
		Play(Shot);
		Assert.Equal("afa", Anim(Bird.gameObject));
		Assert.Equal("(35, 0, 0)", Bird.velocity.ToString());
	}

	[Fact]
	public void Sling_makes_pulls_and_launches_three_birds() {
		Play(1, "down 20 2", "up");
		Assert.Null(Any("bird(Clone)"));
		Play("down 11 6");
		Assert.True(Bird.isKinematic);
		Assert.Equal("afa", Anim(Bird.gameObject));
		Assert.DoesNotContain("idlebird", Screen);
		Play("down 8 10");	// 3 left and 4 up of the sling: a pull of 5
		// Screen (8, 10) minus the camera offset (20, 10) is world (-12, 0), so the bird follows
		// the pointer.
		Assert.Equal("(-12, 0, 0)", Bird.transform.position.ToString());
		Assert.Contains("| sling band |", Screen);
		Assert.EndsWith("| plays stretch", Screen);
		Play("up");
		// 7 times the pull of 3 left and 4 up, pointing away from it, gives (21, -28, 0).
		Assert.Equal("(21, -28, 0)", Bird.velocity.ToString());
		Assert.True(Bird.useGravity && !Bird.isKinematic);
		Assert.Equal("birdclone", Bird.gameObject.tag);
		Assert.Contains("birds \"*2\" | sling |", Screen);
		Assert.EndsWith("| plays flying", Screen);
		Play("wait 1.9");
		Assert.DoesNotContain("idlebird", Screen);
		Play("wait 0.1");
		Assert.Contains("idlebird", Screen);
		Play("down 11 6", "down 0 6");	// 11 to the left: held at 5.5
		// The sling's x of -9 less 5.5 is -14.5; the y stays at the sling's -4.
		Assert.Equal("(-14.5, -4, 0)", Bird.transform.position.ToString());
		Play("up", "wait 2");
		Play(Shot);
		Assert.Equal("*0", Text("birds"));
		GameObject last = Any("bird(Clone)");
		Play("up", "down 11 6");
		// With no birds left, pressing the sling makes no new clone.
		Assert.Same(last, Any("bird(Clone)"));
	}

	[Fact]
	public void A_drag_over_a_button_is_no_click() {
		// The press began on the sling, so reaching the ad button is no fresh press, and the shot
		// still used a bird.
		Play(1, "down 11 6", "down 34 18", "up");
		Assert.Contains("| ad |", Screen);
		Assert.Equal("*2", Text("birds"));
	}

	[Fact]
	public void Escape_reloads_the_current_level() {
		Play(1, Shot);
		Play("esc");
		Assert.Contains("activity: showcha()", Printed);
		Assert.Null(Any("bird(Clone)"));
		Assert.Equal(1, Host.level);
	}

	[Theory]
	[InlineData("wood1", 100)]
	[InlineData("pig", 10000)]
	public void A_knocked_block_or_pig_scores_once_shows_its_bonus_for_1_s_and_goes_after_3_s(string name, int bonus) {
		Play(1, Shot);
		// The second hit on the same object adds nothing.
		Play("hit " + name, "hit " + name);
		Assert.Equal(bonus, scoreCon.myScore);
		Assert.Contains($"+{bonus}(Clone) \"+{bonus}\"", Screen);
		Play("wait 1");
		Assert.DoesNotContain("(Clone) \"+", Screen);
		Assert.Contains(name, Screen);
		Play("wait 2");
		Assert.DoesNotContain(name, Screen);
	}

	[Fact]
	public void Score_board_shows_best_and_score_banners_and_the_cleared_level() {
		PlayerPrefs.SetInt("HighScore", 5000);
		Play(1, "up");
		Assert.Contains("best \"5000\" | score \"0\"", Screen);
		Play(Shot);
		Play("hit wood1");
		Assert.Contains("best \"5000\" | score \"100\"", Screen);
		Play("hit pig", "hit wood2");
		// 100 + 10000 + 100 = 10200 passes the saved 5000, so best follows the score at once.
		Assert.Contains("best \"10200\" | score \"10200\" | banner2 |", Screen);
		Assert.Equal(1, Count("activity: showcha()"));
		for (int level = 2; level <= 3; level++) {
			Play("down 8 18", "up");
			Play(Shot);
			Play("hit pig");
		}
		// The static score carries over the loads: 10200, plus 10000 on level 2, plus 10000 on
		// level 3.
		Assert.Equal(30200, scoreCon.myScore);
		Assert.Contains("| banner1 |", Screen);
		Play("wait 3", "up");
		Assert.Contains("board | best \"30200\" | score \"30200\" | clear | zhu", Screen);
		Assert.EndsWith("| plays cleared", Screen);
		// Host.Clip makes each clip 1 s long, so 1.5 s later it no longer plays.
		Play("wait 1.5");
		Assert.DoesNotContain("plays cleared", Screen);
	}

	[Fact]
	public void A_cleared_level_saves_a_new_best_and_leaves_a_higher_one() {
		Play(1, Shot);
		Play("hit wood1", "hit pig", "wait 3", "up");
		Assert.Equal(10100, PlayerPrefs.GetInt("HighScore"));
		PlayerPrefs.SetInt("HighScore", 50000);
		// myScore is static and would otherwise start the replay at 10100.
		scoreCon.myScore = 0;
		Play(1, Shot);
		Play("hit pig", "wait 3", "up");
		Assert.Equal(50000, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void One_spark_at_a_time_for_3_s() {
		Play(1, Shot);
		Play("hit wood1");
		Assert.Contains("bird(Clone) afa v(35, 0, 0) | spark(Clone) | +100(Clone) \"+100\" | plays flying | plays hit", Screen);
		Play("hit wood2");
		// A hit within 3 s of the last spark adds no second spark.
		Assert.Equal(1, Engine.objects.Count(o => o.name == "spark(Clone)"));
		Play("wait 3");
		Assert.Null(Any("spark(Clone)"));
		Play("hit pig");
		Assert.NotNull(Any("spark(Clone)"));
	}

	[Fact]
	public void The_host_skips_what_it_cannot_do() {
		Play(1, "fly", "down 1", "hit pig");
		// fly and down 1 get the usage message; hit pig fails because no bird has been launched.
		Assert.Equal(2, Count("usage: down X Y | up | esc | wait S | hit NAME"));
		Assert.Contains("no launched bird, or no pig on the screen", Printed);
		// The failed hit leaves the pig at its world position (8, -4).
		Assert.Equal("(8, -4, 0)", Any("pig").transform.position.ToString());
	}
}
