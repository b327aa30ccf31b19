/*
 * Tests drive the game only through Build and Run commands, then check the printed screen lines
 * and the public fields of the wormMovement script on the head. The constructor points PlayerPrefs
 * at a new temporary file before building, so values saved in one test are not read in another.
 * Helpers read the worm, the live asteroids and the hearts on the last screen. Die advances frame
 * by frame until gameOver, and CheckSpawns watches newly spawned asteroids for their speed and
 * starting position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays the world that the start builds, through the start's commands.
public class GameTests {
	/// <summary>
	/// Holds the screen returned by the last command, which Hearts and the assertions read.
	/// </summary>
	string screen;

	public GameTests() {
		PlayerPrefs.path = Path.GetTempFileName();
		screen = Game.Build();
	}

	static wormMovement Worm => (wormMovement) GameObject.Find("wormHead").GetComponent(typeof(wormMovement));
	static GameObject[] Asteroids => GameObject.FindGameObjectsWithTag("astroid");
	/// <summary>
	/// Counts drawn elements whose content is heart, since each printed line ends in its content.
	/// </summary>
	int Hearts => screen.Split('\n').Count(line => line.EndsWith(" heart"));

	void Run(params string[] commands) {
		foreach (var command in commands)
			screen = Game.Run(command);
	}

	void Die(Action eachFrame = null) {
		// The 20000-frame cap (400 s at 0.02 s a frame) ends the wait if a round never ends;
		// eachFrame runs after every frame.
		for (int i = 0; i < 20000 && !Worm.gameOver; i++) {
			Run("wait 1");
			eachFrame?.Invoke();
		}
	}

	void CheckSpawns(float speed) {
		var seen = new HashSet<GameObject>();
		var xs = new List<float>();
		for (int i = 0; i < 100; i++) {
			Run("wait 1");
			// HashSet.Add is true only the first time, so each asteroid is checked once, on the
			// frame it is first seen.
			foreach (var a in Asteroids.Where(seen.Add)) {
				Assert.Equal(speed, ((astroidCollide) a.GetComponent(typeof(astroidCollide))).speed);
				Assert.Equal(100, a.transform.position.z);
				xs.Add(a.transform.position.x);
			}
		}
		Assert.All(xs, x => Assert.InRange(x, -36, 36));
		// Requires at least one asteroid to start off the spawn points' x values, which are the
		// multiples of 12 from -36 to 36.
		Assert.Contains(xs, x => x % 12 != 0);
	}

	[Fact]
	public void StartMenuBeginsARound() {
		Assert.Contains("texture 96 5 288 72 spaceWormLogo", screen);
		Assert.Contains("button 112 380 256 64 settingsButton", screen);
		Assert.Contains("button 112 486 256 64 creditsButton", screen);
		Run("click 240 300", "wait 50");
		Assert.DoesNotContain("startButton", screen);
		Assert.Equal(10000, Worm.score);
		Assert.Contains($"label 10 3 480 20 {Worm.score2}\n", screen);
		Assert.Equal(3, Hearts);
		Assert.NotEmpty(Asteroids);
	}

	[Fact]
	public void SwipesSteerTheWallsTurnTheHeadAndTheTailFollows() {
		Run("click 240 300", "swipe -5");
		Assert.True(Worm.moveLeft);
		Run("swipe 0");
		Assert.True(Worm.moveLeft);
		Run("swipe 5");
		Assert.False(Worm.moveLeft);
		var w = Worm;
		var worm = new[] { w.worm1, w.worm2, w.worm3, w.worm4 };
		float low = 0, high = 0;
		var gaps = new float[3];
		for (int i = 0; i < 300; i++) {
			Run("wait 1");
			var x = worm.Select(s => s.transform.position.x).ToArray();
			low = Math.Min(low, x[0]);
			high = Math.Max(high, x[0]);
			for (int s = 0; s < 3; s++)
				gaps[s] = Math.Max(gaps[s], Math.Abs(x[s] - x[s + 1]));
		}
		Assert.InRange(high, 42, 43.3f);
		Assert.InRange(low, -43.3f, -42);
		// Each gap is the largest x distance seen between neighbouring segments over 300 frames,
		// so every segment must trail the next by at least 7.9 and at most 9.3.
		Assert.All(gaps, gap => Assert.InRange(gap, 7.9f, 9.3f));
	}

	[Fact]
	public void AsteroidsFallDriftHitTheHeadAndGoAfterTenSeconds() {
		Run("click 240 300");
		var last = new Dictionary<GameObject, Vector3>();
		float lowest = 0, widest = 0;
		int hits = 0;
		for (int i = 0; i < 1000; i++) {
			var head = GameObject.Find("wormHead").transform.position;
			// Head and asteroid both have scale 10 and y 0, so being within 10 in x and z is
			// exactly the stub's box overlap; those asteroids must be gone after the frame, and
			// each counts as one hit.
			var meeting = Asteroids.Where(a => Math.Abs(a.transform.position.x - head.x) < 10 && Math.Abs(a.transform.position.z - head.z) < 10).ToList();
			Run("wait 1");
			var now = Asteroids;
			Assert.Empty(meeting.Intersect(now));
			hits += meeting.Count;
			foreach (var a in now) {
				var p = a.transform.position;
				if (last.TryGetValue(a, out var before))
					Assert.Equal(before.z - 1, p.z, 3);
				lowest = Math.Min(lowest, p.z);
				widest = Math.Max(widest, Math.Abs(p.x));
			}
			last = now.ToDictionary(a => a, a => a.transform.position);
		}
		Assert.NotEqual(0, hits);
		Assert.Equal(3 - hits, Worm.health);
		Assert.InRange(widest, 42, 43.3f);
		// Ten seconds is 500 frames at 0.02 s, and 100 - 500 times 1 = -400, so the lowest z shows
		// asteroids last about ten seconds.
		Assert.InRange(lowest, -400.5f, -399);
	}

	[Fact]
	public void TheLastHeartEndsTheRoundAndSavesABeatenBest() {
		Run("click 240 300");
		// On every frame the hearts drawn must equal health, never counting below zero.
		Die(() => Assert.Equal(Math.Max(Worm.health, 0), Hearts));
		var objects = Game.Run("objects");
		Assert.Matches(@"wormHead .* wormDeadTexture2 .* wormDeadTexture ", objects);
		Assert.Contains("\nsparks ", objects);
		Assert.Contains("button 112 330 256 64 retryButton", screen);
		Assert.Equal(Worm.score, Worm.highScoreFinal);
		Assert.Equal(Worm.score, PlayerPrefs.GetInt("saveScore"));
	}

	[Fact]
	public void RetryClearsAndRestartsAndExitQuits() {
		Run("click 240 300");
		Die();
		Assert.Contains($"label 220 80 480 20 {Worm.highScoreFinal}\n", screen);
		Assert.NotEmpty(Asteroids);
		// A retry right after dying leaves no old spawn loop behind: spawns come one at a time, 20 to 40 frames apart.
		for (int round = 0; round < 3; round++) {
			Run("click 240 350");
			Assert.Empty(Asteroids);
			Assert.Equal((0, 3), (Worm.score, Worm.health));
			Run("wait 1");
			Assert.Equal(3, Hearts);
			Assert.DoesNotContain("retryButton", screen);
			int frame = 1, last = 0;
			Die(() => {
				frame++;
				// An asteroid still at z 100 was spawned this frame, so the frames between such
				// sightings are the spawn gaps.
				foreach (var a in Asteroids.Where(a => a.transform.position.z == 100)) {
					Assert.InRange(frame - last, 20, 40);
					last = frame;
				}
			});
		}
		Run("click 240 570");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SettingsSetSpeedAndDifficultyAndBackSavesAndReturns() {
		Run("click 240 400", "wait 1");
		Assert.Equal(60, Worm.speed2);
		Run("click 240 300", "click 240 400", "click 240 480");
		// The settings clicks set both values on the script and in PlayerPrefs before the menu
		// returns.
		Assert.Equal((130f, 1), (Worm.speed2, Worm.difficulty));
		Assert.Equal((130f, 1), (PlayerPrefs.GetFloat("saveSpeed2"), PlayerPrefs.GetInt("saveDifficulty")));
		Assert.Contains("startButton", Game.Run("wait 1"));
		Run("click 240 300");
		CheckSpawns(250);
		Die();
		Assert.Contains($"label 220 80 480 20 {Worm.highScoreFinalD2}\n", screen);
		Run("click 240 460", "click 308 400", "click 240 480", "wait 1");
		Assert.Contains("retryButton", screen);
		Run("click 240 350");
		CheckSpawns(500);
	}

	[Fact]
	public void CreditsOpenAndATapReturnsToTheStartMenu() {
		Run("click 240 510", "wait 1");
		Assert.Contains("texture 0 0 480 800 creditsLogo", screen);
		Assert.DoesNotContain("startButton", screen);
		Run("click 5 790", "wait 1");
		Assert.Contains("startButton", screen);
		Assert.DoesNotContain("creditsLogo", screen);
	}

	[Fact]
	public void SavedValuesComeBackInANewWorld() {
		Run("wait 50");
		Assert.Equal(60, Worm.speed2);
		Run("click 240 400", "click 240 300", "click 308 400", "click 240 480", "wait 1", "click 240 300");
		Die();
		int best = Worm.highScoreFinalD3;
		// Build resets the engine but keeps PlayerPrefs.path, so the new world reads what the last
		// round saved.
		screen = Game.Build();
		Assert.Equal(best, Worm.highScoreFinalD3);
		// Build's frame plus 49 makes 50 frames and the defaults still hold; the saved values
		// appear on frame 51, just past one second of game time.
		Run("wait 49");
		Assert.Equal((20f, 0), (Worm.speed2, Worm.difficulty));
		Run("wait 1");
		Assert.Equal((130f, 2), (Worm.speed2, Worm.difficulty));
	}

	[Fact]
	public void BackgroundScrollsWithTime() {
		var material = GameObject.Find("background").renderer.material;
		Run("wait 49");
		// -0.9 after 50 frames and -1.8 after 100 means the offset falls by 0.018 per frame.
		Assert.Equal(-0.9f, material.mainTextureOffset.y, 3);
		Run("wait 50");
		Assert.Equal(-1.8f, material.mainTextureOffset.y, 3);
	}

	[Fact]
	public void EscapeQuits() {
		Run("key escape");
		Assert.True(Engine.quit);
	}
}
