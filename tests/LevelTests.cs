using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : Game
{
    static GameObject Named(string name) => GameObject.Find(name);

    /// <summary>
    /// A property, so it searches again on each use and finds the new player after a scene reload.
    /// </summary>
    static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    /// <summary>
    /// True when the enemy's forward axis lies within about 8.1 degrees of the direction to target,
    /// since cos 8.1° ≈ 0.99; a height difference counts too.
    /// </summary>
    static bool Faces(GameObject enemy, Vector3 target) =>
        Vector3.Dot(enemy.transform.rotation * Vector3.forward, (target - enemy.transform.position).normalized) > 0.99f;

    /// <summary>
    /// Sets the private dropChance of the enemy's enemyHealthController by reflection; these tests
    /// expect no drop with 5 and a drop with 1.
    /// </summary>
    static void Drops(GameObject enemy, int roll) =>
        typeof(enemyHealthController).GetField("dropChance", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(enemy.GetComponent<enemyHealthController>(), roll);

    [Fact]
    public void PatrollingEnemyWalksBetweenItsPointsThenChasesAndAttacksTheDetectedPlayer()
    {
        Load("Level1");
        var enemy = Named("patrolEnemy");
        var movement = enemy.GetComponent<enemyMovementController>();
        float X() => enemy.transform.position.x;
        // After one second the enemy has walked left past x = -3; each turn check compares x
        // across a 0.2-second run, so a rise means it now walks right.
        Host.Run(1f);
        Assert.True(X() < -3f && enemy.GetComponent<Animator>().GetBool("patrol"));
        Host.Run(1f);
        float x = X();
        Host.Run(0.2f);
        Assert.True(X() > x, "turned at the first end");
        Host.Run(2.5f);
        x = X();
        Host.Run(0.2f);
        Assert.True(X() < x, "turned at the second end");
        Assert.False(movement.playerDetected);

        // At (0, 0, 16) the player is detected by the patrol enemy within one frame but not by the
        // static enemy.
        Player.transform.position = new Vector3(0f, 0f, 16f);
        Host.Frame();
        Assert.True(movement.playerDetected);
        Assert.False(Named("staticEnemy").GetComponent<enemyMovementController>().playerDetected);
        Host.Run(1f);
        var agent = enemy.GetComponent<NavMeshAgent>();
        // Chasing raises the speed to 6, and the agent stops between 9.8 and 10 units from the
        // player, attacking and facing it.
        Assert.Equal(6f, agent.speed);
        Assert.InRange(Vector3.Distance(enemy.transform.position, Player.transform.position), 9.8f, 10f);
        Assert.True(agent.isStopped && enemy.GetComponent<Animator>().GetBool("attack"));
        Assert.True(Faces(enemy, Player.transform.position));
    }

    [Fact]
    public void StaticEnemyOnlyTurnsAndAttacksAndADeadEnemyDoesNothing()
    {
        Load("Level1");
        var still = Named("staticEnemy");
        var start = still.transform.position;
        // Detection is forced instead of moving the player; exact equality of positions checks
        // that the static enemy never moves.
        still.GetComponent<enemyMovementController>().playerDetected = true;
        Host.Run(1f);
        Assert.Equal(start, still.transform.position);
        Assert.True(still.GetComponent<Animator>().GetBool("attack") && Faces(still, Player.transform.position));

        var dead = Named("patrolEnemy");
        // One frame after health reaches zero the enemy counts as dead, so forced detection must
        // neither move it nor start its attack.
        dead.GetComponent<enemyHealthController>().currentHealth = 0f;
        Host.Frame();
        var at = dead.transform.position;
        dead.GetComponent<enemyMovementController>().playerDetected = true;
        Host.Run(0.5f);
        Assert.Equal(at, dead.transform.position);
        Assert.False(dead.GetComponent<Animator>().GetBool("attack"));
    }

    [Fact]
    public void EnemySeesThePlayerUnlessAWallStandsBetween()
    {
        Load("Level1");
        var sight = Named("staticEnemy").GetComponent<enemyManager>();
        Assert.True(sight.canSeePlayer);
        // Moved onto the sight line, the wall must hide the player by the next frame.
        Named("wall").transform.position = new Vector3(4f, 0f, 15f);
        Host.Frame();
        Assert.False(sight.canSeePlayer);
    }

    [Fact]
    public void EnemyFiresBulletsThatHurtThePlayerAndReloadsEveryFifthCall()
    {
        Load("Level1");
        var enemy = Named("staticEnemy");
        var gun = enemy.GetComponent<enemyManager>();
        var health = Player.GetComponent<playerHealth>();
        // The muzzle flash lasts between 0.7 and 0.8 seconds; by 1.3 seconds the bullet has hit,
        // taking 100 health to 90 on both the value and the bar.
        enemy.SendMessage("enemyFire");
        Assert.True(gun.enemyMuzzle.activeSelf);
        Host.Run(0.7f);
        Assert.True(gun.enemyMuzzle.activeSelf);
        Host.Run(0.1f);
        Assert.False(gun.enemyMuzzle.activeSelf);
        Host.Run(0.5f);
        Assert.Equal(90f, health.currentHealth);
        Assert.Equal(90f, health.playerHealthBar.value);

        // Four more calls make five: calls two to four each fire a bullet still in flight after
        // 0.4 seconds, while the fifth reloads and plays the reload sound instead.
        for (int shot = 0; shot < 4; shot++)
        {
            enemy.SendMessage("enemyFire");
            Host.Run(0.1f);
        }
        Assert.True(enemy.GetComponent<Animator>().GetBool("reload"));
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("enemy bullet").Length);
        Assert.Equal(new[] { "enemy shot", "enemy shot", "enemy shot", "enemy shot", "enemy reload" }, enemy.GetComponent<AudioSource>().played.Select(c => c.name));
        // The three bullets then land, 90 - 3 × 10 = 60, and none is left.
        Host.Run(1.2f);
        Assert.Equal(60f, health.currentHealth);
        Assert.Empty(GameObject.FindGameObjectsWithTag("enemy bullet"));

        // With the player straight above the origin, the enemy's forward must stay level to three
        // decimals.
        Player.transform.position = new Vector3(0f, 5f, 0f);
        Host.Frame();
        Assert.Equal(0f, (enemy.transform.rotation * Vector3.forward).y, 3);
    }

    [Fact]
    public void BulletsPassThroughEnemiesAndAreStoppedByAnythingElse()
    {
        Load("Level1");
        var shooter = Named("staticEnemy");
        var between = Named("patrolEnemy");
        // With its agent off, the patrol enemy stays in the line of fire; both bullets pass it, so
        // 100 - 2 × 10 = 80.
        between.GetComponent<NavMeshAgent>().enabled = false;
        between.transform.position = new Vector3(4f, 0f, 15f);
        shooter.SendMessage("enemyFire");
        shooter.SendMessage("enemyFire");
        Host.Run(1.5f);
        Assert.Equal(80f, Player.GetComponent<playerHealth>().currentHealth);

        // A wall in the line of fire stops the third bullet: health stays 80 and no bullet
        // remains.
        Named("wall").transform.position = new Vector3(2f, 0f, 7.5f);
        shooter.SendMessage("enemyFire");
        Host.Run(1.5f);
        Assert.Equal(80f, Player.GetComponent<playerHealth>().currentHealth);
        Assert.Empty(GameObject.FindGameObjectsWithTag("enemy bullet"));
    }

    [Fact]
    public void DyingEnemyTurnsOffCountsOnceDropsOnItsRollAndIsGoneAfterTwoSeconds()
    {
        Load("Level1");
        var first = Named("staticEnemy");
        var health = first.GetComponent<enemyHealthController>();
        health.currentHealth = 40f;
        Host.Frame();
        Assert.Equal((40f, 100f), (health.enemyHealthBar.value, health.enemyHealthBar.maxValue));
        // With a roll of 5 there is no drop; within 0.1 seconds the head, detection sphere,
        // collider and agent are off, death plays, and the kill counts once in shootingScript and
        // in totalKill.
        Drops(first, 5);
        health.currentHealth = 0f;
        Host.Run(0.1f);
        Assert.False(health.enemyHead.activeSelf || health.detectionSphere.activeSelf);
        Assert.False(first.GetComponent<CapsuleCollider>().enabled || first.GetComponent<NavMeshAgent>().enabled);
        Assert.True(first.GetComponent<Animator>().GetBool("death"));
        Assert.Equal(1, Player.GetComponent<shootingScript>().enemyKilled);
        Assert.Equal(1, PlayerPrefs.GetInt("totalKill"));
        Assert.Null(Named("ammoDrop") ?? Named("healthDrop"));
        // The object still exists 1.9 seconds after death and is gone by 2.1.
        Host.Run(1.8f);
        Assert.True(first != null);
        Host.Run(0.2f);
        Assert.True(first == null);

        var second = Named("patrolEnemy");
        Drops(second, 1);
        // Health below zero also kills; with a roll of 1 a drop appears that same frame, 0.75
        // above the enemy, and totalKill reaches 2.
        second.GetComponent<enemyHealthController>().currentHealth = -5f;
        Host.Frame();
        var drop = Named("ammoDrop") ?? Named("healthDrop");
        Assert.Equal(second.transform.position.y + 0.75f, drop.transform.position.y);
        Assert.Equal(2, PlayerPrefs.GetInt("totalKill"));
    }

    [Fact]
    public void ThrownGrenadeExplodesAfterTwoAndAHalfSecondsAndItsBlastHurtsTheEnemiesItTouches()
    {
        Load("Level1");
        var arm = Player.transform.Find("grenadeArm").gameObject;
        var thrower = arm.GetComponent<grenadeThrow>();
        thrower.throwForceForward = 11.6f;
        var patrol = Named("patrolEnemy").GetComponent<enemyHealthController>();
        patrol.currentHealth = 500f;
        arm.SetActive(true);
        thrower.weaponArm.SetActive(false);
        // Sent with the grenade arm shown and the weapon arm hidden, the throw plays its sound
        // once, and hideGrenade swaps the arms back.
        arm.SendMessage("throwGrenade");
        Assert.Equal("throw", thrower.grenadeSource.played.Single().name);
        Host.Frame();
        Near(new Vector3(0.3f, 0f, 0.5f + 11.6f * Host.FrameTime), Named("grenade").transform.position);
        arm.SendMessage("hideGrenade");
        Assert.True(thrower.weaponArm.activeSelf && !arm.activeSelf);

        Host.Run(2.4f);
        Assert.Null(Named("explosion"));
        // The explosion replaces the grenade between 2.4 and 2.6 seconds; the blast takes 500 to
        // 300, makes the patrol enemy detect the player and kills the static enemy.
        Host.Run(0.2f);
        Assert.Null(Named("grenade"));
        Assert.NotNull(Named("explosion"));
        Assert.Equal(300f, patrol.currentHealth);
        Assert.True(patrol.GetComponent<enemyMovementController>().playerDetected);
        Assert.True(Named("staticEnemy").GetComponent<enemyHealthController>().currentHealth <= 0f);
        // The blast is gone within 0.7 seconds of the explosion, the explosion within 1.5.
        Host.Run(0.7f);
        Assert.Null(Named("blast"));
        Host.Run(0.8f);
        Assert.Null(Named("explosion"));
    }

    [Fact]
    public void LastKillShowsLevelCompleteWithTheTalliesAndNextUnlocksTheNextLevel()
    {
        Load("Level1");
        var log = new StringWriter();
        Console.SetOut(log);
        // A single 65-second frame makes the play time read 00:01:05.
        Host.Frame(65f);
        foreach (var enemy in GameObject.FindGameObjectsWithTag("enemy"))
        {
            enemy.GetComponent<enemyHealthController>().currentHealth = 0f;
        }
        Host.Run(0.1f);
        var score = Player.GetComponent<goNextLevel>();
        Assert.True(score.scoreMenu.activeSelf && score.playButton.activeSelf);
        Assert.False(score.restartButton.activeSelf || score.mainMenuButton.activeSelf);
        Assert.Equal("level complete", score.mainHeader.sprite.name);
        Assert.Equal(("2", "0", "0", "00:01:05"), (score.totalEnemyKilled.text, score.totalHeadShots.text, score.coinCount.text, score.totalPlayTime.text));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, log.ToString().Split('\n').Count(line => line.StartsWith("cacheAds")));
        Assert.Equal("winner", Heard().Last());

        // currentLevel is 0 from the Game constructor, so Next unlocks level 1 and the Menu scene
        // is active 0.04 seconds later, unpaused.
        score.sendNext();
        Host.Run(0.04f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("unlockedLevel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void NextUnlocksOnlyAfterTheHighestUnlockedLevelAndNoFurtherThanNine()
    {
        Load("Level1");
        var score = Player.GetComponent<goNextLevel>();
        // Each triple is (level played, highest unlocked, expected): playing 3 with 5 unlocked
        // changes nothing, playing 5 raises it to 6, and 9 is the cap.
        foreach (var (played, unlocked, after) in new[] { (3, 5, 5), (5, 5, 6), (9, 9, 9) })
        {
            menuScript.currentLevel = played;
            PlayerPrefs.SetInt("unlockedLevel", unlocked);
            score.sendNext();
            Assert.Equal(after, PlayerPrefs.GetInt("unlockedLevel"));
        }
    }

    [Fact]
    public void ZeroHealthShowsLevelFailedAndRestartOrMainMenuLeaveThroughTheLoadingScene()
    {
        Load("Level1");
        Player.GetComponent<playerHealth>().currentHealth = 0f;
        Host.Frame();
        var score = Player.GetComponent<goNextLevel>();
        Assert.Equal("level failed", score.mainHeader.sprite.name);
        Assert.True(score.restartButton.activeSelf && score.mainMenuButton.activeSelf && !score.playButton.activeSelf);
        Host.Frame();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("game over", Heard().Last());

        // Restart shows loadingScene for one frame and a fresh Level1, with its score menu hidden,
        // by 0.04 seconds.
        score.OnRestartDown();
        Host.Frame();
        Assert.Equal("loadingScene", SceneManager.GetActiveScene().name);
        Host.Run(0.04f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.False(Player.GetComponent<goNextLevel>().scoreMenu.activeSelf);

        Player.GetComponent<goNextLevel>().OnMainMenuDown();
        Host.Run(0.04f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SurvivalEndsOnlyOnDeathAndItsBackButtonReturnsToTheMenu()
    {
        Load("Survival");
        var score = Player.GetComponent<goNextLevel>();
        // In survival the score menu stays hidden while the player lives; only death shows it and
        // pauses the game.
        Host.Run(0.5f);
        Assert.False(score.scoreMenu.activeSelf);
        Player.GetComponent<playerHealth>().currentHealth = 0f;
        Host.Frame();
        Assert.True(score.scoreMenu.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        score.survivalBack();
        Host.Run(0.04f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SpawnPointSpawnsOneEnemyWithOneRandomMeshAndRearmsAfterTwentyFiveSeconds()
    {
        Load("Survival");
        // At (0, 0, 20) the player makes a survivalEnemy appear there within 0.1 seconds with
        // exactly one mesh active, as the follower also shows.
        Player.transform.position = new Vector3(0f, 0f, 20f);
        Host.Run(0.1f);
        var spawned = Named("survivalEnemy");
        Assert.Equal(new Vector3(0f, 0f, 20f), spawned.transform.position);
        Assert.Single(spawned.GetComponent<survivalMesh>().enemyMesh, mesh => mesh.activeSelf);
        Assert.Single(Named("follower").GetComponent<spawnRandomMesh>().enemyMesh, mesh => mesh.activeSelf);
        UnityEngine.Object.Destroy(spawned);
        // Spawned within the first 0.1 seconds, nothing new comes by 24.6 seconds and one does by
        // 25.1, so the point rearms about 25 seconds after spawning.
        Host.Run(24.5f);
        Assert.Null(Named("survivalEnemy"));
        Host.Run(0.5f);
        Assert.NotNull(Named("survivalEnemy"));
    }

    [Fact]
    public void FollowerWalksToItsOwnDistanceShootsAndWalksOnWhenThePlayerMovesAway()
    {
        Load("Survival");
        var follower = Named("follower");
        var agent = follower.GetComponent<NavMeshAgent>();
        var anim = follower.GetComponent<Animator>();
        // After 10 seconds the follower stands within 0.1 inside its own stopping distance,
        // stopped and shooting.
        Assert.InRange(agent.stoppingDistance, 6f, 10f);
        Host.Run(10f);
        Assert.InRange(Vector3.Distance(follower.transform.position, Player.transform.position), agent.stoppingDistance - 0.1f, agent.stoppingDistance);
        Assert.True(agent.isStopped && anim.GetBool("shoot"));

        var at = follower.transform.position;
        // While Shooting plays it stays stopped and in place though the player moved away; once
        // Walking plays it resumes toward negative z and stops shooting.
        anim.Play("Shooting");
        Player.transform.position = new Vector3(0f, 0f, -30f);
        Host.Run(0.5f);
        Assert.True(agent.isStopped);
        Assert.Equal(at, follower.transform.position);

        anim.Play("Walking");
        Host.Run(0.5f);
        Assert.False(agent.isStopped || anim.GetBool("shoot"));
        Assert.True(follower.transform.position.z < at.z);

        // In the Death state it stops and stays put.
        anim.Play("Death");
        Host.Frame();
        at = follower.transform.position;
        Host.Run(0.5f);
        Assert.True(agent.isStopped);
        Assert.Equal(at, follower.transform.position);
    }
}
