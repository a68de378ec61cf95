/*
 * Runs the main menu scene. Awake and Start restore points, rotation sensitivity, map choice,
 * level unlocks, weapon ownership and medic kits from PlayerPrefs, and write defaults for any
 * missing keys. After that, UI button callbacks slide panels in and out by playing tweens forward
 * or in reverse, with coroutines waiting for the tweens to finish. sceneCounter records which
 * screen Escape should back out of. Choosing an unlocked level writes the level and stage keys to
 * PlayerPrefs and then loads a gameplay scene asynchronously. The store spends saved points on
 * weapons and medic kits, or opens a purchase popup when there are too few.
 */
using UnityEngine;
using System.Collections;

public class MenuController : MonoBehaviour {
    public GameObject cameraUI, settingsPanel;
    public bool moveSettingsPanelDown;
    public GameObject soundController;
    /// <summary>
    /// sceneCounter is read by Update when Escape is pressed. The transitions in this class set it
    /// to 1 for the main menu, 2 for the levels panel and 4 for the store.
    /// </summary>
    private int sceneCounter = 1,currentRegionClicked;

	/// <summary>
	/// Public and static, so its value is not tied to this instance: Start sets it to true and
	/// OnDestroy clears it.
	/// </summary>
	public static bool setSoundSprites;
    // miscelaneous
    public GameObject levelsPanel, quitPanel, menuPanel, storePanel, loadingPanel, logo, playButton, nextButton, previousButton, 
        missionLabel, levelsBG, storeBG, storeWeaponsPanel, storeMedicPanel;

    // levels
    public UIScrollView levelsScrollView;
    /// <summary>
    /// Each MissionsPanels element is reached through currentActiveMissionsPanel - 1, so panel
    /// number 1 is element 0. In each lock array, element a is compared with a+1 in
    /// lockLevelsMethod.
    /// </summary>
    public GameObject[] lockSpritesLevels01, lockSpritesLevels02, lockSpritesLevels03, MissionsPanels;
    private int levelCounter;
    private string levelToLoad;
    private bool mapIsOn=true;

    // settings
    public UISlider rotationSenstivitySlider;
    public GameObject map01On, map01Off, map02On, map02Off;
    /// <summary>
    /// A 1-based panel number, never 0, because every array access subtracts 1 from it.
    /// </summary>
    private int currentActiveMissionsPanel = 1;
    /// <summary>
    /// The isFromStage flags decide which scene callTheScene loads. isFromNextPreviousButtons tells
    /// levelmethod to keep the currentLevelClicked that nextMethod or previousMethod already set,
    /// instead of parsing a button name.
    /// </summary>
    private bool isFromStage01, isFromStage02, isFromStage03, isFromStage04, isFromStage05, isFromNextPreviousButtons;
    private int currentLevelClicked;
    public GameObject crossSettings;

    // store
    public GameObject[] weaponButtons;
    /// <summary>
    /// For each weapon, ownership activates element 0 and deactivates element 1, both in Start and
    /// in unlockWeapon, so each array needs at least two entries.
    /// </summary>
    public GameObject[] weapon01Labels, weapon02Labels, weapon03Labels, weapon04Labels;
    public UILabel pointsLabel;
    /// <summary>
    /// unity is the prefab that showAdsForPoints instantiates. buyGunPop is the popup shown for
    /// both weapon and medic kit purchases when points fall short.
    /// </summary>
    public GameObject unity, buyGunPop, buyCashPopup;

    void Awake()
    {
        // Points default to 0 on first launch, so the label and every later GetInt("Points") start
        // from a stored value.
        if (PlayerPrefs.HasKey("Points"))
        {
            pointsLabel.text = PlayerPrefs.GetInt("Points").ToString();
            PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points"));
        }
        else
        {
            pointsLabel.text = 0.ToString();
            PlayerPrefs.SetInt("Points", 0);
        }
        if (PlayerPrefs.HasKey("RotationSenstibity"))
        {
            // The stored sensitivity is ten times the slider value. The default of 2 shows as 0.2
            // on the slider, and rotationSenstivitySliderMethod multiplies by 10 again when
            // saving.
            rotationSenstivitySlider.value = PlayerPrefs.GetFloat("RotationSenstibity") / 10.0f;
        }else
        {
            PlayerPrefs.SetFloat("RotationSenstibity",2);
            rotationSenstivitySlider.value = PlayerPrefs.GetFloat("RotationSenstibity") / 10.0f;
        }
        // When returning from gameplay, an AudioListener is added to the SoundController object.
        // The static flag is then cleared so the listener is added only once per return.
        if (GameController.isFromGamePlay)
        {
            GameObject.Find("SoundController").AddComponent<AudioListener>();
            GameController.isFromGamePlay = false;;
        }
        GameObject.Find("SoundController").GetComponent<SoundController>().changeBGClipforMenus();
    }
    void Start () {
        //settings
        levelCounter=0;
        sceneCounter = 1;
        moveSettingsPanelDown = true;
        currentRegionClicked = 0;
        currentLevelClicked = 0;
		setSoundSprites=true;
        currentActiveMissionsPanel = 1;
        isFromStage01=isFromStage02=isFromStage03=isFromStage04 = isFromStage05 = isFromNextPreviousButtons=false;
        // Each stage's unlock count defaults to 1 and is otherwise rewritten unchanged. These
        // lines must run before lockLevelsMethod, which reads the same keys.
        PlayerPrefs.SetInt("unloackedLevelsStage01", (PlayerPrefs.HasKey("unloackedLevelsStage01") ? PlayerPrefs.GetInt("unloackedLevelsStage01") : 1));
        PlayerPrefs.SetInt("unloackedLevelsStage02", (PlayerPrefs.HasKey("unloackedLevelsStage02") ? PlayerPrefs.GetInt("unloackedLevelsStage02") : 1));
        PlayerPrefs.SetInt("unloackedLevelsStage03", (PlayerPrefs.HasKey("unloackedLevelsStage03") ? PlayerPrefs.GetInt("unloackedLevelsStage03") : 1));
        lockLevelsMethod();
        // MapOn 0 means the map is off. Any other value, or a missing key, counts as on and is
        // stored as 1. map01On is shown together with map02Off, and map01Off together with
        // map02On, the same layout that mapSettingMethod toggles.
        if (PlayerPrefs.HasKey("MapOn"))
        {
            if (PlayerPrefs.GetInt("MapOn") == 0)
            {
                map01On.SetActive(false);
                map01Off.SetActive(true);
                map02On.SetActive(true);
                map02Off.SetActive(false);
                mapIsOn = false;
                PlayerPrefs.SetInt("MapOn", 0);
            }else
            {
                map01On.SetActive(true);
                map01Off.SetActive(false);
                map02On.SetActive(false);
                map02Off.SetActive(true);
                mapIsOn = true;
                PlayerPrefs.SetInt("MapOn", 1);
            }
        }else
        {
            map01On.SetActive(true);
            map01Off.SetActive(false);
            map02On.SetActive(false);
            map02Off.SetActive(true);
            mapIsOn = true;
            PlayerPrefs.SetInt("MapOn", 1);
        }
        // An unlock value above 0 means the weapon is owned and its labels are swapped. A missing
        // key is seeded to 0. The three blocks below follow the same pattern for the other
        // weapons.
        if (PlayerPrefs.HasKey("unlockedRapture"))
        {
            PlayerPrefs.SetInt("unlockedRapture", PlayerPrefs.GetInt("unlockedRapture"));
            if (PlayerPrefs.GetInt("unlockedRapture") > 0)
            {
                weapon01Labels[0].gameObject.SetActive(true);
                weapon01Labels[1].gameObject.SetActive(false);
            }
        }
        else
            PlayerPrefs.SetInt("unlockedRapture", 0);
        if (PlayerPrefs.HasKey("unlockedM16"))
        {
            PlayerPrefs.SetInt("unlockedM16", PlayerPrefs.GetInt("unlockedM16"));
            if (PlayerPrefs.GetInt("unlockedM16") > 0)
            {
                weapon02Labels[0].gameObject.SetActive(true);
                weapon02Labels[1].gameObject.SetActive(false);
            }
        }else
            PlayerPrefs.SetInt("unlockedM16", 0);
        if (PlayerPrefs.HasKey("unlockedShotGun"))
        {
            PlayerPrefs.SetInt("unlockedShotGun", PlayerPrefs.GetInt("unlockedShotGun"));
            if (PlayerPrefs.GetInt("unlockedShotGun") > 0)
            {
                weapon03Labels[0].gameObject.SetActive(true);
                weapon03Labels[1].gameObject.SetActive(false);
            }
        }else
            PlayerPrefs.SetInt("unlockedShotGun", 0);
        if (PlayerPrefs.HasKey("unlockedGrenade"))
        {
            PlayerPrefs.SetInt("unlockedGrenade", PlayerPrefs.GetInt("unlockedGrenade"));
            if (PlayerPrefs.GetInt("unlockedGrenade") > 0)
            {
                weapon04Labels[0].gameObject.SetActive(true);
                weapon04Labels[1].gameObject.SetActive(false);
            }
        }else
            PlayerPrefs.SetInt("unlockedGrenade", 0);

        // The medic kit count starts at 0 on first launch. medicKitMethod adds to it.
        if (PlayerPrefs.HasKey("MedicKits"))
            PlayerPrefs.SetInt("MedicKits", PlayerPrefs.GetInt("MedicKits"));
        else
            PlayerPrefs.SetInt("MedicKits", 0);
	}
	// Update is called once per frame
	void Update () {
        // Escape acts as the back button for whichever screen sceneCounter names. Each case plays
        // the button sound before acting, and any other value does nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            switch (sceneCounter)
            {
                // On the main menu, Escape swaps the menu for the quit confirmation panel.
                // sceneCounter stays 1 until noMethon restores the menu.
                case 1:
                    GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
                    quitPanel.SetActive(true);
                    menuPanel.SetActive(false);
                break;
                case 2:
                    GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
                    backToMenuMethod();
                 break;
                case 3:
                    GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
                    backToLevels();
                break;


                //store 
                case 4:
                    GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
                    backToMenuFromStore();
                break;
            }
        }
    }

    // quit PopUp , Yes / No
    public void yesMethod()
    {
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonBulletSound();
        Application.Quit();
    }
    /// <summary>
    /// Declining to quit brings the menu back and resets sceneCounter, so the next Escape opens the
    /// quit panel again.
    /// </summary>
    public void noMethon()
    {
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonBulletSound();
        quitPanel.SetActive(false);
        menuPanel.SetActive(true);
        sceneCounter = 1;
    }
    // MENU 
    public void playMethod()
    {
        // sceneCounter changes at once, while the coroutine is still animating, so an Escape
        // pressed during the half-second transition already leads back to the menu.
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonBulletSound();
        StartCoroutine(waitaOnPlayButton());
        sceneCounter = 2;
    }
    /// <summary>
    /// The logo and play button tween away first. After 0.5 s the levels panel and the current
    /// missions panel are activated, which must happen before their tweens play forward.
    /// </summary>
    IEnumerator waitaOnPlayButton()
    {
        logo.GetComponent<TweenScale>().PlayForward();
        logo.GetComponent<TweenPosition>().PlayForward();
        playButton.GetComponent<TweenPosition>().PlayForward();
        playButton.GetComponent<TweenAlpha>().PlayForward();
        yield return new WaitForSeconds(0.5f);
        levelsPanel.SetActive(true);
        levelsPanel.GetComponent<TweenPosition>().PlayForward();
        levelsBG.GetComponent<TweenAlpha>().PlayForward();
        MissionsPanels[currentActiveMissionsPanel - 1].SetActive(true);
        MissionsPanels[currentActiveMissionsPanel - 1].GetComponent<TweenPosition>().PlayForward();
        missionLabel.GetComponent<TweenAlpha>().PlayForward();
    }
    public void backToMenuMethod()
    {
        sceneCounter = 1;
        StartCoroutine(waitaOnBackToMenuButton());
    }
    /// <summary>
    /// Plays the levels tweens in reverse and waits 1 s for them to finish before deactivating the
    /// panel and bringing the logo and play button back.
    /// </summary>
    IEnumerator waitaOnBackToMenuButton()
    {
        levelsPanel.GetComponent<TweenPosition>().PlayReverse();
        levelsBG.GetComponent<TweenAlpha>().PlayReverse();
        MissionsPanels[currentActiveMissionsPanel - 1].GetComponent<TweenPosition>().PlayReverse();
        yield return new WaitForSeconds(1.0f);
        levelsPanel.SetActive(false);
        MissionsPanels[currentActiveMissionsPanel - 1].SetActive(true);
        logo.GetComponent<TweenScale>().PlayReverse();
        logo.GetComponent<TweenPosition>().PlayReverse();
        playButton.GetComponent<TweenPosition>().PlayReverse();
        playButton.GetComponent<TweenAlpha>().PlayReverse();
    }
    // back to level from gameplay
    public void backToLevels()
    {
        sceneCounter = 2;
        StartCoroutine(waitOnBackToLevels());
    }
    /// <summary>
    /// Slides the missions panel out, waits 0.8 s for it to leave, then hides it and slides the
    /// levels panel back in.
    /// </summary>
    IEnumerator waitOnBackToLevels()
    {
        MissionsPanels[currentActiveMissionsPanel - 1].GetComponent<TweenPosition>().PlayReverse();
        yield return new WaitForSeconds(0.8f);
        MissionsPanels[currentActiveMissionsPanel - 1].SetActive(false);
        levelsPanel.SetActive(true);
        levelsPanel.GetComponent<TweenPosition>().PlayForward();
    }
    // settings
    public void settingMethod()
    {
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        // moveSettingsPanelDown chooses the direction. The forward coroutine sets it to false only
        // after its 0.5 s wait, while the reverse coroutine sets it back to true before its wait.
        if (moveSettingsPanelDown)
        {
            StartCoroutine(settingsMoveForward());
        }
        else
        {
            StartCoroutine(settingsMoveReverse());
        }
    }
    /// <summary>
    /// Clears the logo and play button out of the way first, then after 0.5 s activates the
    /// settings panel and plays its scale and alpha tweens.
    /// </summary>
    IEnumerator settingsMoveForward()
    {
        logo.GetComponent<TweenScale>().PlayForward();
        logo.GetComponent<TweenPosition>().PlayForward();
        playButton.GetComponent<TweenPosition>().PlayForward();
        yield return new WaitForSeconds(0.5f);
        settingsPanel.SetActive(true);
        settingsPanel.GetComponent<TweenScale>().PlayForward();
        settingsPanel.GetComponent<TweenAlpha>().PlayForward();
        moveSettingsPanelDown = false;
        playButton.GetComponent<TweenAlpha>().PlayForward();
           
    }
    /// <summary>
    /// Reverses the settings panel's tweens and waits 0.8 s for them before deactivating it and
    /// restoring the logo and play button.
    /// </summary>
    IEnumerator settingsMoveReverse()
    {
        settingsPanel.GetComponent<TweenScale>().PlayReverse();
        settingsPanel.GetComponent<TweenAlpha>().PlayReverse();
        moveSettingsPanelDown = true;
        yield return new WaitForSeconds(0.8f);
        settingsPanel.SetActive(false);
        logo.GetComponent<TweenScale>().PlayReverse();
        logo.GetComponent<TweenPosition>().PlayReverse();
        playButton.GetComponent<TweenPosition>().PlayReverse();
        playButton.GetComponent<TweenAlpha>().PlayReverse();
    }
    // more games button
    public void moreGamesMethod()
    {
        // Opens a fixed store page in the external browser through Application.OpenURL.
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Games+Studio");
           
    }
    // levels method // lock levels
    void lockLevelsMethod()
    {
        // A lock is hidden only when the stage's unlock count exceeds a+1. With a count of 3,
        // elements 0 and 1 are hidden and element 2 onward stay visible; with the default of 1,
        // every lock is visible.
        for (int a = 0; a < lockSpritesLevels01.Length; a++)
            lockSpritesLevels01[a].SetActive((PlayerPrefs.GetInt("unloackedLevelsStage01") > a+1) ? false : true);
        for (int b=0;b<lockSpritesLevels02.Length;b++)
            lockSpritesLevels02[b].SetActive((PlayerPrefs.GetInt("unloackedLevelsStage02") > b+1) ? false : true);
        for (int c = 0; c < lockSpritesLevels03.Length; c++)
            lockSpritesLevels03[c].SetActive((PlayerPrefs.GetInt("unloackedLevelsStage03") > c+1) ? false : true);
    }
    /// <summary>
    /// Selects which missions panel to show. A tapped button's name must parse as an integer panel
    /// number, or int.Parse throws. When the number differs from the current panel, the old panel
    /// slides out, and activeMissionsPanel slides the new one in after a delay.
    /// </summary>
    public void levelmethod()
    {
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        if (!isFromNextPreviousButtons)
        {
            currentLevelClicked = int.Parse(UIButton.current.name);
        }else
        {
            // The flag is consumed here, so the next ordinary tap parses its button name again.
            isFromNextPreviousButtons = false;
        }
        if (currentActiveMissionsPanel != currentLevelClicked)
        {
            MissionsPanels[currentActiveMissionsPanel-1].GetComponent<TweenPosition>().PlayReverse();
        }
        currentActiveMissionsPanel = currentLevelClicked;
        
        StartCoroutine(activeMissionsPanel());
    }
    /// <summary>
    /// The 0.8 s wait lets the previous panel finish sliding out before the new one slides in.
    /// </summary>
    IEnumerator activeMissionsPanel()
    {
        yield return new WaitForSeconds(0.8f);
        MissionsPanels[currentActiveMissionsPanel - 1].GetComponent<TweenPosition>().PlayForward();
    }
    /// <summary>
    /// The button name is the level number. It is accepted only if it does not exceed the stage's
    /// unlock count: with stage 1 at 2, buttons "1" and "2" start a level and "3" does nothing.
    /// </summary>
    public void levelMissionsMethod01()
    {
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        int level = int.Parse(UIButton.current.name);
        if (level <= PlayerPrefs.GetInt("unloackedLevelsStage01"))
        {
            PlayerPrefs.SetInt("currentLevel", level);
            isFromStage01 = true;
            // Only the chosen stage's isFromStage key is set to 1 and the other four are set to 0,
            // so the stored keys name exactly one stage.
            PlayerPrefs.SetInt("isFromStage01", 1);
            PlayerPrefs.SetInt("isFromStage02", 0);
            PlayerPrefs.SetInt("isFromStage03", 0);
            PlayerPrefs.SetInt("isFromStage04", 0);
            PlayerPrefs.SetInt("isFromStage05", 0);
            StartCoroutine(callTheScene());
        }
    }
    /// <summary>
    /// Same flow as levelMissionsMethod01, but checked against the stage 2 unlock count and marking
    /// stage 2.
    /// </summary>
    public void levelMissionsMethod02()
    {
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        int level = int.Parse(UIButton.current.name);
        if (level <= PlayerPrefs.GetInt("unloackedLevelsStage02"))
        {
            PlayerPrefs.SetInt("currentLevel", level);
            isFromStage02 = true;
            PlayerPrefs.SetInt("isFromStage01", 0);
            PlayerPrefs.SetInt("isFromStage02", 1);
            PlayerPrefs.SetInt("isFromStage03", 0);
            PlayerPrefs.SetInt("isFromStage04", 0);
            PlayerPrefs.SetInt("isFromStage05", 0);
            StartCoroutine(callTheScene());
        }
    }
    /// <summary>
    /// Same flow as levelMissionsMethod01 for stage 3.
    /// </summary>
    public void levelMissionsMethod03()
    {
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        int level = int.Parse(UIButton.current.name);
        if (level <= PlayerPrefs.GetInt("unloackedLevelsStage03"))
        {
            PlayerPrefs.SetInt("currentLevel", level);
            isFromStage03 = true;
            PlayerPrefs.SetInt("isFromStage01", 0);
            PlayerPrefs.SetInt("isFromStage02", 0);
            PlayerPrefs.SetInt("isFromStage03", 1);
            PlayerPrefs.SetInt("isFromStage04", 0);
            PlayerPrefs.SetInt("isFromStage05", 0);
            StartCoroutine(callTheScene());
        }
    }

    /// <summary>
    /// Same flow for stage 4, checked against the unloackedLevelsStage04 key.
    /// </summary>
    public void levelMissionsMethod04()
    {
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        int level = int.Parse(UIButton.current.name);
        if (level <= PlayerPrefs.GetInt("unloackedLevelsStage04"))
        {
            PlayerPrefs.SetInt("currentLevel", level);
            isFromStage04 = true;
            PlayerPrefs.SetInt("isFromStage01", 0);
            PlayerPrefs.SetInt("isFromStage02", 0);
            PlayerPrefs.SetInt("isFromStage03", 0);
            PlayerPrefs.SetInt("isFromStage04", 1);
            PlayerPrefs.SetInt("isFromStage05", 0);
            StartCoroutine(callTheScene());
        }
    }

    /// <summary>
    /// Same flow for stage 5, checked against the unloackedLevelsStage05 key.
    /// </summary>
    public void levelMissionsMethod05()
    {
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        int level = int.Parse(UIButton.current.name);
        if (level <= PlayerPrefs.GetInt("unloackedLevelsStage05"))
        {
            PlayerPrefs.SetInt("currentLevel", level);
            isFromStage05 = true;
            PlayerPrefs.SetInt("isFromStage01", 0);
            PlayerPrefs.SetInt("isFromStage02", 0);
            PlayerPrefs.SetInt("isFromStage03", 0);
            PlayerPrefs.SetInt("isFromStage04", 0);
            PlayerPrefs.SetInt("isFromStage05", 1);
            StartCoroutine(callTheScene());
        }
    }
    /// <summary>
    /// Slides the level screens out and waits 1 s, then swaps the menu for the loading panel before
    /// starting the load. The flags are tested in the order 01, 02, 03, so the first flag that is
    /// set chooses the scene: stage 1 loads GamePlayRegion02, stage 2 loads GamePlayRegion03 and
    /// stage 3 loads GamePlayRegion01.
    /// </summary>
    IEnumerator callTheScene()
    {
        levelsPanel.GetComponent<TweenPosition>().PlayReverse();
        levelsBG.GetComponent<TweenAlpha>().PlayReverse();
        MissionsPanels[currentActiveMissionsPanel - 1].GetComponent<TweenPosition>().PlayReverse();
        yield return new WaitForSeconds(1.0f);
        levelsPanel.SetActive(false);
        menuPanel.SetActive(false);
        loadingPanel.SetActive(true);
        if (isFromStage01)
            levelToLoad = "GamePlayRegion02";
        else if (isFromStage02)
            levelToLoad = "GamePlayRegion03";
        else if (isFromStage03)
            levelToLoad = "GamePlayRegion01";

        // Yielding the AsyncOperation keeps the coroutine suspended until the scene has loaded,
        // while the loading panel stays visible.
        AsyncOperation async = Application.LoadLevelAsync(levelToLoad);
        yield return async;
    }
    // next
    public void nextMethod()
    {
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonBulletSound();
        // The scroll view's three pages rest at target x of about -242, -725 and -1210, and each
        // check allows ±2 for float drift. From page 1, next springs to -725 and selects panel 2;
        // from page 2 it springs to -1210 and selects panel 3; on page 3 it does nothing.
        if (levelsScrollView.GetComponent<SpringPanel>().target.x <= -240 && levelsScrollView.GetComponent<SpringPanel>().target.x >= -244)
        {
            levelsScrollView.GetComponent<SpringPanel>().target.x = -725;
            // Enabling the SpringPanel makes it move the view toward the new target.
            levelsScrollView.GetComponent<SpringPanel>().enabled = true;
            isFromNextPreviousButtons = true;
            currentLevelClicked = 2;
            levelmethod();
        }
        else if (levelsScrollView.GetComponent<SpringPanel>().target.x <= -723 && levelsScrollView.GetComponent<SpringPanel>().target.x >= -727)
        {
            levelsScrollView.GetComponent<SpringPanel>().target.x = -1210;
            levelsScrollView.GetComponent<SpringPanel>().enabled = true;
            isFromNextPreviousButtons = true;
            currentLevelClicked = 3;
            levelmethod();
        }
    }
    // previous
    public void previousMethod()
    {
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonBulletSound();
        // Mirror of nextMethod: page 3 goes to page 2 (panel 2), and page 2 goes to -242 (panel
        // 1). On page 1 nothing happens.
        if (levelsScrollView.GetComponent<SpringPanel>().target.x <= -1208 && levelsScrollView.GetComponent<SpringPanel>().target.x >= -1212)
        {
            levelsScrollView.GetComponent<SpringPanel>().target.x = -725;
            levelsScrollView.GetComponent<SpringPanel>().enabled = true;
            currentLevelClicked = 2;
            isFromNextPreviousButtons = true;
            levelmethod();
        }
        else if (levelsScrollView.GetComponent<SpringPanel>().target.x <= -723 && levelsScrollView.GetComponent<SpringPanel>().target.x >= -727)
        {
            levelsScrollView.GetComponent<SpringPanel>().target.x = -242;
            levelsScrollView.GetComponent<SpringPanel>().enabled = true;
            currentLevelClicked = 1;
            isFromNextPreviousButtons = true;
            levelmethod();
        }
    }
    public void backToRegionMethod()
    {
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        // Moves the camera UI along x from 4000 to 2000 with a temporary tween.
        tweenPanel(4000.0f, 2000.0f);        
    }
    // slider unit update
    public void rotationSenstivitySliderMethod()
    {
        // Saves ten times the slider value: a slider value of 0.35 is stored as 3.5, and Awake
        // divides by 10 to restore it.
        PlayerPrefs.SetFloat("RotationSenstibity", rotationSenstivitySlider.value * 10.0f);
    }
    // tween Position
    void tweenPanel(float fromX,float toX)
    {
        // Adds a fresh TweenPosition that moves only along x (y and z stay 0) and plays it. The
        // component is destroyed after 1 s, so each call leaves no tween behind.
        cameraUI.AddComponent<TweenPosition>();
        cameraUI.GetComponent<TweenPosition>().from = new Vector3(fromX,0,0);
        cameraUI.GetComponent<TweenPosition>().to = new Vector3(toX,0, 0);
        cameraUI.GetComponent<TweenPosition>().PlayForward();
        Destroy(cameraUI.GetComponent<TweenPosition>(),1.0f);
    }
    // shorter version for the Tween method
    void tweenAlpha(GameObject tweenGameobject, float fromValue, float toValue,bool setActive)
    {
        // Adds a TweenAlpha from fromValue to toValue and plays it. One second later,
        // waitAndDeactivate removes the component and sets the object's active state to setActive.
        tweenGameobject.AddComponent<TweenAlpha>();
        tweenGameobject.GetComponent<TweenAlpha>().from = fromValue;
        tweenGameobject.GetComponent<TweenAlpha>().to = toValue;
        tweenGameobject.GetComponent<TweenAlpha>().PlayForward();
        StartCoroutine(waitAndDeactivate(tweenGameobject,setActive));
    }
    IEnumerator waitAndDeactivate(GameObject GO,bool setActive)
    {
        yield return new WaitForSeconds(1.0f);
        Destroy(GO.GetComponent<TweenAlpha>());
        GO.SetActive(setActive);
    }
    void OnDestroy()
    {
        // Clears the static flag that Start set, once this menu object is destroyed.
        setSoundSprites = false;
    }
    // setting map settings
    public void mapSettingMethod()
    {
        // Flips mapIsOn, swaps the four map sprites in the same pairs Start uses, and saves the
        // new state as 0 or 1 under MapOn.
        if (mapIsOn)
        {
            map01On.SetActive(false);
            map01Off.SetActive(true);
            map02On.SetActive(true);
            map02Off.SetActive(false);
            mapIsOn = false;
            PlayerPrefs.SetInt("MapOn", 0);
        }
        else
        {
            map01On.SetActive(true);
            map01Off.SetActive(false);
            map02On.SetActive(false);
            map02Off.SetActive(true);
            mapIsOn = true;
            PlayerPrefs.SetInt("MapOn", 1);
        }        
    }
      
    // more games method for settings
    public void moreGameMethod()
    {
        moreGamesMethod();
    }
    // rate us method for settings
    public void rateUsMethod()
    {
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        // Builds the store page address from the running app's bundle identifier, so it always
        // matches the installed app.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
    }
    // Store menthod
    public void storeButtonMethod()
    {
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonBulletSound();
        StartCoroutine(waitOnStoreButton());
        // sceneCounter is set before the coroutine finishes, so Escape during the store transition
        // already leads back to the menu.
        sceneCounter = 4;
    }
    IEnumerator waitOnStoreButton()
    {
        logo.GetComponent<TweenScale>().PlayForward();
        logo.GetComponent<TweenPosition>().PlayForward();
        playButton.GetComponent<TweenPosition>().PlayForward();
        playButton.GetComponent<TweenAlpha>().PlayForward();
        yield return new WaitForSeconds(0.5f);
        playButton.GetComponent<TweenAlpha>().PlayForward();
        storePanel.SetActive(true);
        // set the string values
        pointsLabel.text = PlayerPrefs.GetInt("Points").ToString();
	
        storeBG.GetComponent<TweenAlpha>().PlayForward();
        storeWeaponsPanel.GetComponent<TweenPosition>().PlayForward();
        storeMedicPanel.GetComponent<TweenPosition>().PlayForward();
    }
    public void backToMenuFromStore()
    {
        sceneCounter = 1;
        StartCoroutine(waitOnBackToMenu());
    }
    IEnumerator waitOnBackToMenu()
    {
        playButton.GetComponent<TweenAlpha>().PlayReverse();
        storeBG.GetComponent<TweenAlpha>().PlayReverse();
        storeWeaponsPanel.GetComponent<TweenPosition>().PlayReverse();
        // Setting the delay to 0 makes the medic panel reverse together with the weapons panel,
        // without waiting the delay it may have had when opening.
        storeMedicPanel.GetComponent<TweenPosition>().delay=0;
        storeMedicPanel.GetComponent<TweenPosition>().PlayReverse();
        yield return new WaitForSeconds(0.5f);
        playButton.GetComponent<TweenAlpha>().PlayReverse();
        storePanel.SetActive(false);
        logo.GetComponent<TweenScale>().PlayReverse();
        logo.GetComponent<TweenPosition>().PlayReverse();
        playButton.GetComponent<TweenPosition>().PlayReverse();
        playButton.GetComponent<TweenAlpha>().PlayReverse();
    }
    // WEAPONS method
    public void weaponsStoreMethod()
    {
        // The button name is the item id, 2 to 5 for weapons, and it is saved as currentItemToBuy
        // whether or not a purchase follows. Ids outside 2–5 and weapons already owned (flag 1 or
        // more) do nothing.
        int weaponToUnlock = int.Parse(UIButton.current.name);
        PlayerPrefs.SetInt("currentItemToBuy", weaponToUnlock);
        switch (weaponToUnlock)
        {
            // Rapture
            case 2:
                if (PlayerPrefs.GetInt("unlockedRapture") < 1)
                {
                    // Prices rise with the id: 5000, 10000, 15000 and 20000 points for ids 2 to 5.
                    // The text passed along is shown on the popup if points are short.
                    unlockWeapon(5000, weapon01Labels, "unlockedRapture", "Buy it for $ 1.99");
                }
            break;
            // Machine gun
            case 3:
                 if (PlayerPrefs.GetInt("unlockedM16") < 1)
                {
                    unlockWeapon(10000, weapon02Labels, "unlockedM16", "Buy it for $ 2.99");
                }
            break;
            // Shot gun
            case 4:
                if (PlayerPrefs.GetInt("unlockedShotGun") < 1)
                {
                    unlockWeapon(15000, weapon03Labels, "unlockedShotGun", "Buy it for $ 3.99");
                }
            break;
            // Grenade launcher
            case 5:
                if (PlayerPrefs.GetInt("unlockedGrenade") < 1)
                {
                    unlockWeapon(20000, weapon04Labels, "unlockedGrenade", "Buy it for $ 4.99");
                }
            break;
        }
    }
    /// <summary>
    /// With 12000 points, a 10000-point weapon leaves 2000. The label is refreshed, the unlock key
    /// becomes 1 and the labels swap. With too few points, the popup opens and its second child
    /// must hold a UILabel to receive textToBuy.
    /// </summary>
    void unlockWeapon(int weaponPrice,GameObject[] currentWeapon, string unlockedWeaponString,string textToBuy)
    {
        if (PlayerPrefs.GetInt("Points") >= weaponPrice)
        {
            PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") - weaponPrice);
            pointsLabel.text = PlayerPrefs.GetInt("Points").ToString();
            PlayerPrefs.SetInt(unlockedWeaponString, 1);
            currentWeapon[0].gameObject.SetActive(true);
            currentWeapon[1].gameObject.SetActive(false);
        }else
        {
            buyGunPop.gameObject.SetActive(true);
            buyGunPop.gameObject.transform.GetChild(1).GetComponent<UILabel>().text = textToBuy;
        }
    }
    //close buying  Popup
    public void closeBuyGunPopup()
    {
        buyGunPop.gameObject.SetActive(false);
    }
    void setWeaponLabels(GameObject weapon)
    {
        // GetComponentsInChildren includes the object's own Transform first, so children[0] is the
        // weapon itself and children[1] is its first descendant.
        Transform[] children = weapon.GetComponentsInChildren<Transform>();
        children[0].gameObject.SetActive(true);
        children[1].gameObject.SetActive(false);
    }
    // medicKitMethod
    public void medicKitMethod()
    {
        // Ids 6, 7 and 8 buy 1, 3 or 4 kits for 2500, 5000 or 10000 points. For example, 6000
        // points with id 7 gives 3 more kits and leaves 1000. Any other id does nothing.
        int kitToUnlock = int.Parse(UIButton.current.name);
        PlayerPrefs.SetInt("currentItemToBuy", kitToUnlock);
        switch (kitToUnlock)
        {
            // 1 medic kit
            case 6:
                if (PlayerPrefs.GetInt("Points") >= 2500)
                {
                    PlayerPrefs.SetInt("MedicKits", PlayerPrefs.GetInt("MedicKits") + 1);
                    PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") - 2500);
                    pointsLabel.text = PlayerPrefs.GetInt("Points").ToString();
                }
                else
                {
                    // Shortfalls reuse the weapon purchase popup, relabelled with this pack's
                    // price text.
                    buyGunPop.gameObject.SetActive(true);
                    buyGunPop.gameObject.transform.GetChild(1).GetComponent<UILabel>().text = "Buy it for $ 1.99";
                }
            break;
             // 3 medic kit
             case 7:
                if (PlayerPrefs.GetInt("Points") >= 5000)
                {
                    PlayerPrefs.SetInt("MedicKits", PlayerPrefs.GetInt("MedicKits") + 3);
                    PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") - 5000);
                    pointsLabel.text = PlayerPrefs.GetInt("Points").ToString();
                }
                else
                {
                    buyGunPop.gameObject.SetActive(true);
                    buyGunPop.gameObject.transform.GetChild(1).GetComponent<UILabel>().text = "Buy it for $ 2.99";
                }
                break;
             // 4 medic kit
             case 8:
                if (PlayerPrefs.GetInt("Points") >= 10000)
                {
                    PlayerPrefs.SetInt("MedicKits", PlayerPrefs.GetInt("MedicKits") + 4);
                    PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") - 10000);
                    pointsLabel.text = PlayerPrefs.GetInt("Points").ToString();
                }
                else
                {
                    buyGunPop.gameObject.SetActive(true);
                    buyGunPop.gameObject.transform.GetChild(1).GetComponent<UILabel>().text = "Buy it for $ 4.99";
                }
             break;
        }
    }

    public void showAdsForPoints()
    {
        // GivePoints is written before the prefab is instantiated, so the flag is already stored
        // when the new object starts.
        PlayerPrefs.SetInt("GivePoints", 1);
        Instantiate(unity);
    }

    public void showCashPopup()
    {
       // Only shows or hides the cash popup; no points or PlayerPrefs values change here or in
       // closeCashPopup.
       buyCashPopup.SetActive(true);
    }

    public void closeCashPopup()
    {
        buyCashPopup.SetActive(false);
    }
}
