/*
 * Main plays one scripted session: it builds the menu, calls the handlers that buttons would call,
 * runs frames with Host.Run, Host.Frame or Play, and after each step writes one line read from
 * live components and PlayerPrefs. Scenes.Register has to run before the first load, because Host
 * looks the builder up by name when that frame ends. Every load destroys all objects, so
 * components are found again after a load rather than kept.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for one session: loads the menu, presses what a player presses, runs the
/// frames between, delivers the animation events, and prints what the screen shows. The game's own
/// log (Debug.Log) is not the screen and is left out.
/// </summary>
public static class Program
{
    /// <summary>
    /// Holds the real console writer, captured before Console.SetOut swaps it out; Debug.Log goes
    /// through Console.WriteLine, so only Show reaches the screen.
    /// </summary>
    static TextWriter screen;

    static void Show(string line) => screen.WriteLine(line);

    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    /// <summary>
    /// Clip names in play order from the current scene's UISound source; Find returns null if that
    /// scene has none, and this call then throws.
    /// </summary>
    static string Heard() => string.Join(", ", Find<UISound>().GetComponent<AudioSource>().played.Select(c => c.name));

    public static void Main()
    {
        screen = Console.Out;
        Console.SetOut(TextWriter.Null);
        Scenes.Register();
        // LoadScene only records the name. The first of the five frames (0.1 / 0.02) builds Menu
        // at its end, and Awake, OnEnable and Start run in the frames after.
        SceneManager.LoadScene("Menu");
        Host.Run(0.1f);
        var menu = Find<menuScript>();
        Show($"[{SceneManager.GetActiveScene().name}] coins {menu.coinText.text}, open levels {menu.levelButton.Count(b => b.interactable)} of 10");

        menu.OnPlayDown();
        Host.Run(0.1f);
        var guns = Find<changeGun>();
        Show($"Gun screen: gun {guns.currentGun}, '{guns.selectButtonText.text}', coins {guns.coinText.text}");
        guns.OnNextDown();
        Host.Run(0.1f);
        Show($"Next: gun {guns.currentGun} is locked, unlock costs {guns.unlockText.text}, select shown: {guns.selectButton.activeSelf}");
        var shop = Find<upgradeGun>();
        shop.OnUnlockDown();
        Host.Run(0.1f);
        guns.OnSelectDown();
        Host.Run(0.1f);
        Show($"Unlock and select: '{guns.selectButtonText.text}', primary slot {PlayerPrefs.GetInt("primary")}, coins {guns.coinText.text}");
        var gun = guns.allGuns[guns.currentGun].GetComponent<gunDetails>();
        int damageBefore = gun.damage;
        shop.OnUpgradeDown();
        Host.Run(0.1f);
        Show($"Upgrade: damage {damageBefore} -> {gun.damage}, slider {gun.damageSlider.value}, coins {guns.coinText.text}");

        menu.OnGunBackDown();
        menu.OnShopDown();
        Host.Run(0.1f);
        Find<storeManager>().onGrenadeDown1();
        Host.Run(0.1f);
        Show($"Store: 1 grenade for 10000 with {Find<storeManager>().coinText.text} coins, grenades {PlayerPrefs.GetInt("totalGrenade")}; sounds so far: {Heard()}");

        menu.OnBackDown();
        menu.OnPlayDown();
        Host.Run(0.1f);
        menu.OnGunPlayDown();
        Host.Run(0.1f);
        Show($"Level selection shown: {menu.levelSelection.activeSelf}; picking level 1");
        menu.setLevelNumber(0);
        menu.OnLevelDown("Level1");
        // One frame applies whatever load the press queued; if that is loadingScene, its
        // loadingManager has not started yet, and its Start queues sceneName in the next frame.
        Host.Frame();
        Show($"[{SceneManager.GetActiveScene().name}] loading {loadingManager.sceneName}");
        Host.Run(0.1f);

        var player = GameObject.FindGameObjectWithTag("Player");
        var health = player.GetComponent<playerHealth>();
        var patrol = GameObject.Find("patrolEnemy");
        Show($"[{SceneManager.GetActiveScene().name}] health {health.playerHealthBar.value}, enemies {player.GetComponent<shootingScript>().totalEnemy}");
        Play(1.5f);
        Show($"The patrolling enemy walks: at {patrol.transform.position}");
        // From the patrolling enemy's start at (0, 0, 30) the player is 14 units away, and from
        // either patrol point about 14.9, inside its 15-unit detection sphere; the static enemy at
        // (8, 0, 30) is about 16.1 away, beyond its own.
        player.transform.position = new Vector3(0f, 0f, 16f);
        Show("The player walks to (0, 0, 16)");
        Play(1f);
        var movement = patrol.GetComponent<enemyMovementController>();
        Show($"Enemy detected the player: {movement.playerDetected}, chased to {patrol.transform.position}, attacking: {patrol.GetComponent<Animator>().GetBool("attack")}, sees the player: {patrol.GetComponent<enemyManager>().canSeePlayer}");
        Play(2f);
        Show($"Under fire: health {health.playerHealthBar.value}; the enemy played {string.Join(", ", patrol.GetComponent<AudioSource>().played.Select(c => c.name))}");

        // Transform.Find also returns inactive children; GameObject.Find would miss grenadeArm,
        // which starts hidden.
        var grenadeArm = player.transform.Find("grenadeArm").gameObject;
        grenadeArm.SetActive(true);
        player.transform.Find("weaponArm").gameObject.SetActive(false);
        // The Animator runs no clips, so the throw's animation events are sent by hand, in order;
        // SetActive has already run the arm's Awake and OnEnable, while its Start waits for the
        // next frame.
        grenadeArm.SendMessage("throwGrenade");
        grenadeArm.SendMessage("hideGrenade");
        Show($"Grenade thrown: weapon arm back {player.transform.Find("weaponArm").gameObject.activeSelf}");
        Play(2.6f);
        var score = player.GetComponent<goNextLevel>();
        Show($"Score screen: '{score.mainHeader.sprite.name}', kills {score.totalEnemyKilled.text}, headshots {score.totalHeadShots.text}, coins {score.coinCount.text}, time {score.totalPlayTime.text}, time frozen: {Time.timeScale == 0f}, health {health.currentHealth}");

        score.sendNext();
        Host.Run(0.1f);
        menu = Find<menuScript>();
        Show($"[{SceneManager.GetActiveScene().name}] open levels {menu.levelButton.Count(b => b.interactable)} of 10, total kills {PlayerPrefs.GetInt("totalKill")}");
    }

    /// <summary>
    /// Runs frames; every half second each attacking enemy's animation fires its event.
    /// </summary>
    static void Play(float seconds)
    {
        // At 0.02 s a frame, 2 seconds gives 100 frames, and the attack events fire on frames 25,
        // 50, 75 and 100.
        for (int frame = 1; frame <= seconds / Host.FrameTime; frame++)
        {
            Host.Frame();
            if (frame % 25 != 0) continue;
            foreach (var enemy in GameObject.FindGameObjectsWithTag("enemy"))
            {
                // GetBool is false for a parameter never set, so enemies that haven't started
                // attacking are skipped; every object Scenes tags enemy has an Animator.
                if (enemy.GetComponent<Animator>().GetBool("attack")) enemy.SendMessage("enemyFire");
            }
        }
    }
}
