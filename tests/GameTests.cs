using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in and the score and lives are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// This is the same step the host uses for each frame.
    /// </summary>
    const float Frame = 0.02f;

    static PlayerController NewLevel(int level, bool spawner = false)
    {
        Engine.Clear();
        Input.held.Clear();
        SceneManager.loadedScene = null;
        Application.quitRequested = false;
        PlayerController controller = Level.Build(level);
        controller.ResetOnPressingPlay();
        if (!spawner) Engine.TakeOut(GameObject.Find("Spawner"));
        return controller;
    }

    static void Run(float seconds)
    {
        // Counting frames by rounding means 0.2 s gives 10 frames and 2.1 s gives 105, even if the
        // float quotient falls just short.
        for (int i = 0; i < Math.Round(seconds / Frame); i++) Engine.RunFrame(Frame);
    }

    /// <summary>
    /// Hold replaces the held keys, so Hold(Frame) with no keys releases everything for one frame.
    /// </summary>
    static void Hold(float seconds, params KeyCode[] keys)
    {
        Input.held.Clear();
        Input.held.UnionWith(keys);
        Run(seconds);
    }

    static GameObject Ship() => GameObject.Find("Ship(Clone)");

    static AsteroidController Asteroids() => GameObject.Find("GameController").GetComponent<AsteroidController>();

    static List<GameObject> Tagged(string tag) => Engine.objects.Where(g => g.tag == tag).ToList();

    static GameObject Place(GameObject prefab, float x, float y) => Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

    // Puts a shot onto the asteroid for one frame; returns the objects that the frame added.
    static List<GameObject> Shoot(GameObject asteroid)
    {
        List<GameObject> before = Engine.objects.ToList();
        // The bullet appears on the asteroid's centre, so their circles overlap in this frame's
        // physics step.
        Object.Instantiate(Ship().GetComponent<PlayerMovement>().bulletPrefab, asteroid.transform.position, Quaternion.identity);
        Engine.RunFrame(Frame);
        // Children are left out, so new asteroids count without their split points, in the order
        // they were made.
        return Engine.objects.Except(before).Where(g => g.transform.parent == null).ToList();
    }

    [Fact]
    public void SpawnerSpawnsFifteenAsteroidsOffCentreEverySpawnRate()
    {
        NewLevel(1, spawner: true);
        // The ship goes, so nothing hits the spawned asteroids.
        Engine.TakeOut(Ship());
        float spawnRate = GameObject.Find("Spawner").GetComponent<SpawnerScript>().spawnRate;
        var seen = new List<GameObject>();
        var times = new List<float>();
        // 1700 frames is 34 s.
        for (int i = 0; i < 1700; i++)
        {
            Engine.RunFrame(Frame);
            foreach (GameObject asteroid in Tagged("Enemy").Except(seen).ToList())
            {
                seen.Add(asteroid);
                times.Add(Time.time);
                Assert.InRange(asteroid.GetComponent<AsteroidDestruction>().AsteroidSize, 1, 3);
                Assert.True(Math.Abs(asteroid.transform.position.x) >= 8 && Math.Abs(asteroid.transform.position.y) >= 1);
            }
        }
        // The count stays at 15 over the whole run, so the spawner stops after 15.
        Assert.Equal(15, seen.Count);
        // The gaps may run 0.01 short or up to 0.03 long: one frame of lateness plus float drift.
        Assert.All(times.Zip(times.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, spawnRate - 0.01f, spawnRate + 0.03f));
    }

    [Fact]
    public void AsteroidsDriftAtLeastMinVectorOnEachAxisAndWrap()
    {
        NewLevel(1);
        GameObject prefab = Asteroids().largeAsteroidPrefab;
        var spawn = prefab.GetComponent<AsteroidSpawn>();
        List<GameObject> asteroids = Enumerable.Range(0, 20).Select(i => Place(prefab, 5, 3)).ToList();
        Engine.RunFrame(Frame);
        foreach (Vector2 velocity in asteroids.Select(a => a.GetComponent<Rigidbody2D>().velocity))
            Assert.True(Math.Min(Math.Abs(velocity.x), Math.Abs(velocity.y)) >= spawn.minVector * Frame - 1e-4);

        asteroids[0].transform.position = new Vector3(spawn.screenRight + 0.5f, spawn.screenTop + 0.5f, 0);
        Engine.RunFrame(Frame);
        // The exact match shows that wrapping sets the opposite bound itself rather than carrying
        // the overshoot.
        Assert.Equal((spawn.screenLeft, spawn.screenBottom), (asteroids[0].transform.position.x, asteroids[0].transform.position.y));
    }

    [Fact]
    public void ShipTurnsThrustsAndFires()
    {
        NewLevel(1);
        GameObject ship = Ship();
        var movement = ship.GetComponent<PlayerMovement>();
        var body = ship.GetComponent<Rigidbody2D>();
        var animator = ship.GetComponent<Animator>();

        // S gives no reverse thrust.
        Hold(0.2f, KeyCode.S);
        Assert.Equal(0, body.velocity.y);
        // At angle 0 the ship's up is (0, 1), so thrust along it raises velocity.y.
        Hold(0.2f, KeyCode.W);
        Assert.True(body.velocity.y > 0 && animator.GetBool("isForwardMove") && movement.propulsionAudio.isPlaying);
        Hold(Frame);
        Assert.False(animator.GetBool("isForwardMove") || movement.propulsionAudio.isPlaying);

        Hold(0.2f, KeyCode.D);
        // Angles grow counter-clockwise, so D turning the ship clockwise makes the angle negative.
        Assert.True(ship.transform.rotation.angle < 0); // clockwise

        Hold(Frame, KeyCode.Space);
        GameObject bullet = Assert.Single(Tagged("PlayerShot"));
        Assert.Equal(movement.bulletSpawnPoint.position, bullet.transform.position);
        Assert.True(movement.shotAudio.isPlaying);
        var fired = new HashSet<GameObject> { bullet };
        for (int i = 0; i < 50; i++)
        {
            Hold(Frame, KeyCode.Space);
            fired.UnionWith(Tagged("PlayerShot"));
        }
        // 51 frames of held Space span about 1.02 s. With 0.25 s between shots that is the first
        // shot plus shots near 0.25, 0.5, 0.75 and 1.0, and frame rounding may drop the last.
        Assert.InRange(fired.Count, 4, 5);
    }

    [Fact]
    public void BulletsFlyAlongTheShipAndGoOnHitsAndAtThePlayfieldsEdge()
    {
        NewLevel(1);
        GameObject ship = Ship();
        // At -90° the ship's up rotates to (1, 0), pointing at the asteroid placed at x = 3.
        ship.transform.rotation = Quaternion.Euler(0, 0, -90);
        GameObject asteroid = Place(Asteroids().smallAsteroidPrefab, 3, 0);
        Engine.RunFrame(Frame);
        // One frame lets the asteroid get its drift, which is then zeroed so it stays on the line
        // of fire.
        asteroid.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        Hold(Frame, KeyCode.Space);
        Hold(Frame);
        GameObject bullet = Assert.Single(Tagged("PlayerShot"));
        Vector2 velocity = bullet.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(bullet.GetComponent<BulletMover>().bulletSpeed, velocity.x, 3);
        Assert.Equal(0, velocity.y, 3);
        // The bullet starts at x = 0.6 and at 10 per second touches the asteroid (reach 0.4) near
        // x = 2.6, after about 0.2 s.
        Run(0.5f);
        Assert.DoesNotContain(bullet, Engine.objects);

        ship.transform.rotation = Quaternion.Euler(0, 0, 90);
        Hold(Frame, KeyCode.Space);
        // Flying up at 10 per second from y = 0.6, the bullet crosses the box's edge at 7.5 after
        // about 0.7 s.
        Hold(1.5f);
        Assert.Empty(Tagged("PlayerShot"));

        asteroid = Place(Asteroids().smallAsteroidPrefab, 5, 3);
        Engine.RunFrame(Frame);
        asteroid.transform.position = new Vector3(20, 0, 0);
        ship.transform.position = new Vector3(0, 20, 0);
        // Moved far outside the box, both cross its edge in the physics step, yet they stay in the
        // scene.
        Engine.RunFrame(Frame);
        Assert.Contains(asteroid, Engine.objects);
        Assert.Contains(ship, Engine.objects);
    }

    [Fact]
    public void ShotAsteroidsScoreExplodeAndSplit()
    {
        PlayerController controller = NewLevel(1);
        GameObject large = Place(Asteroids().largeAsteroidPrefab, 5, 3);
        Engine.RunFrame(Frame);
        var destruction = large.GetComponent<AsteroidDestruction>();
        List<GameObject> left = Shoot(large);
        // A large asteroid scores 20.
        Assert.Equal("Score:" + destruction.AsteroidScore, controller.scoreText.text);
        Assert.DoesNotContain(large, Engine.objects);
        Assert.Equal(new[] { "LargeExplosion(Clone)", "Asteroid2(Clone)", "Asteroid2(Clone)" }, left.Select(g => g.name));
        // The two medium asteroids appear on the large one's split points, read after it is gone.
        Assert.Equal(new[] { destruction.AsteroidSpawnPoint1.position, destruction.AsteroidSpawnPoint2.position }, left.Skip(1).Select(g => g.transform.position));

        List<GameObject> smalls = Shoot(left[1]);
        Assert.Equal(new[] { "MediumExplosion(Clone)", "Asteroid1(Clone)", "Asteroid1(Clone)" }, smalls.Select(g => g.name));
        // A small asteroid only explodes and leaves no pieces.
        Assert.Equal(new[] { "SmallExplosion(Clone)" }, Shoot(smalls[1]).Select(g => g.name));
    }

    [Fact]
    public void ReachingTheThresholdLoadsTheNextLevelCarryingScoreAndLives()
    {
        PlayerController first = NewLevel(1);
        int small = Asteroids().smallAsteroidPrefab.GetComponent<AsteroidDestruction>().AsteroidScore;
        // For level 1 this is 1000 - 100 = 900, so one small hit reaches the threshold.
        PlayerController.score = first.scoreToAdvanceNextLevel - small;
        PlayerController.lives = 2;
        Shoot(Place(Asteroids().smallAsteroidPrefab, 5, 3));
        Assert.Equal("SecondScreen", SceneManager.loadedScene);
        // Level 2 is built while level 1's objects are still live. The frame then shows the
        // carried score of 1000 and 2 lives, and the pending load clears the scene at its end.
        PlayerController second = Level.Build(2);
        Engine.RunFrame(Frame);
        Assert.Equal($"Score:{first.scoreToAdvanceNextLevel} Lives:2", second.scoreText.text + " " + second.liveText.text);

        // Level 3 leads to YouWin. Level 4 has a threshold of 4000, but reaching it requests no
        // scene.
        foreach (var (level, next) in new[] { (2, "ThirdScreen"), (3, "YouWin"), (4, null) })
        {
            PlayerController.score = NewLevel(level).scoreToAdvanceNextLevel - small;
            Shoot(Place(Asteroids().smallAsteroidPrefab, 5, 3));
            Assert.Equal(next, SceneManager.loadedScene);
        }
    }

    [Fact]
    public void AsteroidHittingTheUnshieldedShipTakesALifeAndTheShipRespawns()
    {
        PlayerController controller = NewLevel(1);
        // This waits out the 2 s of spawn invincibility.
        Run(2.1f);
        GameObject ship = Ship();
        // At 1 apart, the large asteroid's radius 1 plus the ship's 0.4 overlap.
        Place(Asteroids().largeAsteroidPrefab, 0, 1);
        Engine.RunFrame(Frame);
        Assert.DoesNotContain(ship, Engine.objects);
        Assert.Equal("Score:0 Lives:2", controller.scoreText.text + " " + controller.liveText.text);
        Assert.NotNull(GameObject.Find("PlayerExplosion(Clone)"));
        Assert.Equal(2, Tagged("Enemy").Count); // the asteroid broke in two

        // The pieces go so that they cannot hit the respawned ship.
        Tagged("Enemy").ForEach(g => Engine.TakeOut(g));
        Run(controller.respawnTime - 0.1f);
        Assert.Null(Ship());
        Run(0.2f);
        Assert.Equal(controller.spawnPoint.position, Ship().transform.position);

        // With one life left, the next loss ends the game once respawnTime has passed.
        PlayerController.lives = 1;
        Run(2.1f);
        Place(Asteroids().largeAsteroidPrefab, 0, 1);
        Run(controller.respawnTime + 0.1f);
        Assert.Equal("GameOver", SceneManager.loadedScene);
    }

    [Fact]
    public void ANewShipIgnoresAsteroidsForTwoSeconds()
    {
        NewLevel(1);
        GameObject ship = Ship();
        var collision = ship.GetComponent<PlayerEnemyCollission>();
        var animator = ship.GetComponent<Animator>();
        Engine.RunFrame(Frame);
        Place(Asteroids().largeAsteroidPrefab, 0, 1);
        // Together with the first frame this is 1.92 s, still under 2 s. The next 0.1 s brings it
        // to 2.02.
        Run(1.9f);
        Assert.Contains(ship, Engine.objects);
        Assert.True(collision.isInvincible && animator.GetBool("isInvincible"));
        Run(0.1f);
        Assert.False(collision.isInvincible || animator.GetBool("isInvincible"));
    }

    [Fact]
    public void ShipWrapsToTheOppositeEdge()
    {
        NewLevel(1);
        GameObject ship = Ship();
        var wrap = ship.GetComponent<ScreenWrap>();
        ship.transform.position = new Vector3(wrap.screenLeft - 0.5f, wrap.screenBottom - 0.5f, 0);
        Engine.RunFrame(Frame);
        // The ship leaves past the bottom-left and lands exactly on the top-right bounds.
        Assert.Equal((wrap.screenRight, wrap.screenTop), (ship.transform.position.x, ship.transform.position.y));
    }

    [Fact]
    public void ExplosionsGoAfterTheirTime()
    {
        NewLevel(1);
        GameObject explosion = Place(Asteroids().mediumExplosionPrefab, 5, 5);
        float time = explosion.GetComponent<SelfDestroyAfterTime>().timeToSelfDelete;
        // The explosion is still present at 0.95 s and gone by 1.05 s.
        Run(time - 0.05f);
        Assert.Contains(explosion, Engine.objects);
        Run(0.1f);
        Assert.DoesNotContain(explosion, Engine.objects);
    }

    [Fact]
    public void LargeExplosionPlaysItsClipOnATriggerEnterOnlyWithAClip()
    {
        NewLevel(1);
        GameObject explosion = Place(Asteroids().largeExplosionPrefab, 5, 5);
        Engine.RunFrame(Frame);
        var audio = explosion.GetComponent<LargeAsteroidAudio>();
        var source = explosion.GetComponent<AudioSource>();
        // The message is sent by hand, since the physics step never sends OnTriggerEnter or
        // touches a 3D Collider.
        Collider other = new GameObject("Other").AddComponent<Collider>();
        explosion.SendMessage("OnTriggerEnter", other);
        Assert.Same(audio.explosion, source.oneShotClip);
        // The blank clip is played at volume 0.7.
        Assert.Equal(0.7f, source.oneShotVolume);

        audio.explosion = null;
        source.oneShotVolume = 0;
        explosion.SendMessage("OnTriggerEnter", other);
        // With no clip, PlayOneShot is not reached, so the volume stays at the 0 set above.
        Assert.Equal(0, source.oneShotVolume);
    }

    [Fact]
    public void SceneButtonsLoadTheirScenesAndEscapeQuits()
    {
        NewLevel(1);
        var scenes = GameObject.Find("SceneManager").GetComponent<SceneManagerScript>();
        Hold(Frame, KeyCode.Escape);
        Assert.True(Application.quitRequested);
        // Each button method requests the scene whose name it carries.
        var buttons = new (Action, string)[] { (scenes.LoadMainMenu, "MainMenu"), (scenes.LoadInstructions, "Instructions"),
            (scenes.LoadCredits, "Credits"), (scenes.LoadFirstScreen, "FirstScreen"), (scenes.LoadGameOver, "GameOver"), (scenes.LoadYouWin, "YouWin") };
        foreach (var (button, scene) in buttons)
        {
            button();
            Assert.Equal(scene, SceneManager.loadedScene);
        }
    }

    [Fact]
    public void NewGameResetsScoreAndLives()
    {
        PlayerController controller = NewLevel(1);
        PlayerController.score = 500;
        PlayerController.lives = 1;
        controller.ResetOnPressingPlay();
        Assert.Equal((0, 3), (PlayerController.score, PlayerController.lives));
        // ResetOnPressingPlay also rewrites both texts to match.
        Assert.Equal("Score:0 Lives:3", controller.scoreText.text + " " + controller.liveText.text);
    }
}
