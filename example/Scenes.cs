/*
 * Builds each named scene in code. Register maps four names to builder methods, and Host calls one
 * when a load takes effect at the end of a frame, with its building flag set so that no Awake or
 * OnEnable runs until every field below is wired. Make, Add and Off compose the hierarchy; Player
 * is shared by Level and Survival, and Level calls Enemy twice. Templates that scripts instantiate
 * are taken off the live list with Host.Prefab, and every scene starts with its own UISound
 * object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The scenes that the scripts name, built in code as the Unity editor would have saved them: the
/// objects, tags, components and inspector fields that the scripts read, and their prefabs.
/// Sprites and clips are blank placeholders with names.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Keys are the names passed to SceneManager.LoadScene; loading any other name makes Host's
    /// lookup throw.
    /// </summary>
    public static void Register()
    {
        Host.scenes["Menu"] = Menu;
        Host.scenes["loadingScene"] = Loading;
        Host.scenes["Level1"] = Level;
        Host.scenes["Survival"] = Survival;
    }

    /// <summary>
    /// worldPositionStays is false, so x, y and z are local to the parent, or world coordinates for
    /// a root; the constructor already adds the object to Host's live list, which Host.Prefab
    /// undoes for templates.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        var made = new GameObject(name);
        made.transform.SetParent(parent?.transform, false);
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    static T Add<T>(string name, GameObject parent) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// While a scene is built, SetActive's Wake returns at once, so a hidden object's scripts get
    /// no Awake until something shows it.
    /// </summary>
    static GameObject Off(GameObject hidden)
    {
        hidden.SetActive(false);
        return hidden;
    }

    static Sprite Art(string name) => new Sprite { name = name };

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static T Trigger<T>(GameObject owner, float radius) where T : Collider, new()
    {
        var trigger = owner.AddComponent<T>();
        trigger.isTrigger = true;
        trigger.radius = radius;
        return trigger;
    }

    static void Sounds()
    {
        // Made first in every scene, so UISound's Update runs before the other scripts' in each
        // frame, and a flag raised by another script's Update plays in the next frame.
        var sounds = Make("UISound");
        sounds.AddComponent<AudioSource>();
        var clips = sounds.AddComponent<UISound>();
        clips.buttonSound = Clip("button");
        clips.nextSound = Clip("next");
        clips.buySound = Clip("buy");
        clips.declineSound = Clip("decline");
        clips.winnerSound = Clip("winner");
        clips.gameOverSound = Clip("game over");
    }

    static void Menu()
    {
        Sounds();
        var canvas = Make("menuCanvas");
        var menu = canvas.AddComponent<menuScript>();
        menu.mainMenu = Make("mainMenu", canvas);
        menu.highlightObject = new[] { "play", "survival", "medal", "shop" }.Select(n => Make(n + "Highlight", menu.mainMenu)).ToArray();
        menu.coinText = Add<Text>("coinText", menu.mainMenu);
        menu.levelSelection = Off(Make("levelSelection", canvas));
        // Range(1, 10) yields 1 to 10, so index 0 is level1 and index 9 is level10.
        menu.levelButton = Enumerable.Range(1, 10).Select(n => Add<Button>("level" + n, menu.levelSelection)).ToArray();
        // Button starts interactable, so each one is locked here and only scripts open levels.
        foreach (var button in menu.levelButton)
        {
            button.interactable = false;
        }
        menu.medalPanel = Off(Make("medalPanel", canvas));
        menu.medalCoinText = Add<Text>("medalCoinText", menu.medalPanel);
        menu.totalKills = Add<Text>("totalKills", menu.medalPanel);
        menu.totalHeadShot = Add<Text>("totalHeadShot", menu.medalPanel);
        menu.gunCanvasMain = GunCanvas(canvas);
        menu.storeCanvas = Off(Make("storeCanvas", canvas));
        menu.storeCanvas.AddComponent<storeManager>().coinText = Add<Text>("storeCoinText", menu.storeCanvas);
    }

    static GameObject GunCanvas(GameObject canvas)
    {
        // Hidden, so changeGun, upgradeGun and gunStartDetails get Awake only when the canvas is
        // shown.
        var gunCanvas = Off(Make("gunCanvas", canvas));
        var browser = gunCanvas.AddComponent<changeGun>();
        gunCanvas.AddComponent<upgradeGun>();
        var seeder = gunCanvas.AddComponent<gunStartDetails>();
        var holder = Make("gunHolder", gunCanvas);
        // One set of three sliders, handed to the gunDetails of all nine guns.
        var sliders = new[] { "damage", "ammo", "fireRate" }.Select(n => Add<Slider>(n + "Slider", gunCanvas)).ToArray();
        // The chained assignment gives changeGun and gunStartDetails the same array instance, so
        // both index the guns alike.
        browser.allGuns = seeder.allGuns = Enumerable.Range(0, 9).Select(i => Gun(i, holder, sliders)).ToArray();
        var preview = Make("gunPreview", gunCanvas);
        preview.AddComponent<SphereCollider>();
        preview.AddComponent<TouchRotate>().cube = holder;

        browser.nextButton = Make("nextButton", gunCanvas);
        browser.prevButton = Make("prevButton", gunCanvas);
        browser.primaryButton = Tab("primaryButton", gunCanvas);
        browser.secondaryButton = Tab("secondaryButton", gunCanvas);
        browser.sniperButton = Tab("sniperButton", gunCanvas);
        browser.primaryNormalSprite = Art("primary");
        browser.primarySelectedSprite = Art("primary selected");
        browser.secondaryNormalSprite = Art("secondary");
        browser.secondarySelectedSprite = Art("secondary selected");
        browser.sniperNormalSprite = Art("sniper");
        browser.sniperSelectedSprite = Art("sniper selected");
        browser.selectedButton = Tab("selectButton", gunCanvas);
        // selectedButton and selectButton are the same object: hiding selectButton hides that
        // Button and its text with it.
        browser.selectButton = browser.selectedButton.gameObject;
        browser.selectButtonText = Add<Text>("selectText", browser.selectButton);
        browser.selectSprite = Art("select");
        browser.selectedSprite = Art("selected");
        browser.coinText = Add<Text>("gunCoinText", gunCanvas);
        browser.unlockButton = Make("unlockButton", gunCanvas);
        browser.unlockText = Add<Text>("unlockText", browser.unlockButton);
        browser.upgradeButton = Add<Button>("upgradeButton", gunCanvas);
        browser.upgradeImage = Make("upgradeImage", browser.upgradeButton.gameObject);
        browser.upgradeText = Add<Text>("upgradeText", browser.upgradeImage);
        return gunCanvas;
    }

    static Button Tab(string name, GameObject parent)
    {
        // The Image shares the Button's object, so GetComponent<Image> on a tab finds it.
        var button = Add<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        return button;
    }

    /// <summary>
    /// Gun i: 0–1 primary, 2–7 secondary, 8 sniper. Only gun 0 starts shown.
    /// </summary>
    static GameObject Gun(int i, GameObject holder, Slider[] sliders)
    {
        var gun = Make("gun" + i, holder);
        // Hidden guns' gunDetails wait for Awake and Start until shown.
        if (i != 0) gun.SetActive(false);
        var stats = gun.AddComponent<gunDetails>();
        // Gun 1: damage 25, with upgrade tiers 35, 45 and 55; gun 8: 60, then 70, 80 and 90.
        stats.damage = 20 + 5 * i;
        stats.damage1 = stats.damage + 10;
        stats.damage2 = stats.damage + 20;
        stats.damage3 = stats.damage + 30;
        stats.ammoCount = 30;
        stats.ammoCount1 = 35;
        stats.ammoCount2 = 40;
        stats.ammoCount3 = 45;
        stats.fireRate = 1.0f;
        stats.fireRate1 = 1.2f;
        stats.fireRate2 = 1.4f;
        stats.fireRate3 = 1.6f;
        stats.damageSlider = sliders[0];
        stats.ammoSlider = sliders[1];
        stats.fireRateSlider = sliders[2];
        // Gun 0 costs 0 and gun 8 costs 8000; upgrades run from 800 for gun 0 to 1600 for gun 8,
        // so gun 1 is 1000 to unlock and 900 to upgrade.
        stats.gunCost = 1000 * i;
        stats.upgradeCost = 800 + 100 * i;
        // Keys carry the gun index, so each gun's saved values stay apart, as with gun1Damage and
        // gun0Unlocked.
        stats.damagePref = "gun" + i + "Damage";
        stats.ammoPref = "gun" + i + "Ammo";
        stats.firePref = "gun" + i + "FireRate";
        stats.upgradePref = "gun" + i + "Upgrade";
        stats.unlockPref = "gun" + i + "Unlocked";
        return gun;
    }

    static void Loading()
    {
        Sounds();
        // loadingManager reads the static sceneName in Start, a frame after this build.
        Make("loading").AddComponent<loadingManager>();
    }

    /// <summary>
    /// The player at the origin facing +z; a patrolling enemy and a static one ahead, facing the
    /// player; a wall off to the side; a bullet decal and a hint image.
    /// </summary>
    static void Level()
    {
        Sounds();
        Player();
        Enemy("patrolEnemy", 0f, true);
        Enemy("staticEnemy", 8f, false);
        Make("wall", null, 30f, 0f, 0f).AddComponent<SphereCollider>().radius = 1f;
        Make("decal", null, 0f, 0f, 5f).AddComponent<destroyDecal>();
        var hint = Make("hint");
        hint.AddComponent<Image>();
        // Image makes its CanvasRenderer on first use of canvasRenderer, so the hint starts at
        // alpha 1.
        hint.AddComponent<reduceAlpha>();
    }

    static void Player()
    {
        var player = Make("player");
        player.tag = "Player";
        player.AddComponent<CapsuleCollider>();
        // shootingScript's Start runs a frame after the whole scene is built, so it counts the
        // enemies made after Player: totalEnemy is 2 in Level1 and 0 in Survival, which tags
        // nothing enemy.
        player.AddComponent<shootingScript>();
        // playerCanvas is a root of its own, not a child of the player, so moving the player
        // leaves it in place.
        var ui = Make("playerCanvas");
        var healthBar = Add<Slider>("playerHealthBar", ui);
        healthBar.gameObject.AddComponent<playerUIController>().fillArea = Make("fillArea", healthBar.gameObject);
        var health = player.AddComponent<playerHealth>();
        // playerHealth's Start copies 100 into currentHealth and into both slider values.
        health.maxHealth = 100f;
        health.playerHealthBar = healthBar;
        var camera = Make("mainCamera", player, 0f, 1.6f, 0f);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        var score = player.AddComponent<goNextLevel>();
        score.scoreMenu = Off(Make("scoreMenu", ui));
        score.totalEnemyKilled = Add<Text>("killsText", score.scoreMenu);
        score.totalHeadShots = Add<Text>("headShotsText", score.scoreMenu);
        score.totalPlayTime = Add<Text>("playTimeText", score.scoreMenu);
        score.coinCount = Add<Text>("coinsText", score.scoreMenu);
        score.mainHeader = Add<Image>("header", score.scoreMenu);
        score.levelComplete = Art("level complete");
        score.levelFailed = Art("level failed");
        score.mainMenuButton = Make("mainMenuButton", score.scoreMenu);
        score.restartButton = Make("restartButton", score.scoreMenu);
        score.playButton = Make("nextButton", score.scoreMenu);
        player.AddComponent<pauseGame>().pauseScreen = Off(Make("pauseScreen", ui));

        var weaponArm = Make("weaponArm", player);
        var thrower = Off(Make("grenadeArm", player)).AddComponent<grenadeThrow>();
        thrower.throwForceForward = 4f;
        thrower.weaponArm = weaponArm;
        thrower.playerHand = Make("hand", thrower.gameObject, 0.3f, 0f, 0.5f);
        // The grenade is thrown along the hand's x axis, here turned to face forward.
        thrower.playerHand.transform.localRotation = Quaternion.Euler(0f, -90f, 0f);
        thrower.grenadeSource = thrower.gameObject.AddComponent<AudioSource>();
        thrower.throwSound = Clip("throw");
        thrower.grenadePrefab = Make("grenade");
        thrower.grenadePrefab.AddComponent<Rigidbody>();
        var explosion = thrower.grenadePrefab.AddComponent<grenadeExplosion>();
        explosion.explosionPrefab = Make("explosion");
        explosion.explosionPrefab.AddComponent<hideExplosion>();
        explosion.blastPrefab = Make("blast");
        Trigger<SphereCollider>(explosion.blastPrefab, 10f);
        explosion.blastPrefab.AddComponent<blastScript>();
        // The grenade, explosion and blast are made as separate roots, so each is its own tree and
        // needs its own Host.Prefab call to leave the live list.
        Host.Prefab(thrower.grenadePrefab);
        Host.Prefab(explosion.explosionPrefab);
        Host.Prefab(explosion.blastPrefab);

        var joystickArea = Make("joystickArea", ui);
        var joystick = joystickArea.AddComponent<moveUI>();
        joystick.outerRing = Make("outerRing", joystickArea);
        joystick.joyStick = Make("joyStick", joystickArea);
        joystick.outerRing.AddComponent<Image>().enabled = false;
        joystick.joyStick.AddComponent<Image>().enabled = false;
        // moveUI holds the look area's rotateCam, and rotateCam turns the mainCamera object made
        // above.
        joystick.rotateScript = Make("lookArea", ui).AddComponent<rotateCam>();
        joystick.rotateScript.mainCamera = camera;
    }

    /// <summary>
    /// An enemy at (x, 0, 30) facing -z, with its detection sphere, head, health bar, gun and
    /// three sight lines. A patrolling enemy walks 5 units either side of its start.
    /// </summary>
    static void Enemy(string name, float x, bool patroling)
    {
        var enemy = Make(name, null, x, 0f, 30f);
        enemy.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        // The tag that shootingScript counts and that Program's Play scans for attacking enemies.
        enemy.tag = "enemy";
        enemy.AddComponent<CapsuleCollider>();
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AudioSource>();
        var movement = enemy.AddComponent<enemyMovementController>();
        movement.patrolingEnemy = patroling;
        movement.staticEnemy = !patroling;
        // The patrol points are roots, so they stay at x - 5 and x + 5 while the enemy walks.
        movement.patrol1 = Make(name + "Patrol1", null, x - 5f, 0f, 30f).transform;
        movement.patrol2 = Make(name + "Patrol2", null, x + 5f, 0f, 30f).transform;
        // Only the static enemy gets enemyShoot, sharing the enemy's own Animator.
        if (!patroling) enemy.AddComponent<enemyShoot>().enemyAnim = enemy.GetComponent<Animator>();

        var health = enemy.AddComponent<enemyHealthController>();
        health.maxHealth = 100f;
        health.detectionSphere = Make("detection", enemy);
        health.detectionSphere.tag = "detection";
        // A 15-unit trigger on a child tagged detection, so it moves with the enemy.
        Trigger<SphereCollider>(health.detectionSphere, 15f);
        health.detectionSphere.AddComponent<detectPlayer>();
        health.enemyHead = Make("head", enemy, 0f, 1.7f, 0f);
        health.enemyHead.AddComponent<enemyheadController>().enemyhealthScript = health;
        var bar = Make("healthCanvas", enemy, 0f, 2.2f, 0f);
        bar.AddComponent<Canvas>();
        var cameraFinder = bar.AddComponent<getEnemyCamera>();
        cameraFinder.enemyHealth = bar;
        bar.AddComponent<billBoard>().cameraScript = cameraFinder;
        health.enemyHealthBar = Add<Slider>("enemyHealthBar", bar);
        // Every Enemy call makes its own pair of drop templates and takes them off the live list.
        health.enemyDrops = new[] { Host.Prefab(Make("ammoDrop")), Host.Prefab(Make("healthDrop")) };

        var gun = enemy.AddComponent<enemyManager>();
        gun.seePlayerOrigin = Make("eyes", enemy).transform;
        // At the start the enemy is turned 180 degrees, so local (side, 0, 40) lands at world
        // (enemy x minus side, 0, -10): for patrolEnemy the ends are (3, 0, -10), (0, 0, -10) and
        // (-3, 0, -10), and the middle line passes the player's start at the origin.
        gun.seePlayerEnd = new[] { -3f, 0f, 3f }.Select(side => Make("sightEnd", enemy, side, 0f, 40f).transform).ToArray();
        gun.gunEnd = Make("gunEnd", enemy, 0f, 0f, 0.8f).transform;
        gun.enemyMuzzle = Off(Make("muzzle", gun.gunEnd.gameObject));
        gun.fireRate = 5;
        gun.enemyShootSound = Clip("enemy shot");
        gun.enemyReloadSound = Clip("enemy reload");
        gun.enemyBulletPrefab = Make("enemyBullet");
        gun.enemyBulletPrefab.tag = "enemy bullet";
        Trigger<SphereCollider>(gun.enemyBulletPrefab, 0.1f);
        var bullet = gun.enemyBulletPrefab.AddComponent<movebulllet>();
        bullet.bulletspeed = 30f;
        // A bulletDamage of 10 is a tenth of the player's maxHealth of 100.
        bullet.bulletDamage = 10f;
        Host.Prefab(gun.enemyBulletPrefab);
    }

    /// <summary>
    /// The player, a spawn point 20 units ahead whose enemy shows a random mesh, and a follower
    /// enemy 40 units ahead.
    /// </summary>
    static void Survival()
    {
        Sounds();
        Player();
        // The spawn point's 3-unit trigger sits 20 units ahead of the player's start.
        var spawnPoint = Make("spawnPoint", null, 0f, 0f, 20f);
        Trigger<SphereCollider>(spawnPoint, 3f);
        var spawned = Make("survivalEnemy");
        spawned.AddComponent<survivalMesh>().enemyMesh = Meshes(spawned);
        // Host.Prefab returns the template it took off the live list, so the field holds that
        // template.
        spawnPoint.AddComponent<survivalScript>().survivalEnemy = Host.Prefab(spawned);

        // Not tagged enemy, so shootingScript doesn't count it and Play never sends it enemyFire.
        var follower = Make("follower", null, 0f, 0f, 40f);
        follower.AddComponent<NavMeshAgent>();
        follower.AddComponent<followAI>().enemyAnim = follower.AddComponent<Animator>();
        follower.AddComponent<enemyShoot>().enemyAnim = follower.GetComponent<Animator>();
        follower.AddComponent<spawnRandomMesh>().enemyMesh = Meshes(follower);
    }

    static GameObject[] Meshes(GameObject enemy) =>
        Enumerable.Range(1, 3).Select(n => Off(Make("mesh" + n, enemy))).ToArray();
}
