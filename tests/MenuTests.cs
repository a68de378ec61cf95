/*
 * Drives the menu one command at a time through MenuHost, then checks scene objects, PlayerPrefs
 * and the engine requests that MenuHost's output echoes. Each test constructs its own MenuHost,
 * and xUnit builds a new MenuTests instance per test, so the constructor's reset runs before every
 * one.
 */
using System.IO;
using UnityEngine;
using Xunit;

// one test a job of the menu, through the start's scene and commands; each from empty PlayerPrefs and a fresh scene
public class MenuTests {
    public MenuTests()
    {
        // Drops the cached dictionary and deletes playerprefs.txt, so every GetInt or GetFloat in
        // a test reads 0 until something sets the key.
        PlayerPrefs.DeleteAll();
    }
    static bool forward(GameObject panel)
    {
        // TweenPosition.play sets localPosition to `to` when played forward and to `from` in
        // reverse, so equality with `to` shows the last play was forward; Vector3 compares its
        // three fields as a struct.
        return panel.transform.localPosition.Equals(panel.GetComponent<TweenPosition>().to);
    }

    [Fact]
    public void menuStartsWithSavedProgress()
    {
        // With no keys saved, points read as 0 and the slider starts at 0.2, both map-on sprites
        // and every level lock show.
        MenuController menu = new MenuHost().menu;
        Assert.Equal("0", menu.pointsLabel.text);
        Assert.Equal(0.2f, menu.rotationSenstivitySlider.value);
        Assert.True(menu.map01On.activeSelf);
        Assert.False(menu.map01Off.activeSelf);
        Assert.All(menu.lockSpritesLevels01, lockSprite => Assert.True(lockSprite.activeSelf));
        AudioSource music = GameObject.Find("SoundController").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Equal("menusBG", music.clip.name);

        PlayerPrefs.SetInt("Points", 700);
        // The key spellings must match the menu's exactly, since PlayerPrefs matches keys as plain
        // dictionary keys.
        PlayerPrefs.SetFloat("RotationSenstibity", 5);
        PlayerPrefs.SetInt("MapOn", 0);
        PlayerPrefs.SetInt("unlockedM16", 1);
        PlayerPrefs.SetInt("unloackedLevelsStage01", 3);
        menu = new MenuHost().menu;
        Assert.Equal("700", menu.pointsLabel.text);
        // The saved sensitivity is ten times the slider value: 5 saved gives 0.5 on the slider,
        // and settingsPanelSliderAndMap checks the reverse, 0.5 on the slider saving 5.
        Assert.Equal(0.5f, menu.rotationSenstivitySlider.value);
        Assert.False(menu.map01On.activeSelf);
        Assert.True(menu.map01Off.activeSelf);
        Assert.True(menu.weapon02Labels[0].activeSelf);
        Assert.False(menu.weapon02Labels[1].activeSelf);
        Assert.False(menu.lockSpritesLevels01[1].activeSelf);
        Assert.True(menu.lockSpritesLevels01[2].activeSelf);
    }

    [Fact]
    public void escapeOpensQuitPopup()
    {
        MenuHost host = new MenuHost();
        host.command("escape");
        Assert.True(host.menu.quitPanel.activeSelf);
        Assert.False(host.menu.menuPanel.activeSelf);
        // The handler name is passed as it stands, so the test covers that exact spelling.
        host.command("noMethon");
        Assert.False(host.menu.quitPanel.activeSelf);
        Assert.True(host.menu.menuPanel.activeSelf);

        StringWriter output = new StringWriter();
        // run reads one command per line until the reader ends; an unknown name is reported rather
        // than thrown.
        MenuHost.run(new StringReader("noSuchButton\nescape\nyesMethod\nplayMethod\n"), output);
        Assert.Contains("MenuController has no handler noSuchButton", output.ToString());
        Assert.Contains("engine asked: quit", output.ToString());
        // After "yesMethod" asks the engine to quit, the following line is expected not to be
        // echoed, so run stops reading there.
        Assert.DoesNotContain("> playMethod", output.ToString());
    }

    [Fact]
    public void playOpensLevelsAndEscapeGoesBack()
    {
        MenuHost host = new MenuHost();
        host.command("playMethod");
        Assert.True(host.menu.levelsPanel.activeSelf);
        Assert.True(forward(host.menu.MissionsPanels[0]));
        host.command("escape");
        Assert.False(host.menu.levelsPanel.activeSelf);
        Assert.False(forward(host.menu.logo));
    }

    [Fact]
    public void regionsMoveScrollAndMissionsPanel()
    {
        MenuHost host = new MenuHost();
        GameObject[] panels = host.menu.MissionsPanels;
        Transform scroll = host.menu.levelsScrollView.transform;
        host.command("playMethod");
        // Region 2 selects the second missions panel, index 1, and reverses the first.
        host.command("levelmethod 2");
        Assert.True(forward(panels[1]));
        Assert.False(forward(panels[0]));
        host.command("nextMethod");
        Assert.Equal(-725, scroll.localPosition.x);
        host.command("nextMethod");
        // Each region step moves the scroll by 485: -725 minus 485 gives -1210 for the third
        // region, and previousMethod adds it back.
        Assert.Equal(-1210, scroll.localPosition.x);
        Assert.True(forward(panels[2]));
        Assert.False(forward(panels[1]));
        host.command("previousMethod");
        Assert.Equal(-725, scroll.localPosition.x);
        Assert.True(forward(panels[1]));
        Assert.False(forward(panels[2]));
    }

    [Fact]
    public void unlockedMissionLoadsItsRegion()
    {
        MenuHost host = new MenuHost();
        host.command("playMethod");
        // From fresh prefs only mission 1 is unlocked, so mission 2 asks for no load;
        // AsyncOperation reports isDone at once, so the load needs no extra frames.
        Assert.DoesNotContain("load level", host.command("levelMissionsMethod01 2"));
        Assert.Contains("engine asked: load level GamePlayRegion02", host.command("levelMissionsMethod01 1"));
        Assert.True(host.menu.loadingPanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
    }

    [Fact]
    public void settingsPanelSliderAndMap()
    {
        MenuHost host = new MenuHost();
        MenuController menu = host.menu;
        host.command("settingMethod");
        Assert.True(menu.settingsPanel.activeSelf);
        // UISlider clamps to 0..1, so slider values from this command stay in that range.
        host.command("slider 0.5");
        Assert.Equal(5, PlayerPrefs.GetFloat("RotationSenstibity"));
        host.command("mapSettingMethod");
        Assert.False(menu.map01On.activeSelf);
        Assert.True(menu.map02On.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("MapOn"));
        host.command("mapSettingMethod");
        Assert.True(menu.map01On.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("MapOn"));
        host.command("settingMethod");
        Assert.False(menu.settingsPanel.activeSelf);
    }

    [Fact]
    public void moreGamesAndRateUsOpenTheirPages()
    {
        MenuHost host = new MenuHost();
        string developerPage = "engine asked: open URL https://play.google.com/store/apps/developer?id=Sample+Games+Studio";
        Assert.Contains(developerPage, host.command("moreGamesMethod"));
        Assert.Contains(developerPage, host.command("moreGameMethod"));
        Assert.Contains("engine asked: open URL https://play.google.com/store/apps/details?id=com.Company.ProductName", host.command("rateUsMethod"));
    }

    [Fact]
    public void storeSellsWeaponsForPoints()
    {
        PlayerPrefs.SetInt("Points", 12000);
        MenuHost host = new MenuHost();
        MenuController menu = host.menu;
        host.command("storeButtonMethod");
        Assert.True(menu.storePanel.activeSelf);
        Assert.Equal("12000", menu.pointsLabel.text);
        // Weapon 3 costs 10000 points: 12000 leaves 2000, both on the label and, as checked below,
        // in PlayerPrefs.
        host.command("weaponsStoreMethod 3");
        Assert.Equal("2000", menu.pointsLabel.text);
        Assert.True(menu.weapon02Labels[0].activeSelf);
        Assert.False(menu.weapon02Labels[1].activeSelf);
        // With 2000 points weapon 2 is not affordable, so the money popup opens and the points
        // stay unchanged.
        host.command("weaponsStoreMethod 2");
        Assert.True(menu.buyGunPop.activeSelf);
        // The popup's price text sits on its second child, index 1.
        Assert.Equal("Buy it for $ 1.99", menu.buyGunPop.transform.GetChild(1).GetComponent<UILabel>().text);
        Assert.Equal(2000, PlayerPrefs.GetInt("Points"));
        host.command("closeBuyGunPopup");
        Assert.False(menu.buyGunPop.activeSelf);
        host.command("escape");
        Assert.False(menu.storePanel.activeSelf);
    }

    [Fact]
    public void medicKitsForPoints()
    {
        PlayerPrefs.SetInt("Points", 3000);
        MenuHost host = new MenuHost();
        // Kit 6 costs 2500: 3000 leaves 500, and MedicKits goes from 0 to 1.
        host.command("medicKitMethod 6");
        Assert.Equal(1, PlayerPrefs.GetInt("MedicKits"));
        Assert.Equal("500", host.menu.pointsLabel.text);
        // 500 points cannot pay for kit 7, so the count stays at 1 and the money popup shows its
        // price instead.
        host.command("medicKitMethod 7");
        Assert.Equal(1, PlayerPrefs.GetInt("MedicKits"));
        Assert.True(host.menu.buyGunPop.activeSelf);
        Assert.Equal("Buy it for $ 2.99", host.menu.buyGunPop.transform.GetChild(1).GetComponent<UILabel>().text);
    }

    [Fact]
    public void cashPopupAndAdsForPoints()
    {
        MenuHost host = new MenuHost();
        host.command("showCashPopup");
        Assert.True(host.menu.buyCashPopup.activeSelf);
        host.command("closeCashPopup");
        Assert.False(host.menu.buyCashPopup.activeSelf);
        // Instantiate names its copy after the original plus "(Clone)", so the output shows an
        // object named "unity" was copied.
        Assert.Contains("unity(Clone)", host.command("showAdsForPoints"));
        Assert.Equal(1, PlayerPrefs.GetInt("GivePoints"));
    }

    [Fact]
    public void backToRegionSlidesCamera()
    {
        MenuHost host = new MenuHost();
        GameObject cameraUI = host.menu.cameraUI;
        host.command("backToRegionMethod");
        Assert.Equal(4000, cameraUI.GetComponent<TweenPosition>().from.x);
        // Playing forward sets the camera to `to` at once, so the slide is already at x 2000
        // before any frame runs.
        Assert.Equal(2000, cameraUI.transform.localPosition.x);
        for (int frame = 0; frame < 60; frame++)
            Engine.runFrame(1 / 60f);
        Assert.Null(cameraUI.GetComponent<TweenPosition>());
    }

    [Fact]
    public void backFromGameplayAddsListener()
    {
        // The flag is static, so it carries over between tests unless something resets it.
        GameController.isFromGamePlay = true;
        new MenuHost();
        // Find only returns objects active in the hierarchy, so the sound object must be active
        // for this to find it.
        Assert.NotNull(GameObject.Find("SoundController").GetComponent<AudioListener>());
        // The menu is expected to clear the flag once it has seen it, so a later menu start does
        // not add a second listener.
        Assert.False(GameController.isFromGamePlay);
    }
}
