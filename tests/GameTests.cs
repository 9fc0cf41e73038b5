/*
 * Drives the console host in Program with the same commands a player would type, then checks the
 * positions, animation clips, GUI lines, levels and scores that result. Each test starts with
 * Level, which registers the level builders, resets quit and the time scale, and loads a level.
 * Engine, Input, GUI and Time are static, so this reset plus Engine.Load's clearing is what
 * separates one test from the next. The helpers read state through GameObject.Find and
 * Engine.objects, and Spawn clones the tv enemy prefab at a chosen point.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	static GameObject Level (string name) {
		Program.Register ();
		Engine.quit = false;
		Time.timeScale = 1;
		Engine.Load (name);
		// One idle frame lets every script in the level run Start before the test acts.
		Program.Run ("move 0 1");
		return GameObject.Find ("Player");
	}

	static bool Drawn (string line) => GUI.lines.Any (l => l.Contains (line));
	static GameManager Manager => GameObject.Find ("GameManager").GetComponent<GameManager> ();
	static GameObject[] Enemies => Engine.objects.Where (g => g.tag == "Enemy").ToArray ();

	static GameObject Spawn (float x, float y) {
		return (GameObject) Object.Instantiate (Manager.tv, new Vector3 (x, y, -7.83f), Quaternion.identity);
	}

	[Fact]
	public void MainMenuLoadsTheLevelsAndExits () {
		foreach (var (button, level) in new[] { ("Start", "Game"), ("Credits", "Credits") }) {
			Level ("MainMenu");
			Program.Run ("click " + button);
			Assert.Equal (level, Engine.level);
		}
		Level ("MainMenu");
		Program.Run ("click Exit");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void CreditsShowNamesAndGoBack () {
		Level ("Credits");
		Assert.Equal (3, GUI.lines.Count (l => l.StartsWith ("Label") && l.Contains (" : ")));
		Program.Run ("click Back");
		Assert.Equal ("MainMenu", Engine.level);
	}

	[Fact]
	public void PlayerRunsBothWaysOutsideTheDeadZone () {
		var p = Level ("Game").transform;
		Program.Run ("move 1 10");
		// 10 frames at speed 0.1 give x = 1.
		Assert.Equal (1, p.position.x, 3);
		Assert.Equal ("Run", p.GetComponent<Animation> ().clip);
		Program.Run ("move -1 5");
		// 5 frames back at 0.1 leave x at 0.5, and right.x = -1 shows the player has turned round.
		Assert.Equal (0.5f, p.position.x, 3);
		Assert.Equal (-1, p.right.x);
		// An axis of 0.1 is expected to lie inside the dead zone and move nothing.
		Program.Run ("move 0.1 5");
		Assert.Equal (0.5f, p.position.x, 3);
		// Escape pauses the game, so the move and jump after it are expected to leave the player
		// where it was.
		Program.Run ("key Escape");
		Program.Run ("move 1 5");
		Program.Run ("jump 2");
		Assert.Equal (0.5f, p.position.x, 3);
		Assert.Equal (0, p.position.y);
	}

	[Fact]
	public void JumpRisesOnceAndLands () {
		var p = Level ("Game").transform;
		Program.Run ("jump 2");
		Assert.Equal (0.8f, p.position.y, 3);
		Program.Run ("move 0 100");
		Assert.Equal (0, p.position.y);
	}

	[Fact]
	public void CameraClosesATenthOfTheGap () {
		var p = Level ("Game").transform;
		var c = GameObject.Find ("Camera").transform;
		p.position = new Vector3 (10, 0, -7.83f);
		Program.Run ("move 0 1");
		// The camera starts at x = 0 and should close a tenth of the 10-unit gap in one frame,
		// which puts it at 1.
		Assert.Equal (1, c.position.x, 3);
	}

	[Fact]
	public void BulletsFlyTheWayThePlayerFacesUntilDestroyTime () {
		Level ("Game");
		Program.Run ("move -1 1");
		Program.Run ("key X");
		Program.Run ("move 0 4");
		var bullet = GameObject.Find ("Bullet(Clone)").transform;
		// The one frame spent running left puts the player at -0.1, then 4 frames at shootPower
		// 0.5 carry the bullet 2 further: -0.1 - 2 = -2.1.
		Assert.Equal (-2.1f, bullet.position.x, 3);
		// 128 frames of 1/64 s make up the 2 s destroyTime.
		Program.Run ("move 0 128");
		Assert.Null (GameObject.Find ("Bullet(Clone)"));
		Program.Run ("key Escape");
		Program.Run ("key X");
		Assert.Null (GameObject.Find ("Bullet(Clone)"));
	}

	[Fact]
	public void BulletsTakeHealthAndKill () {
		Level ("Game");
		var enemy = Spawn (3, 0).GetComponent<Enemy> ();
		Program.Run ("key X");
		Program.Run ("move 0 8");
		Assert.Equal (3, enemy.health);
		// One hit takes 4 health down to 3, so the front bar drawn over the 100-wide background is
		// 75 wide.
		Assert.True (Drawn ("100, 10) healthBG") && Drawn ("75, 10) healthFG"));
		Assert.Null (GameObject.Find ("Bullet(Clone)"));
		for (int i = 0; i < 3; i++) Program.Run ("key X");
		Program.Run ("move 0 8");
		Assert.Empty (Enemies);
		Assert.Equal (1, Manager.score);
	}

	[Fact]
	public void EnemiesWalkToTheHouseAndHurtThePlayer () {
		Level ("Game").transform.position = new Vector3 (-5, 0, -7.83f);
		var enemy = Spawn (3, 2).transform;
		Program.Run ("move 0 60");
		Assert.Equal (0, enemy.position.y);
		Assert.True (enemy.position.x < 0.2f);
		GameObject.Find ("HOUSE").transform.position = new Vector3 (-10, 0, 0);
		Program.Run ("move 0 200");
		Assert.Empty (Enemies);
		Assert.Equal (9, Manager.health);
	}

	[Fact]
	public void WavesComeEveryFiveSecondsButNotInPause () {
		Level ("Game");
		// Together with Level's idle frame this makes 319 frames, just short of 5 s; the next
		// frame is frame 320, at 320/64 = 5 s, when the first wave is due.
		Program.Run ("move 0 318");
		Assert.Empty (Enemies);
		Program.Run ("move 0 1");
		var x = Enemies.Select (e => e.transform.position.x).ToArray ();
		// The wave is four enemies 2 apart, starting from spawnPos1 at x = 20 or from spawnPos2 at
		// x = -20.
		Assert.True (x.SequenceEqual (new float[] { 20, 22, 24, 26 }) || x.SequenceEqual (new float[] { -20, -18, -16, -14 }));
		Program.Run ("key Escape");
		Program.Run ("move 0 400");
		Assert.Equal (4, Enemies.Length);
	}

	[Fact]
	public void PauseAndGameOverStopTimeAndLeadToTheMenu () {
		Level ("Game");
		Program.Run ("key Escape");
		Program.Run ("move 0 1");
		float t = Time.timeSinceLevelLoad;
		Program.Run ("move 0 10");
		// Time standing still here means Engine.Frame is adding timeScale × 1/64 = 0, so the pause
		// must set timeScale to 0.
		Assert.Equal (t, Time.timeSinceLevelLoad);
		Assert.True (Drawn ("Pause"));
		Program.Run ("key Escape");
		Program.Run ("move 0 2");
		Assert.True (Time.timeSinceLevelLoad > t);
		Manager.health = 0;
		Program.Run ("move 0 2");
		t = Time.timeSinceLevelLoad;
		Program.Run ("move 0 10");
		Assert.Equal (t, Time.timeSinceLevelLoad);
		Assert.True (Drawn ("Your Score : 0"));
		Program.Run ("click Play Again");
		Assert.Equal ("MainMenu", Engine.level);
		Level ("Game");
		Program.Run ("key Escape");
		Program.Run ("click Main Menu");
		Assert.Equal ("MainMenu", Engine.level);
	}
}
