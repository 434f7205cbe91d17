using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>One test a job, through the example player's scenes as the program joins them.</summary>
public class GameTests {
	[Fact]
	public void StartDrawsTheSplashThenShowsTheMenu () {
		using (Game g = new Game(frames: 1)) {
			Assert.Contains("texture splash", g.Screen());
			g.Do("run 2");
			string screen = g.Screen();
			Assert.Contains("level pm1", screen);
			Assert.Contains("guitexture gc", screen);
			Assert.Contains("guitexture demo", screen);
		}
		using (Game g = new Game(gameCenter: true)) {
			Assert.DoesNotContain("guitexture gc", g.Screen());
			Assert.Contains("guitexture demo", g.Screen());
		}
	}

	[Fact]
	public void DemoButtonPlaysScene0UntilTheGameOverThenRestarts () {
		using (Game g = new Game()) {
			g.StartDemo();
			Assert.Equal("Scene0", Engine.Level);
			Assert.True(g.Find<Controller>("player").isControllable && g.Data.running);
			float gap = Vector3.Distance(g.Enemies[0].transform.position, g.Player.position);
			g.Do("touch 1000 100", "run 1", "drag 0 60", "run 30", "lift", "run 1");
			Assert.True(g.Player.position.z > -8.5f);
			Assert.True(Vector3.Distance(g.Enemies[0].transform.position, g.Player.position) < gap - 1);
			Assert.True(g.Until(() => Game.Shown(g.Screens.gameover), 6000) > 0);
			Assert.InRange(g.Until(() => Engine.Level == "pm1", 300), 195, 205);
		}
	}

	[Fact]
	public void LaunchDataPffHidesTheOverlaysAndDemoModeResumesAfterTheRestart () {
		using (Game g = new Game()) {
			g.Do("send Take5 setdatas pff|||||||||");
			Assert.False(Game.Shown(g.Screens.waiting));
			Assert.True(Game.Shown(g.Find<mobilecomm>("Take5").demo));
			Assert.Equal(1, g.Find<temper>("temper").tempMessage);
			g.StartDemo();
			g.Data.lives = 1;
			Assert.True(g.Until(() => Engine.Level == "pm1", 3000) > 0);
			g.Do("run 2");
			Assert.True(g.Data.ispff);
			Assert.False(Game.Shown(g.Screens.waiting));
		}
	}

	[Fact]
	public void GameCenterButtonOpensThePageTheServerNamesThenExits () {
		string output = GameCenter(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "response.http")), 100000);
		int opened = output.IndexOf("Application.OpenURL http://127.0.0.1:8000/gamecenter");
		Assert.True(opened > 0 && output.IndexOf("activity: exit") > opened, output);
		output = GameCenter(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 19\r\nConnection: close\r\n\r\nService unavailable"), 20000);
		Assert.DoesNotContain("Application.OpenURL", output);
		Assert.DoesNotContain("activity: exit", output);
	}

	// The player, as a process whose http_proxy is a listener that answers the page request with the response.
	static string GameCenter (byte[] response, int frames) {
		TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
		proxy.Start();
		string request = null;
		Thread server = new Thread(() => {
			using (TcpClient c = proxy.AcceptTcpClient()) {
				StreamReader r = new StreamReader(c.GetStream());
				request = r.ReadLine();
				while (r.ReadLine() != "") {}
				c.GetStream().Write(response, 0, response.Length);
			}
		});
		server.Start();
		ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Player).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
		start.Environment["http_proxy"] = "http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port;
		using (Process p = Process.Start(start)) {
			p.StandardInput.Write("run 3\ntouch 640 450\nrun 1\nlift\nrun " + frames + "\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			Assert.True(p.WaitForExit(30000));
			proxy.Stop();
			Assert.StartsWith("GET http://gamecenter.example/gamecenter_android.php", request);
			return output;
		}
	}

	[Fact]
	public void MatchGoesFromReadyThroughTheSeededLevelToTheWonScreenAndExit () {
		using (Game g = new Game()) {
			g.Match();
			GUI_handle s = g.Screens;
			g.Say("2|", () => Game.Shown(s.ready) && s.counter.text == "30 sec");
			g.Do("click 640 360", "run 1");
			Assert.Equal("ready", g.fromClient.ReadLine());
			Assert.False(s.ready.active);
			g.Say("3|", () => Game.Shown(s.waiting));
			g.Say("4|", () => !s.waiting.active);
			Assert.Equal("seed|1", g.fromClient.ReadLine());
			g.Say("8|130", () => Engine.Level == "Scene2");
			Assert.True(g.Data.running && GameObject.Find("Main Camera").audio.isPlaying);
			g.Say("15|42", () => g.Data.oppPoint == "42");
			Assert.Contains("label 42", g.Screen());
			g.Say("17|sitting out", () => g.Find<theGui>("GUI").isNotification);
			Assert.Contains("texture sitout", g.Screen());
			g.Say("6|", () => Game.Shown(s.won));
			Assert.Null(g.fromClient.ReadLine());
			Assert.InRange(g.Until(() => Engine.Exited, 300), 195, 205);
		}
	}

	[Fact]
	public void InstantLossFreezesPlayAndLostEndsTheMatch () {
		using (Game g = new Game()) {
			g.Match();
			g.Say("10|", () => Game.Shown(g.Screens.lost));
			Assert.Equal(0, Time.timeScale);
			Assert.True(g.Data.finished);
			g.Say("7|", () => Engine.Exited);
			Assert.Null(g.fromClient.ReadLine());
		}
	}

	[Fact]
	public void ReadyCountdownEndsInTheTimeIsUpGameOver () {
		using (Game g = new Game()) {
			g.Match();
			GUI_handle s = g.Screens;
			g.Say("2|", () => s.counter.text == "30 sec");
			g.Do("run 90");
			Assert.Equal("28 sec", s.counter.text);
			Assert.True(g.Until(() => Game.Shown(s.gameover)) > 0);
			Assert.Equal("timeIsUp", s.gameover.texture.name);
			Assert.Equal(300, g.Data.point);
			Assert.StartsWith("gameover|300|", g.fromClient.ReadLine());
		}
	}

	[Fact]
	public void KeysAndTheJoystickMoveThePlayerAndTheCameraFollows () {
		using (Game g = new Game(flash: true)) {
			g.StartDemo();
			Transform cam = GameObject.Find("Main Camera").transform;
			g.Do("axis Horizontal 1", "run 60");
			Assert.True(g.Player.position.x > -25);
			Assert.Equal("righttexture", GameObject.Find("planer").renderer.material.mainTexture.name);
			g.Do("axis Horizontal 0", "key Jump", "run 5");
			Assert.True(g.Player.position.y > 1.3f);
			g.Do("release Jump", "click 1200 650", "run 90");
			Assert.True(g.Data.camZoomed);
			Assert.InRange(cam.position.x - g.Player.position.x, -0.5f, 0.5f);
			Assert.InRange(cam.position.y, 5.5f, 6.5f);
		}
		using (Game g = new Game()) {
			g.StartDemo();
			g.Do("touch 1000 100", "run 1", "drag 0 60", "run 30");
			Assert.True(g.Player.position.z > -8.5f);
		}
	}

	[Fact]
	public void PickupsScoreReportAndScareTheEnemiesForSevenSeconds () {
		using (Game g = new Game()) {
			g.Match();
			g.Say("8|130", () => Engine.Level == "Scene2");
			g.Do("touch 1000 100", "run 1", "drag 60 0");
			Assert.True(g.Until(() => g.Data.point == 1) > 0);
			Assert.StartsWith("report|1|", g.fromClient.ReadLine());
			Assert.True(g.Until(() => g.Data.point == 52) > 0);
			Assert.False(g.Data.attack);
			Assert.All(g.Enemies, e => Assert.False(e.brave));
			Vector3 home = GameObject.Find("mumushome").transform.position;
			float away = Vector3.Distance(home, g.Enemies[0].transform.position);
			int heart = g.Until(() => g.Data.lives == 4);
			Assert.True(Vector3.Distance(home, g.Enemies[0].transform.position) < away - 1);
			g.Do("lift");
			AudioSource warning = GameObject.Find("SFX2").audio;
			int warned = heart + g.Until(() => warning.isPlaying);
			Assert.InRange(warned, 295, 305);
			Assert.InRange(warned + g.Until(() => g.Data.attack), 415, 425);
		}
	}

	[Fact]
	public void EnemiesCostALifeGoHomeWhenBittenAndEndTheGame () {
		using (Game g = new Game()) {
			g.Match();
			g.Say("8|130", () => Engine.Level == "Scene2");
			Enemy enemy = g.Enemies[0];
			Vector3 home = enemy.transform.position;
			Assert.True(g.Until(() => g.Data.lives == 2) > 0);
			Assert.Contains("texture fsdead", g.Screen());
			Assert.Equal(new Vector3(-26f, 1.2f, -9f), g.Player.position);
			Assert.True(Vector3.Distance(home, enemy.transform.position) < 0.5f);
			Assert.InRange(g.Until(() => Time.timeScale == 1), 115, 125);
			g.Do("touch 1000 100", "run 1", "drag 60 0");
			Assert.True(g.Until(() => !g.Data.attack) > 0);
			g.Do("lift");
			enemy.transform.position = new Vector3(g.Player.position.x, 0, g.Player.position.z);
			g.Do("run 1");
			Assert.True(enemy.bitten);
			Assert.True(g.Until(() => enemy.brave) > 0);
			Assert.True(Vector3.Distance(home, enemy.transform.position) < 2);
			g.Data.lives = 1;
			Assert.True(g.Until(() => g.Data.finished) > 0);
			string line;
			while (!(line = g.fromClient.ReadLine()).StartsWith("gameover")) {}
			Assert.StartsWith("gameover|" + g.Data.point + "|", line);
		}
	}

	[Fact]
	public void TeleportMovesThePlayerToItsTarget () {
		using (Game g = new Game()) {
			g.StartDemo();
			g.Do("touch 1000 100", "run 1", "drag -60 0");
			Assert.True(g.Until(() => g.Player.position.z > 5, 600) > 0);
			Assert.InRange(g.Player.position.x, -10.5f, -9.5f);
		}
	}

	[Fact]
	public void HudDrawsLivesClockAndPointsAndMuteSilencesTheMusic () {
		using (Game g = new Game()) {
			g.Do("run 120");
			g.StartDemo();
			g.Do("run 147");
			string screen = g.Screen();
			Assert.Contains("label x 3", screen);
			Assert.Contains("label  2 (808", screen);
			Assert.Contains("label 0 (664, 48", screen);
			Assert.Contains("label 0 (664, 120", screen);
			g.Do("click 70 650", "run 1");
			Assert.Equal(0, GameObject.Find("Main Camera").audio.volume);
			Assert.Contains("texture music_off", g.Screen());
		}
	}

	[Fact]
	public void BackKeyCallsTheActivitysExit () {
		using (Game g = new Game()) {
			g.Do("key Escape", "run 5");
			Assert.True(Engine.Exited);
			Assert.Contains("activity: exit", g.Printed);
		}
	}

	[Fact]
	public void FlashBridgeReadsTheHostPageAndFollowsItsStatus () {
		using (Game g = new Game(flash: true, frames: 0)) {
			string vars = "partner|en|mode|1|2|game|bank|flash7";
			g.Do("host Take5.getVars() " + vars, "host ExternalInterface.available true", "host Take5.getPlayers() a|b|42", "host Take5.getStatus() 3", "run 2");
			ASuse bridge = g.Find<ASuse>("ASuse");
			Assert.Equal(vars, bridge.gt.text);
			Assert.Contains("host page: ExternalInterface.call('ON_LOADED', '')", g.Printed);
			g.Do("run 27");
			Assert.True(Game.Shown(g.Screens.waiting));
			Assert.Equal("42", g.Data.oppPoint);
			g.Do("host Take5.getStatus() 2", "run 27");
			Assert.True(Game.Shown(g.Screens.ready));
			g.Do("host Take5.getStatus() 8", "host Take5.getSeed() 130", "run 27");
			Assert.Equal("Scene2", Engine.Level);
			g.Do("host Take5.getStatus() 4", "run 27");
			Assert.Contains("host page: ExternalInterface.call('ON_GAME_START', '')", g.Printed);
			bridge.ReadyPress();
			Assert.Contains("host page: ExternalInterface.call('ON_READY', '')", g.Printed);
		}
	}

	[Fact]
	public void ArrowPadLogsUpForATouchOnTheDrawnUpArrowOnly () {
		using (Game g = new Game()) {
			Assert.Contains("texture up (1064, 480, 96, 96)", g.Screen());
			g.Do("touch 1040 192", "run 1", "lift", "run 1");
			Assert.DoesNotContain("UP", g.Printed.Split('\n'));
			g.Do("touch 1112 192", "run 1", "lift", "run 1");
			Assert.Contains("UP", g.Printed.Split('\n'));
		}
	}
}
