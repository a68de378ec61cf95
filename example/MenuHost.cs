// The start: a console host that does Unity's part for the menu. It builds the menu scene in code
// (engine scenes are not written), runs its frames, and clicks the buttons typed on its input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Runs the menu in a console, one typed command at a time. It builds the menu scene, runs one
/// frame, then turns each input line into a key press, a slider change or a handler call. It keeps
/// running frames until no coroutine waits, then prints a report. Everything goes through the
/// static Engine, so each new host first empties the scene that an earlier host left behind. The
/// run stops once the game has asked to quit.
/// </summary>
public class MenuHost {
    /// <summary>
    /// Engine time per frame in seconds; a WaitForSeconds(1) inside a handler therefore takes about
    /// 60 frames of the loop in command.
    /// </summary>
    const float frame = 1 / 60f;
    public MenuController menu;
    /// <summary>
    /// Set by report when the game asked to quit; run checks it before reading each further line.
    /// </summary>
    public bool quit;

    static void Main()
    {
        run(Console.In, Console.Out);
    }
    // one command a line, until the end of the input or until the game asks to quit
    public static void run(TextReader input, TextWriter output)
    {
        MenuHost host = new MenuHost();
        // The state after the first frame is printed before any command, so the transcript starts
        // from the untouched menu.
        output.WriteLine(host.report());
        string line;
        while (!host.quit && (line = input.ReadLine()) != null)
        {
            // Each command is echoed with a "> " prefix ahead of its report.
            output.WriteLine("> " + line);
            output.WriteLine(host.command(line));
        }
    }

    public MenuHost()
    {
        // Clears the shared engine state: objects, pending waits and destroys, the asked list, and
        // time.
        Engine.clear();
        menu = buildScene();
        // Behaviours of active objects get Awake and Start in this frame; behaviours under
        // inactive panels wait until their panel turns on.
        Engine.runFrame(frame);
    }

    // HANDLER [NAME] clicks a button named NAME, "slider VALUE" moves the sensitivity slider, "escape" presses Escape
    public string command(string line)
    {
        // Runs of spaces count as one separator, and a blank line gives an empty report.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        if (words[0] == "escape")
            Engine.pressKey(KeyCode.Escape);
        else if (words[0] == "slider")
        {
            // UISlider clamps the value, so "slider 2" stores 1 and "slider -1" stores 0.
            menu.rotationSenstivitySlider.value = float.Parse(words[1], CultureInfo.InvariantCulture);
            menu.rotationSenstivitySliderMethod();
        }
        else
        {
            // Matches the handler by exact, case-sensitive name, and only public instance methods
            // that MenuController itself declares.
            MethodInfo handler = typeof(MenuController).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (handler == null)
                return "MenuController has no handler " + words[0];
            // The clicked button takes the second word as its name, or else the handler's name, so
            // a handler reading UIButton.current sees that name.
            GameObject button = new GameObject(words.Length > 1 ? words[1] : words[0]);
            UIButton.current = button.AddComponent<UIButton>();
            handler.Invoke(menu, null);
            UIButton.current = null;
            // Destroy only schedules the removal at the current time, and the frame below carries
            // it out, so the temporary button never shows in the report.
            Object.Destroy(button);
        }
        // Runs at least one frame, then keeps going while any coroutine still waits for time or a
        // load.
        do
            Engine.runFrame(frame);
        while (Engine.coroutines > 0);
        return report();
    }

    // what a player would see: the active objects, the text of the active labels, and what the engine was asked
    public string report()
    {
        // Objects are listed in the order they were created, and an object counts as inactive when
        // any ancestor is inactive.
        GameObject[] active = Engine.objects.Where(o => o.activeInHierarchy).ToArray();
        string text = "active: " + string.Join(", ", active.Select(o => o.name));
        foreach (UILabel label in active.Select(o => o.GetComponent<UILabel>()).Where(l => l != null))
            text += "\nlabel " + label.name + ": " + label.text;
        foreach (string asked in Application.asked)
            text += "\nengine asked: " + asked;
        // The asked list is emptied after each report, so it shows only what this command asked
        // for.
        quit = Application.asked.Contains("quit");
        Application.asked.Clear();
        return text;
    }

    // the menu scene as Unity loads it: an object for each field of MenuController that the code uses
    static MenuController buildScene()
    {
        GameObject soundObject = new GameObject("SoundController");
        // The AudioSource is added before the SoundController because every SoundController method
        // reads the AudioSource on its own object.
        soundObject.AddComponent<AudioSource>();
        SoundController sound = soundObject.AddComponent<SoundController>();
        sound.menusBGClip = new AudioClip { name = "menusBG" };
        sound.buttonsClip = new AudioClip { name = "buttons" };
        sound.buttonBulletClip = new AudioClip { name = "buttonBullet" };

        MenuController menu = new GameObject("MenuController").AddComponent<MenuController>();
        menu.cameraUI = new GameObject("cameraUI");
        menu.menuPanel = new GameObject("menuPanel");
        menu.logo = child(menu.menuPanel, "logo");
        slide(menu.logo);
        scale(menu.logo, new Vector3(1, 1, 1), new Vector3(0.5f, 0.5f, 1));
        menu.playButton = child(menu.menuPanel, "playButton");
        slide(menu.playButton);
        fade(menu.playButton, 1, 0);
        menu.settingsPanel = child(menu.menuPanel, "settingsPanel", false);
        scale(menu.settingsPanel, new Vector3(0, 0, 1), new Vector3(1, 1, 1));
        fade(menu.settingsPanel, 0, 1);
        menu.rotationSenstivitySlider = child(menu.settingsPanel, "rotationSenstivitySlider").AddComponent<UISlider>();
        menu.map01On = child(menu.settingsPanel, "map01On");
        menu.map01Off = child(menu.settingsPanel, "map01Off");
        menu.map02On = child(menu.settingsPanel, "map02On");
        menu.map02Off = child(menu.settingsPanel, "map02Off");
        menu.quitPanel = child(null, "quitPanel", false);
        menu.loadingPanel = child(null, "loadingPanel", false);

        menu.levelsPanel = child(null, "levelsPanel", false);
        slide(menu.levelsPanel);
        menu.levelsBG = child(menu.levelsPanel, "levelsBG");
        fade(menu.levelsBG, 0, 1);
        menu.missionLabel = child(menu.levelsPanel, "missionLabel");
        fade(menu.missionLabel, 0, 1);
        GameObject scrollView = child(menu.levelsPanel, "levelsScrollView");
        menu.levelsScrollView = scrollView.AddComponent<UIScrollView>();
        // The scroll view's SpringPanel moves it to x = -242 on the first frame its levels panel
        // is active, then turns itself off.
        scrollView.AddComponent<SpringPanel>().target = new Vector3(-242, 0, 0);
        // Creates MissionsPanel01, MissionsPanel02 and MissionsPanel03 under the scroll view.
        menu.MissionsPanels = Enumerable.Range(1, 3).Select(region => child(scrollView, "MissionsPanel0" + region)).ToArray();
        foreach (GameObject missions in menu.MissionsPanels)
            slide(missions);
        menu.lockSpritesLevels01 = locks(menu.MissionsPanels[0]);
        menu.lockSpritesLevels02 = locks(menu.MissionsPanels[1]);
        menu.lockSpritesLevels03 = locks(menu.MissionsPanels[2]);

        menu.storePanel = child(null, "storePanel", false);
        menu.pointsLabel = child(menu.storePanel, "pointsLabel").AddComponent<UILabel>();
        menu.storeBG = child(menu.storePanel, "storeBG");
        fade(menu.storeBG, 0, 1);
        menu.storeWeaponsPanel = child(menu.storePanel, "storeWeaponsPanel");
        slide(menu.storeWeaponsPanel);
        menu.storeMedicPanel = child(menu.storePanel, "storeMedicPanel");
        slide(menu.storeMedicPanel);
        menu.weapon01Labels = weaponLabels(menu.storeWeaponsPanel, "weapon01", 5000);
        menu.weapon02Labels = weaponLabels(menu.storeWeaponsPanel, "weapon02", 10000);
        menu.weapon03Labels = weaponLabels(menu.storeWeaponsPanel, "weapon03", 15000);
        menu.weapon04Labels = weaponLabels(menu.storeWeaponsPanel, "weapon04", 20000);
        menu.buyGunPop = child(menu.storePanel, "buyGunPop", false);
        child(menu.buyGunPop, "buyGunPopClose");
        child(menu.buyGunPop, "buyGunPopPrice").AddComponent<UILabel>();
        menu.buyCashPopup = child(menu.storePanel, "buyCashPopup", false);
        // the ad object is a prefab: it is not in the scene until showAdsForPoints instantiates it
        menu.unity = child(null, "unity", false);
        return menu;
    }
    // an object of the scene under parent (null: at the top)
    static GameObject child(GameObject parent, string name, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        // A null parent leaves the object at the top of the scene.
        gameObject.transform.SetParent(parent?.transform);
        gameObject.SetActive(active);
        return gameObject;
    }
    static GameObject[] locks(GameObject missions)
    {
        // Makes three locks per panel, numbered 2 to 4, for example MissionsPanel01Lock2 to
        // MissionsPanel01Lock4.
        return Enumerable.Range(2, 3).Select(level => child(missions, missions.name + "Lock" + level)).ToArray();
    }
    // [0] says unlocked, [1] shows its price
    static GameObject[] weaponLabels(GameObject panel, string weapon, int price)
    {
        // The price label starts active and the unlocked label starts hidden; for example,
        // weapon02 shows the price text "10000".
        GameObject unlocked = child(panel, weapon + "Unlocked", false);
        unlocked.AddComponent<UILabel>().text = "unlocked";
        GameObject priceLabel = child(panel, weapon + "Price");
        priceLabel.AddComponent<UILabel>().text = price.ToString();
        return new GameObject[] { unlocked, priceLabel };
    }
    static void slide(GameObject gameObject)
    {
        // The start position is left at the origin, so PlayForward moves the object to y = 1000
        // and PlayReverse moves it back.
        gameObject.AddComponent<TweenPosition>().to = new Vector3(0, 1000, 0);
    }
    static void scale(GameObject gameObject, Vector3 from, Vector3 to)
    {
        TweenScale tween = gameObject.AddComponent<TweenScale>();
        // The object starts at the tween's from scale, so PlayReverse restores the scale it was
        // built with.
        tween.from = gameObject.transform.localScale = from;
        tween.to = to;
    }
    static void fade(GameObject gameObject, float from, float to)
    {
        TweenAlpha tween = gameObject.AddComponent<TweenAlpha>();
        // The alpha starts at from, so a panel that fades from 0 starts invisible.
        tween.from = tween.value = from;
        tween.to = to;
    }
}
