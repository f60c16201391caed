/*
 * Drives the menu, gun-selection, store, sound and pause scripts through their public button
 * handlers, then checks which panels are active, the saved PlayerPrefs values, scene changes and
 * the sounds returned by Heard. Each test loads a scene with Load and finds scripts with Find. It
 * then advances one frame with Host.Frame or a span of time with Host.Run, so Update-driven work
 * and scene loads have taken effect before the assertions. OpenGunScreen is the shared setup for
 * the gun tests. Several tests depend on PlayerPrefs values written before a scene loads or read
 * again after it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
    /// <summary>
    /// Read fresh on each access, so an assertion sees whichever scene is active after the frames
    /// just run.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Loads the menu, presses Play and runs one frame so the gun scripts have started, then
    /// returns the menu script for later back or Play presses; calling it twice reloads the menu
    /// and reopens the screen.
    /// </summary>
    static menuScript OpenGunScreen()
    {
        Load("Menu");
        var menu = Find<menuScript>();
        menu.OnPlayDown();
        Host.Frame();
        return menu;
    }

    [Fact]
    public void MenuButtonsShowTheirPanelsAndALevelButtonLoadsItsLevelThroughTheLoadingScene()
    {
        // Progress and stats are stored before Load so the menu reads them as it starts; with
        // unlockedLevel 2 the first three of the ten level buttons are expected to be enabled.
        PlayerPrefs.SetInt("unlockedLevel", 2);
        PlayerPrefs.SetInt("totalCoins", 1234);
        PlayerPrefs.SetInt("totalKill", 7);
        PlayerPrefs.SetInt("totalHeadShot", 3);
        Load("Menu");
        var menu = Find<menuScript>();
        Assert.Equal(new[] { true, true, true, false, false, false, false, false, false, false }, menu.levelButton.Select(b => b.interactable));
        Assert.Equal("1234", menu.coinText.text);
        Assert.Equal("1234", menu.medalCoinText.text);

        // Each handler swaps which panel is active; the pairs checked show that opening a panel
        // hides the one it was opened from.
        menu.OnPlayDown();
        Assert.True(menu.gunCanvasMain.activeSelf && !menu.mainMenu.activeSelf);
        menu.OnGunPlayDown();
        Assert.True(menu.levelSelection.activeSelf && !menu.gunCanvasMain.activeSelf);
        menu.OnBackDown();
        Assert.True(menu.mainMenu.activeSelf && !menu.levelSelection.activeSelf);
        menu.OnMedalDown();
        Assert.True(menu.medalPanel.activeSelf);
        Assert.Equal(("7", "3"), (menu.totalKills.text, menu.totalHeadShot.text));
        menu.OnBackDown();
        menu.OnShopDown();
        Assert.True(menu.storeCanvas.activeSelf && !menu.mainMenu.activeSelf && !menu.medalPanel.activeSelf);
        menu.OnPlayDown();
        menu.OnGunBackDown();
        Assert.True(menu.mainMenu.activeSelf && !menu.gunCanvasMain.activeSelf && !menu.storeCanvas.activeSelf);
        // Highlighting the third object leaves the other three off, so only one highlight is
        // active at a time.
        menu.OnMenuButtonPressed(menu.highlightObject[2]);
        Assert.Equal(new[] { false, false, true, false }, menu.highlightObject.Select(h => h.activeSelf));

        // Level loads pass through the loading scene: after one frame the scene is loadingScene,
        // after the next it is Level1, and the static currentLevel keeps the number set here.
        menu.setLevelNumber(1);
        menu.OnLevelDown("Level1");
        Host.Frame();
        Assert.Equal("loadingScene", Scene);
        Host.Frame();
        Assert.Equal("Level1", Scene);
        Assert.Equal(1, menuScript.currentLevel);
    }

    [Fact]
    public void TheGunScreensPlayLoadsSurvivalOnlyWhenSurvivalWasPickedLast()
    {
        Load("Menu");
        var menu = Find<menuScript>();
        // Survival is picked and then backed out of, so the gun screen's Play must open level
        // selection and stay in the Menu scene.
        menu.OnSurvivalDown();
        menu.OnGunBackDown();
        menu.OnPlayDown();
        menu.OnGunPlayDown();
        Host.Frame();
        Assert.True(menu.levelSelection.activeSelf);
        Assert.Equal("Menu", Scene);

        // Picked again with no back press, Play loads Survival once 0.04 seconds have run.
        menu.OnSurvivalDown();
        menu.OnGunPlayDown();
        Host.Run(0.04f);
        Assert.Equal("Survival", Scene);
    }

    [Fact]
    public void TheLoadingSceneLoadsTheSceneItWasGiven()
    {
        // The static sceneName is set before loadingScene loads; the loading scene takes one frame
        // to hand over to that scene.
        loadingManager.sceneName = "Survival";
        SceneManager.LoadScene("loadingScene");
        Host.Frame();
        Assert.Equal("loadingScene", Scene);
        Host.Frame();
        Assert.Equal("Survival", Scene);
    }

    [Fact]
    public void GunBrowserStopsAtTheEndsJumpsByTabSavesTheSelectedGunAndReloadsTheSlots()
    {
        var menu = OpenGunScreen();
        var guns = Find<changeGun>();
        // Prev on the first gun keeps index 0 and hides the Prev button; the first gun is shown as
        // already selected.
        guns.OnPrevDown();
        Host.Frame();
        Assert.Equal(0, guns.currentGun);
        Assert.False(guns.prevButton.activeSelf);
        Assert.Equal("Selected", guns.selectButtonText.text);

        // The sniper tab jumps to index 8, the last one, so Next leaves it there and hides Next;
        // the secondary tab then jumps to index 2 and swaps the tab sprites.
        guns.OnSniperDown();
        guns.OnNextDown();
        Host.Frame();
        Assert.Equal(8, guns.currentGun);
        Assert.False(guns.nextButton.activeSelf);
        Assert.Equal("sniper selected", guns.sniperButton.GetComponent<Image>().sprite.name);
        guns.OnSecondaryDown();
        Assert.Equal(2, guns.currentGun);
        Assert.Equal(("primary", "secondary selected"), (guns.primaryButton.GetComponent<Image>().sprite.name, guns.secondaryButton.GetComponent<Image>().sprite.name));

        // Next from index 2 shows only model 3 of the nine; it is locked, so the unlock button
        // with its 3000 price is shown and the select and upgrade controls are hidden or disabled.
        guns.OnNextDown();
        Host.Frame();
        Assert.Equal(new[] { 3 }, Enumerable.Range(0, 9).Where(i => guns.allGuns[i].activeSelf));
        Assert.True(guns.unlockButton.activeSelf);
        Assert.Equal("3000", guns.unlockText.text);
        Assert.False(guns.selectButton.activeSelf || guns.upgradeImage.activeSelf || guns.upgradeButton.interactable);

        // Writing gun1Unlocked directly makes gun 1, reached by the primary tab and one Next,
        // selectable; Select saves 1 under "primary" and flips the label and button.
        PlayerPrefs.SetInt("gun1Unlocked", 1);
        guns.OnPrimaryDown();
        guns.OnNextDown();
        Host.Frame();
        Assert.Equal("primary selected", guns.primaryButton.GetComponent<Image>().sprite.name);
        Assert.Equal("Select", guns.selectButtonText.text);
        Assert.True(guns.selectButton.activeSelf && guns.selectedButton.enabled);
        guns.OnSelectDown();
        Host.Frame();
        Assert.Equal("Selected", guns.selectButtonText.text);
        Assert.False(guns.selectedButton.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("primary"));

        // After going back, a changed "secondary" value is picked up when the screen reopens,
        // while primary stays 1 and sniper stays 8.
        menu.OnGunBackDown();
        PlayerPrefs.SetInt("secondary", 5);
        menu.OnPlayDown();
        Assert.Equal((1, 5, 8), (guns.primaryGunNumber, guns.secondaryGunNumber, guns.sniperNumber));
    }

    [Fact]
    public void UnlockAndUpgradesSpendCoinsAndApplyEachTierUntilTheThird()
    {
        OpenGunScreen();
        var guns = Find<changeGun>();
        var shop = Find<upgradeGun>();
        // Values the first opening of the gun screen is expected to have written: starting coins,
        // grenades and gun 5's base damage.
        Assert.Equal(5000, PlayerPrefs.GetInt("totalCoins"));
        Assert.Equal(5, PlayerPrefs.GetInt("totalGrenade"));
        Assert.Equal(45, PlayerPrefs.GetInt("gun5Damage"));
        guns.OnNextDown();
        Host.Frame();
        var gun = guns.allGuns[1].GetComponent<gunDetails>();
        // Unlocking gun 1 costs 1000, so 5000 becomes 4000.
        shop.OnUnlockDown();
        Host.Frame();
        Assert.True(gun.gunUnlocked);
        Assert.Equal(4000, PlayerPrefs.GetInt("totalCoins"));

        // Damage, ammo and fire rate expected after each of the three upgrades; every tier must
        // show on the gunDetails fields, the saved prefs and the sliders alike.
        var tiers = new[] { (35, 35, 1.2f), (45, 40, 1.4f), (55, 45, 1.6f) };
        foreach (var (damage, ammo, fireRate) in tiers)
        {
            shop.OnUpgradeDown();
            Host.Run(0.04f);
            Assert.Equal((damage, ammo, fireRate), (gun.damage, gun.ammoCount, gun.fireRate));
            Assert.Equal((damage, ammo, fireRate), (PlayerPrefs.GetInt("gun1Damage"), PlayerPrefs.GetInt("gun1Ammo"), PlayerPrefs.GetFloat("gun1FireRate")));
            Assert.Equal(((float)damage, (float)ammo, fireRate), (gun.damageSlider.value, gun.ammoSlider.value, gun.fireRateSlider.value));
        }
        // Three tiers at 900 each cost 2700, leaving 4000 - 2700 = 1300; after the third the
        // upgrade control is off and a further press spends nothing.
        Assert.Equal(4000 - 3 * 900, PlayerPrefs.GetInt("totalCoins"));
        Assert.False(guns.upgradeButton.interactable || guns.upgradeImage.activeSelf);
        shop.OnUpgradeDown();
        Assert.Equal(1300, PlayerPrefs.GetInt("totalCoins"));

        // Two Next presses reach gun 3, whose 3000 price exceeds the 1300 left, so no coins are
        // spent, it stays locked and the decline sound is the last one heard.
        guns.OnNextDown();
        guns.OnNextDown();
        shop.OnUnlockDown();
        Host.Frame();
        Assert.Equal(1300, PlayerPrefs.GetInt("totalCoins"));
        Assert.Equal(0, PlayerPrefs.GetInt("gun3Unlocked"));
        Assert.Equal("decline", Heard().Last());
    }

    [Fact]
    public void FirstRunBonusAndBaseStatsAreGivenOnceAndSavedStatsAreLoaded()
    {
        // The first opening grants the first-run values; values changed afterwards must survive a
        // second opening, so the grant happens only once. A saved fire rate of 1.37 for gun 0 is
        // expected to appear as 1.4 on its gunDetails.
        OpenGunScreen();
        PlayerPrefs.SetInt("totalCoins", 100);
        PlayerPrefs.SetInt("gun5Damage", 99);
        PlayerPrefs.SetFloat("gun0FireRate", 1.37f);
        OpenGunScreen();
        Assert.Equal(100, PlayerPrefs.GetInt("totalCoins"));
        Assert.Equal(99, PlayerPrefs.GetInt("gun5Damage"));
        Assert.Equal(1.4f, Find<changeGun>().allGuns[0].GetComponent<gunDetails>().fireRate);
    }

    [Fact]
    public void GrenadeStoreSellsTheBundlesAndDeclinesWhenCoinsFallShort()
    {
        Load("Menu");
        // Coins are set after Load but before the shop opens; the three bundles together cost
        // 74000, taking 75000 down to 1000 and leaving grenades at 8.
        PlayerPrefs.SetInt("totalCoins", 75000);
        var store = Find<menuScript>().storeCanvas;
        Find<menuScript>().OnShopDown();
        Host.Frame();
        var shop = store.GetComponent<storeManager>();

        shop.onGrenadeDown1();
        Host.Frame();
        shop.onGrenadeDown2();
        Host.Frame();
        shop.onGrenadeDown3();
        Host.Frame();
        Assert.Equal(1000, PlayerPrefs.GetInt("totalCoins"));
        Assert.Equal(8, PlayerPrefs.GetInt("totalGrenade"));
        Assert.Equal("1000", shop.coinText.text);

        // With 1000 coins left the first bundle is declined and nothing changes; Heard holds the
        // button sound, three buy sounds and the decline.
        shop.onGrenadeDown1();
        Host.Frame();
        Assert.Equal(1000, PlayerPrefs.GetInt("totalCoins"));
        Assert.Equal(8, PlayerPrefs.GetInt("totalGrenade"));
        Assert.Equal(new[] { "button", "buy", "buy", "buy", "decline" }, Heard());
    }

    [Fact]
    public void EachSoundFlagPlaysItsClipOnceEvenWhileTimeIsFrozen()
    {
        Load("Menu");
        // With timeScale at 0, all six flags must still play within two frames, in this order, and
        // each flag must be cleared once played.
        Time.timeScale = 0f;
        UISound.playButtonSound = UISound.playNextSound = UISound.playBuySound = true;
        UISound.playDeclineSound = UISound.playWinnerSound = UISound.playGameOverSound = true;
        Host.Frame();
        Host.Frame();
        Assert.Equal(new[] { "button", "next", "buy", "decline", "winner", "game over" }, Heard());
        Assert.False(UISound.playButtonSound || UISound.playGameOverSound);
    }

    [Fact]
    public void PauseFreezesTimeAndResumeRestartAndMainMenuLetItRun()
    {
        Load("Level1");
        var pause = Find<pauseGame>();
        // Pausing stops Time.time: a second of run time leaves it unchanged, and Resume sets
        // timeScale back to 1.
        pause.OnPauseDown();
        float frozenAt = Time.time;
        Host.Run(1f);
        Assert.Equal(frozenAt, Time.time);
        Assert.True(pause.pauseScreen.activeSelf);
        pause.OnResumeDown();
        Assert.False(pause.pauseScreen.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // Restart from pause reloads Level1 with a new pauseGame instance and timeScale back at 1;
        // Main menu from pause likewise returns to Menu with timeScale 1.
        pause.OnPauseDown();
        pause.OnRestartDown();
        Host.Run(0.04f);
        Assert.Equal("Level1", Scene);
        Assert.NotSame(pause, Find<pauseGame>());
        Assert.Equal(1f, Time.timeScale);

        Find<pauseGame>().OnPauseDown();
        Find<pauseGame>().OnMainMenuDown();
        Host.Frame();
        Assert.Equal("Menu", Scene);
        Assert.Equal(1f, Time.timeScale);
    }
}
