// The tests drive the scenes that example/ builds, with its own commands. The engine's state is
// shared, so the tests run one at a time (one class), each from a reset.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class GameTests : IDisposable
{
	/// <summary>
	/// Everything the program writes to the console lands here from the constructor on; JavaCalls
	/// and the tests' text checks read it.
	/// </summary>
	StringWriter output = new StringWriter();
	/// <summary>
	/// The console writer from before the test, put back by Dispose.
	/// </summary>
	TextWriter console = Console.Out;
	/// <summary>
	/// Set only by AdServer, and killed in Dispose so no server outlives its test.
	/// </summary>
	Process server;

	public GameTests()
	{
		// xUnit builds a new instance for each test, so this runs before every test: the shared
		// engine state is cleared and the scenes are registered again before any scene is loaded.
		Host.Reset();
		Scenes.Register();
		Console.SetOut(output);
		// No ad server unless a test starts one: the proxy points at a closed port of this machine.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if(server != null) server.Kill();
	}

	static void Run(params string[] commands)
	{
		// Each string is one command, such as "wait 0.05", "tap PlayBut", "tap 100 300" or "key
		// Escape", run in the given order.
		foreach(string command in commands) Program.Run(command);
	}

	static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	static PlayerAutoMove Player
	{
		// Looked up on each access, so a test that reloads the run scene reads whichever player is
		// there then.
		get { return (PlayerAutoMove)UnityEngine.Object.FindObjectOfType(typeof(PlayerAutoMove)); }
	}

	static int Score
	{
		get { return Find("UiCamera").GetComponent<HUD>().gameScore; }
	}

	static string Text(string name)
	{
		return Find(name).GetComponent<TextMesh>().text;
	}

	static Material Banner
	{
		get { return Find("AdBanner").GetComponent<Renderer>().material; }
	}

	// Runs frames until the condition holds, for at most the given seconds of game time.
	static bool WaitFor(Func<bool> condition, float seconds = 120)
	{
		// Time advances in 0.05 second steps, so the default 120 seconds is up to 2400 steps and 3
		// seconds is 60; the check after the loop lets a condition that turned true on the final
		// step still pass.
		for(float t = 0; t < seconds && !condition(); t += 0.05f) Run("wait 0.05");
		return condition();
	}

	// The player's box is moved out of the trees' and zombies' reach, or back.
	static void Immortal(bool on)
	{
		// BoxCollider's bounds are position plus center, plus or minus half the size, so a center
		// of -1000 moves the whole box 1000 units below the player while the player itself stays
		// put.
		Player.GetComponent<BoxCollider>().center = new Vector3(0, on ? -1000 : 0, 0);
	}

	/// <summary>
	/// Lives until the score reaches the given meters, then dies on the next obstacle; the closing
	/// 2.1 seconds wait for the game over screen, which the other tests find absent 1.9 seconds
	/// after death and shown 0.2 seconds later.
	/// </summary>
	static void GameOverAt(int meters)
	{
		Immortal(true);
		Assert.True(WaitFor(() => Score >= meters));
		Immortal(false);
		Assert.True(WaitFor(() => !Player.isAlive));
		Run("wait 2.1");
	}

	string[] JavaCalls()
	{
		// Keeps the lines that start with "Java " and cuts each after its last dot, so "Java
		// com.quatatia.gamead.playads.DisplayAd(1)" gives "DisplayAd(1)"; Trim drops a trailing
		// carriage return.
		return output.ToString().Split('\n').Where(line => line.StartsWith("Java ")).Select(line => line.Substring(line.LastIndexOf('.') + 1).Trim()).ToArray();
	}

	// Starts the ad server stand-in on a free port of this machine, serving its own folder or the given ad.xml,
	// and points the proxy at it.
	void AdServer(string xml = null)
	{
		string root = "";
		if(xml != null)
		{
			// The given ad.xml is laid out as host folder and path,
			// gamead.allavel.example/web_ad/ad.xml, in a new temporary folder.
			root = Directory.CreateTempSubdirectory().FullName;
			Directory.CreateDirectory(Path.Combine(root, "gamead.allavel.example/web_ad"));
			File.WriteAllText(Path.Combine(root, "gamead.allavel.example/web_ad/ad.xml"), xml);
		}
		// Four levels up from the test build's folder, then into stubs/adserver.
		string script = Path.Combine(AppContext.BaseDirectory, "../../../../stubs/adserver/adserver.py");
		server = Process.Start(new ProcessStartInfo("python3", script + " 0 " + root) { RedirectStandardOutput = true, RedirectStandardError = true });
		// ReadLine blocks until the script writes its first line, and the port is the text between
		// that line's first colon and the next one, so a line like "port:8123" gives 8123; the
		// program's requests then go there.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.StandardOutput.ReadLine().Split(':')[1]);
	}

	[Fact]
	public void MainMenuSetsItsButtonsAndScenesAndMakesTheBridgeOnce()
	{
		Host.Load("new_mainmenu");
		Run("wait 1");
		Camera ui = Find("UiCamera").GetComponent<Camera>();
		foreach(string button in new[] { "LeaderBut", "ShareBut", "MoreBut" })
		{
			// Screen.width is 960, so each button's centre must project to pixel x 915, to three
			// decimal places.
			Assert.Equal(Screen.width - 45, ui.WorldToScreenPoint(Find(button).transform.position).x, 3);
		}
		// Exactly one of Fog and Rain exists, and at least one of the three other effects.
		Assert.True(Find("Fog") == null ^ Find("Rain") == null);
		Assert.True(Find("Sparks") != null || Find("Leaves") != null || Find("Bats") != null);
		Run("tap PlayBut", "wait 1");
		Assert.NotNull(Find("GooglePlayAd"));
		Run("key Escape", "wait 1");
		// Going to the run and back must not make a second ad object or button sound, nor call
		// adInterstitialInit again.
		Assert.Equal(1, Host.objects.Count(go => go.name == "GooglePlayAd"));
		Assert.Equal(1, Host.objects.Count(go => go.name == "ButtonSound"));
		Assert.Equal(1, JavaCalls().Count(call => call == "adInterstitialInit()"));
	}

	[Fact]
	public void PlayAndAgainLoadTheRun()
	{
		Host.Load("new_mainmenu");
		Run("wait 1", "tap PlayBut");
		Assert.Equal("new_level", Host.scene);
		Assert.True(WaitFor(() => !Player.isAlive));
		Run("wait 2.1", "tap AgainBut");
		Assert.Equal("new_level", Host.scene);
		Assert.True(Player.isAlive);
		// Again starts a new player, alive and back at x 0.
		Assert.Equal(0, Player.transform.position.x);
	}

	[Fact]
	public void TheRunGoesOnWithTilesTreesAndZombiesAndTheUiFollows()
	{
		Host.Load("new_mainmenu");
		Run("wait 1", "tap PlayBut", "wait 0.05");
		Immortal(true);
		Transform player = Player.transform;
		float top = 0;
		// top starts at 0 and only grows, so this condition never holds and the wait always runs
		// the full 3 seconds, keeping the player's highest y on the way.
		WaitFor(() => (top = Mathf.Max(top, player.position.y)) < 0, 3);
		Assert.True(top > 1.5f);
		Assert.InRange(player.position.x, 25, 35);
		// Tile 1 sits at x 50 and the first tree between x 50 and 90.
		Assert.Equal(50, Find("1::Floor").transform.position.x);
		Assert.InRange(Find("Tree::1").transform.position.x, 50, 90);
		Transform zombie = Find("Zombie::1").transform;
		float x = zombie.position.x;
		Run("wait 1");
		// A zombie walks 2.5 units a second toward smaller x, checked to one decimal place.
		Assert.Equal(x - 2.5f, zombie.position.x, 1);
		Assert.True(zombie.GetComponent<AudioSource>().isPlaying);
		// The UI camera keeps the main camera's x.
		Assert.Equal(Find("Main Camera").transform.position.x, Find("UiCamera").transform.position.x, 3);
		// After 110 more seconds the first tree, zombie and tile are gone and tile 22 has been
		// made.
		Run("wait 110");
		Assert.Null(Find("Tree::1"));
		Assert.Null(Find("Zombie::1"));
		Assert.Null(Find("0::Floor"));
		Assert.NotNull(Find("22::Floor"));
	}

	[Fact]
	public void TapsOnEitherHalfSidestepWithTheTurnSound()
	{
		Host.Load("new_mainmenu");
		Run("wait 1", "tap PlayBut", "wait 1");
		Immortal(true);
		Transform player = Player.transform;
		float z = player.position.z;
		// The screen is 960 wide, so x 100 is the left half and 800 the right; a left tap moves
		// the player about 3 units toward larger z, a right tap about 3 toward smaller z.
		Run("tap 100 300", "wait 1");
		Assert.InRange(player.position.z - z, 2.5, 3.5);
		Assert.True(Player.TurnSound.isPlaying);
		z = player.position.z;
		Run("tap 800 300", "wait 1");
		Assert.InRange(z - player.position.z, 2.5, 3.5);
		// Off the tiles' edge, 25 units to the side, the run goes on.
		for(int i = 0; i < 10; i++) Run("tap 100 300", "wait 0.4");
		Assert.True(player.position.z > 25);
		// A tap past the tiles must not raise an exception, which would show in the captured
		// output.
		Assert.DoesNotContain("Exception", output.ToString());
	}

	[Fact]
	public void ScoreCountsFiveMetersASecondAndTheHintDropsInAtEachHundred()
	{
		Host.Load("new_mainmenu");
		Run("wait 1", "tap PlayBut");
		Immortal(true);
		Run("wait 10");
		// Ten seconds at five meters a second is 50; the shown text may lag a frame, so it gets
		// one more meter of room below.
		Assert.InRange(Score, 49, 51);
		Assert.InRange(int.Parse(Text("NowScore").Replace(" meters", "")), 48, 51);
		Transform ui = Find("UiCamera").transform, hint = Find("MeterHints").transform;
		// The hint waits 400 units above the UI camera, drops to 80 and grows within 0.75 seconds
		// of the 100 meter mark, with its sound, and is back at 400 and scale 1 after 2.5 more
		// seconds.
		Assert.Equal(400, hint.position.y - ui.position.y, 1);
		Assert.True(WaitFor(() => Score >= 100));
		Run("wait 0.75");
		Assert.Equal(80, hint.position.y - ui.position.y, 1);
		Assert.True(hint.localScale.x > 1.1f);
		Assert.Equal("100", Text("GoodTxt"));
		Assert.True(hint.GetComponent<AudioSource>().isPlaying);
		Run("wait 2.5");
		Assert.Equal(400, hint.position.y - ui.position.y, 1);
		Assert.Equal(1, hint.localScale.x, 3);
	}

	[Fact]
	public void HittingATreeOrAZombieEndsTheRunAndKeepsTheBest()
	{
		Host.Load("new_mainmenu");
		Run("wait 1", "tap PlayBut");
		Assert.True(WaitFor(() => !Player.isAlive));
		Assert.True(Find("DeadSound").GetComponent<AudioSource>().isPlaying);
		Assert.NotNull(Find("Blood"));
		Assert.Contains("ShakePhone(1000)", JavaCalls());
		// The game over screen appears between 1.9 and 2.1 seconds after death.
		Run("wait 1.9");
		Assert.Null(Find("GameOverTitle"));
		Run("wait 0.2");
		Assert.Equal(Score + "  METERS", Text("CurScore"));
		Assert.Equal("BEST:  " + Score + "  METERS", Text("BestScore"));
		Assert.Equal(Score, PlayerPrefs.GetInt("highscore"));

		// A stored best above this run's score is kept, both on screen and in PlayerPrefs.
		PlayerPrefs.SetInt("highscore", 1000);
		Run("tap AgainBut");
		Assert.True(WaitFor(() => !Player.isAlive));
		Run("wait 2.1");
		Assert.Equal("BEST:  1000  METERS", Text("BestScore"));
		Assert.Equal(1000, PlayerPrefs.GetInt("highscore"));
	}

	[Fact]
	public void PauseStopsTimeAndSoundUntilResumeOrThePauseMenu()
	{
		Host.Load("new_mainmenu");
		Run("wait 1", "tap PlayBut", "wait 1", "tap PauseBut");
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.NotNull(Find("ResumeBut"));
		// Pausing shows ad 3 and resuming ad 1, each as the last Java call of its step.
		Assert.Equal("DisplayAd(3)", JavaCalls().Last());
		float x = Player.transform.position.x;
		Run("wait 2");
		Assert.Equal(x, Player.transform.position.x);
		Run("tap ResumeBut", "wait 1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Null(Find("ResumeBut"));
		Assert.Equal("DisplayAd(1)", JavaCalls().Last());
		Assert.True(Player.transform.position.x > x + 5);
		// Leaving from the pause menu must undo the pause for the menu scene.
		Run("tap PauseBut", "tap PauseMenuBut");
		Assert.Equal("new_mainmenu", Host.scene);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void TheRatePromptComesEveryFourthLongRunUntilRated()
	{
		Host.Load("new_mainmenu");
		Run("wait 1", "tap PlayBut");
		GameOverAt(80);
		Run("tap MenuBut");
		// The first run that reaches 80 meters brings the rate panel in place of the menu; No goes
		// on to the menu.
		Assert.NotNull(Find("RatePanel"));
		Assert.Null(Find("GameOverTitle"));
		Run("tap NoRateBut");
		Assert.Equal("new_mainmenu", Host.scene);

		Run("wait 1", "tap PlayBut");
		GameOverAt(80);
		Run("tap MenuBut");
		// The next such run goes straight to the menu.
		Assert.Equal("new_mainmenu", Host.scene);

		// With the stored count at 3 the next run prompts again; Yes opens rating and stays on the
		// game over screen.
		PlayerPrefs.SetInt("ZombieFrestRateCount", 3);
		Run("wait 1", "tap PlayBut");
		GameOverAt(80);
		Run("tap MenuBut", "tap YesRateBut");
		Assert.Equal("appStartRateActivity()", JavaCalls().Last());
		Assert.NotNull(Find("GameOverTitle"));
		Run("tap MenuBut");
		Assert.Equal("new_mainmenu", Host.scene);
	}

	[Fact]
	public void LeaderButSignsInAndShowsTheBestAndSubmitDisSubmitsTheRun()
	{
		// Set before the menu loads, so the leaderboard shows 7 as the best.
		PlayerPrefs.SetInt("highscore", 7);
		Host.Load("new_mainmenu");
		Run("wait 1", "tap LeaderBut");
		Assert.Contains("[Play Games] Signed in", output.ToString());
		Assert.EndsWith("Leaderboard YOUR_LEADERBOARD_ID: best 7", output.ToString().Trim());
		Run("tap PlayBut");
		Assert.True(WaitFor(() => !Player.isAlive));
		Run("wait 2.1");
		// What SubmitBut calls.
		Find("UiCamera").GetComponent<GameOver>().SubmitDis();
		Assert.EndsWith("Leaderboard YOUR_LEADERBOARD_ID: best " + Score, output.ToString().Trim());
	}

	[Fact]
	public void ShareMoreAndCopyrightCallOut()
	{
		Host.Load("new_mainmenu");
		Run("wait 1", "tap ShareBut", "tap MoreBut", "tap copyright");
		Assert.Contains("Java com.quatatia.gamead.playads.startShareActivity(I enjoy this game 'Zombie Forest Survival',)", output.ToString());
		Assert.Equal("gaShowMoreGame()", JavaCalls().Last());
		Assert.EndsWith("OpenURL https://www.valteto.example/from_moregame.php?id=air_attack", output.ToString().Trim());
	}

	[Fact]
	public void BackKeyLeavesTheRunAndExitsFromTheMenu()
	{
		Host.Load("new_mainmenu");
		// Escape during a run goes back to the menu without quitting; on the menu it calls
		// AdSplash and quits.
		Run("wait 1", "tap PlayBut", "wait 1", "key Escape");
		Assert.Equal("new_mainmenu", Host.scene);
		Assert.False(Host.quit);
		Run("wait 1", "key Escape");
		Assert.Equal("AdSplash()", JavaCalls().Last());
		Assert.True(Host.quit);
	}

	[Fact]
	public void BannerTurnsOverTheAdsFromTheServerAndOpensTheShownOne()
	{
		AdServer();
		Host.Load("new_mainmenu");
		Run("wait 1");
		ManageAd ads = Find("ManageAd").GetComponent<ManageAd>();
		// The server's list has 10 ads where the built-in list has 9, with darts_man hidden and
		// feed_me's link as the server gives it.
		Assert.Equal(10, ads.AdList.Count);
		Assert.False(ads.AdList.Find(ad => ad.name == "darts_man").bDisplay);
		Assert.Equal("http://www.allavel.example/unity/from_webad.php?srcid=Zombie_Forest&destid=feed_me", ads.AdList.Find(ad => ad.name == "feed_me").adurl);
		Texture2D shown = Banner.mainTexture;
		// The first banner changes within 3.5 to 4.5 seconds from here; the next one then holds
		// for at least 19 seconds and has changed by 20.
		Run("wait 3.5");
		Assert.Same(shown, Banner.mainTexture);
		Run("wait 1");
		Assert.NotSame(shown, Banner.mainTexture);
		shown = Banner.mainTexture;
		Run("wait 19");
		Assert.Same(shown, Banner.mainTexture);
		Run("wait 1");
		Assert.NotSame(shown, Banner.mainTexture);
		// Up to 600 seconds for the turn to reach tower_jump; a tap on the banner then opens that
		// ad's link.
		Assert.True(WaitFor(() => Banner.mainTexture.name == "http://gamead.allavel.example/web_ad/tower_jump.png", 600));
		Run("tap AdBanner");
		Assert.EndsWith("OpenURL http://www.allavel.example/unity/tower_jump.php", output.ToString().Trim());
	}

	[Fact]
	public void WithNoAdServerTheBuiltInAdsGoOn()
	{
		Host.Load("new_mainmenu");
		Run("wait 1");
		// Without the server the 9 built-in ads turn over.
		Assert.Equal(9, Find("ManageAd").GetComponent<ManageAd>().AdList.Count);
		Texture2D shown = Banner.mainTexture;
		Run("wait 5");
		Assert.NotSame(shown, Banner.mainTexture);
		Assert.StartsWith("built-in ad", Banner.mainTexture.name);
	}

	[Fact]
	public void AGlobalDisplayOfFalseStopsTheBanners()
	{
		// A display of false at the top level keeps the first banner for 30 seconds.
		AdServer("<allavel><adurl></adurl><display>false</display></allavel>");
		Host.Load("new_mainmenu");
		Run("wait 1");
		Texture2D shown = Banner.mainTexture;
		Run("wait 30");
		Assert.Same(shown, Banner.mainTexture);
	}

	[Fact]
	public async Task WithOneAdLeftByTheServerTheBannerKeepsIt()
	{
		// Eight of the ads are hidden, so one ad stays to show.
		string[] hidden = { "bomb_expert", "unblock_car", "tomb_jewels", "all", "light_up", "3d_bowling", "darts_man", "bmx_monkey" };
		AdServer("<allavel><adurl></adurl><display>true</display>" + string.Concat(hidden.Select(name => "<gamead><name>" + name + "</name><display>false</display></gamead>")) + "</allavel>");
		Host.Load("new_mainmenu");
		// Picking the next ad must not hang the frame when no other ad is left.
		Task run = Task.Run(() => Run("wait 50"));
		// WhenAny gives the task that ends first, so this fails if the 50 seconds of game time
		// take over 30 real seconds.
		Assert.Same(run, await Task.WhenAny(run, Task.Delay(TimeSpan.FromSeconds(30))));
		Assert.Equal("built-in ad 2", Banner.mainTexture.name);
	}

	[Fact]
	public void EachScreenShowsItsAdAndClosesItWhenItGoes()
	{
		Host.Load("new_mainmenu");
		Run("wait 1", "tap PlayBut");
		Assert.True(WaitFor(() => !Player.isAlive));
		Run("wait 2.1", "key Escape", "wait 1");
		// The whole order of Java calls from the menu, through a run and its death, to Escape back
		// to the menu.
		Assert.Equal(new[] { "init()", "adInterstitialInit()", "DisplayAd(1)", "CloseAd()", "adInterstitialFree()", "DisplayAd(1)", "ShakePhone(1000)", "DisplayAd(3)", "CloseAd()", "DisplayAd(1)" }, JavaCalls());
	}

	[Fact]
	public void SampleGoesAlongPath1AndTurnsAndBackAgain()
	{
		Host.Load("sample");
		Run("wait 1.4");
		// Angles to whole degrees: 30 about x at 1.4 seconds, 0 a second later.
		Assert.Equal(30, Find("RotateSample").transform.rotation.eulerAngles.x, 0);
		Run("wait 1");
		Assert.Equal(0, Find("RotateSample").transform.rotation.eulerAngles.x, 0);
		Run("wait 2.6");
		// MoveSample is within 0.05 of (9, 2, 0) at 5 seconds and back near the origin 5 seconds
		// after that.
		Assert.True((Find("MoveSample").transform.position - new Vector3(9, 2, 0)).magnitude < 0.05f);
		Run("wait 5");
		Assert.True(Find("MoveSample").transform.position.magnitude < 0.05f);
		// The link is drawn as a GUI label in brackets, and a tap on its text opens it.
		Assert.Contains("[http://itween.pixelplacement.com]", Host.gui);
		Run("tap http://itween.pixelplacement.com");
		Assert.EndsWith("OpenURL http://itween.pixelplacement.com", output.ToString().Trim());
	}
}
