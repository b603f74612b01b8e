// The host's part of a level scene, built in code (the engine's scenes are not written): the objects that
// the scripts of a level need, with values as a scene would set them.
using TMPro;
using UnityEngine;

/// <summary>
/// Builds one level in code on top of whatever the live scene already holds: a scene switcher, a
/// game controller with the asteroid and player controllers, a spawner, a trigger playfield and the
/// first ship. The asteroid, explosion, ship and bullet templates are made as ordinary objects and
/// then taken out of the live scene with Engine.TakeOut, so they exist only as originals for
/// Instantiate. Body gives each moving template a tag, a layer, a Rigidbody2D and a circle
/// collider. Point hangs child transforms at local offsets. The same wrap bounds go to the ship's
/// ScreenWrap and to each asteroid's AsteroidSpawn.
/// </summary>
public static class Level
{
    // Wrap bounds, inside the playfield's box of 24 by 15, so that only shots leave it.
    const float Top = 6.5f, Bottom = -6.5f, Left = -11, Right = 11;

    /// <summary>Builds the level with this currentLevel into the live scene, with its first ship.</summary>
    public static PlayerController Build(int currentLevel)
    {
        var sceneManager = new GameObject("SceneManager");
        sceneManager.AddComponent<SceneManagerScript>();

        var gameController = new GameObject("GameController");
        var asteroids = gameController.AddComponent<AsteroidController>();
        // Sizes 1 to 3 name the templates Asteroid1 to Asteroid3, and the smaller the asteroid,
        // the higher its score: 100, 50 and 20.
        asteroids.smallAsteroidPrefab = Asteroid(1, 0.3f, 100);
        asteroids.mediumAsteroidPrefab = Asteroid(2, 0.6f, 50);
        asteroids.largeAsteroidPrefab = Asteroid(3, 1, 20);
        asteroids.smallExplosionPrefab = Explosion("SmallExplosion");
        asteroids.mediumExplosionPrefab = Explosion("MediumExplosion");
        asteroids.largeExplosionPrefab = Explosion("LargeExplosion");
        // Only the large explosion gets sound: an AudioSource, and a LargeAsteroidAudio holding
        // the clip that it plays through that source.
        asteroids.largeExplosionPrefab.AddComponent<AudioSource>();
        asteroids.largeExplosionPrefab.AddComponent<LargeAsteroidAudio>().explosion = new AudioClip(); // blank: no sound here

        var player = gameController.AddComponent<PlayerController>();
        player.playerPrefab = Ship();
        player.playerExplosionPrefab = Explosion("PlayerExplosion");
        // The spawn point is a bare object at the origin with no rotation, so the first ship
        // starts at (0, 0) facing up.
        player.spawnPoint = new GameObject("SpawnPoint").transform;
        player.respawnTime = 2;
        player.scoreText = new GameObject("ScoreText").AddComponent<TextMeshProUGUI>();
        player.liveText = new GameObject("LivesText").AddComponent<TextMeshProUGUI>();
        player.sceneManager = sceneManager;
        // Level 1 needs 1000 points, level 2 needs 2000 and level 3 needs 3000. PlayerController
        // keeps the score in a static field, so it carries from level to level.
        player.scoreToAdvanceNextLevel = 1000 * currentLevel;
        player.currentLevel = currentLevel;

        var spawner = new GameObject("Spawner").AddComponent<SpawnerScript>();
        // The spawner shares the controller's three asteroid templates, so spawned asteroids split
        // and score the same way.
        spawner.asteroid1 = asteroids.smallAsteroidPrefab;
        spawner.asteroid2 = asteroids.mediumAsteroidPrefab;
        spawner.asteroid3 = asteroids.largeAsteroidPrefab;

        var playfield = new GameObject("Playfield");
        var box = playfield.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        // Centred at the origin, the box reaches x = ±12 and y = ±7.5, one unit beyond the wrap
        // bounds. When a non-trigger collider's centre crosses that edge, the engine sends
        // OnTriggerExit2D to ObjectMovingOutOfPlayfield.
        box.size = new Vector2(24, 15);
        playfield.AddComponent<ObjectMovingOutOfPlayfield>();

        // Only the first ship is placed here, as a clone named Ship(Clone) of the template that
        // was taken out of the scene.
        Object.Instantiate(player.playerPrefab, player.spawnPoint.position, player.spawnPoint.rotation);
        return player;
    }

    static GameObject Ship()
    {
        // The ship is on layer 8, its shots on layer 9 and asteroids on layer 0.
        GameObject ship = Body("Ship", "Player", 8, 0.4f);
        ship.AddComponent<SpriteRenderer>();
        // The template's animator starts with isInvincible set, and each clone copies that flag.
        ship.AddComponent<Animator>().SetBool("isInvincible", true);
        var movement = ship.AddComponent<PlayerMovement>();
        movement.rotateSpeed = 1000;
        movement.angleDrag = 5;
        movement.forwardSpeed = 10;
        movement.forwardDrag = 1;
        movement.timeBetweenShots = 0.25f;
        movement.bulletPrefab = Bullet();
        // The muzzle sits 0.6 ahead along the ship's local up. A bullet of radius 0.1 placed there
        // is 0.6 from the ship's centre, beyond the 0.5 at which their circles would touch.
        movement.bulletSpawnPoint = Point(ship, "BulletSpawnPoint", 0, 0.6f);
        // These are two separate sources, one for thrust and one for shots. The fields keep them
        // apart, since GetComponent would only find the first.
        movement.propulsionAudio = ship.AddComponent<AudioSource>();
        movement.shotAudio = ship.AddComponent<AudioSource>();
        ship.AddComponent<PlayerEnemyCollission>();
        ship.AddComponent<InvincibleSpawn>();
        var wrap = ship.AddComponent<ScreenWrap>();
        wrap.screenTop = Top;
        wrap.screenBottom = Bottom;
        wrap.screenLeft = Left;
        wrap.screenRight = Right;
        // Taking the ship out also takes out its BulletSpawnPoint child.
        return Engine.TakeOut(ship);
    }

    static GameObject Bullet()
    {
        GameObject bullet = Body("Bullet", "PlayerShot", 9, 0.1f);
        bullet.AddComponent<BulletMover>().bulletSpeed = 10;
        bullet.AddComponent<BulletDestroyAsteroidFunction>();
        return Engine.TakeOut(bullet);
    }

    static GameObject Asteroid(int size, float radius, int score)
    {
        GameObject asteroid = Body("Asteroid" + size, "Enemy", 0, radius);
        var spawn = asteroid.AddComponent<AsteroidSpawn>();
        spawn.Asteroid = asteroid.GetComponent<Rigidbody2D>();
        spawn.MaxVector = 100;
        spawn.minVector = 30;
        spawn.MaxRotation = 2000;
        spawn.screenTop = Top;
        spawn.screenBottom = Bottom;
        spawn.screenLeft = Left;
        spawn.screenRight = Right;
        var destruction = asteroid.AddComponent<AsteroidDestruction>();
        destruction.AsteroidSize = size;
        destruction.AsteroidScore = score;
        // The two split points sit at ±radius on the local x axis: for example ±1 for a large
        // asteroid and ±0.3 for a small one.
        destruction.AsteroidSpawnPoint1 = Point(asteroid, "AsteroidSpawnPoint1", -radius, 0);
        destruction.AsteroidSpawnPoint2 = Point(asteroid, "AsteroidSpawnPoint2", radius, 0);
        return Engine.TakeOut(asteroid);
    }

    static GameObject Explosion(string name)
    {
        var explosion = new GameObject(name);
        // Each explosion clone is set to remove itself after 1 s.
        explosion.AddComponent<SelfDestroyAfterTime>().timeToSelfDelete = 1;
        return Engine.TakeOut(explosion);
    }

    static GameObject Body(string name, string tag, int layer, float radius)
    {
        var body = new GameObject(name) { tag = tag, layer = layer };
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<CircleCollider2D>().radius = radius;
        return body;
    }

    static Transform Point(GameObject parent, string name, float x, float y)
    {
        Transform point = new GameObject(name).transform;
        point.parent = parent.transform;
        point.localPosition = new Vector3(x, y, 0);
        return point;
    }
}
