using UnityEngine;
using StartApp;

/// <summary>
/// Main-menu controller: Start lays out all rects once from the screen size, Update handles the
/// back key, and OnGUI draws either the menu or the settings panel each frame, never both in one
/// pass.
/// </summary>
public class StartScene : MonoBehaviour
{
    private Rect rectQuickStart;
    private Rect rectChooseLevel;
    private Rect rectSetting;
    private Rect rectExit;

    private Rect rectSound;
    private Rect rectMusic;
    private Rect rectLabelSound;
    private Rect rectLabelMusic;

    private float sizeW;
    private float sizeH;

    // use GUI 
    private GUIStyle gtButton;
    private GUIStyle gtLabel;

    // hien thi phan setting; true hien; false an
    private bool bSetting;

    // check sound
    public static bool bChooseSound = true;
    // check music
    public static bool bChooseMusic = true;

    /// <summary>
    /// Statics keep their values across scene loads, so the sound and music choices made here still
    /// hold in the "main" scene.
    /// </summary>
    public static bool bPlaySoundClicked = false;

    public Texture2D imageCheck, imageUnCheck;

    public Texture2D imageStart, imageOption, imageSetting, imageExit;

    // Use this for initialization
    void Start()
    {
        StartAppWrapper.addBanner(StartAppWrapper.BannerType.AUTOMATIC, StartAppWrapper.BannerPosition.BOTTOM);
        // init button no click
        bSetting = false;
        bPlaySoundClicked = false;

        // Get screen sizes
        sizeW = Screen.width / 2;
        // Screen sizes are ints, so both divisions truncate before reaching the floats, e.g. a
        // 1080x1920 screen gives sizeW 540 and sizeH 274.
        sizeH = Screen.height / 7;

        // Quick Start button
        rectQuickStart = new Rect(Screen.width / 2 - sizeW / 2, Screen.height / 7, sizeW, sizeH);

        // Choose Level button
        rectChooseLevel = new Rect(Screen.width / 2 - sizeW / 2, rectQuickStart.y + sizeH + sizeH / 3, sizeW, sizeH);

        // Setting button
        rectSetting = new Rect(Screen.width / 2 - sizeW / 2, rectChooseLevel.y + sizeH + sizeH / 3, sizeW, sizeH);

        // Exit button
        rectExit = new Rect(Screen.width / 2 - sizeW / 2, rectSetting.y + sizeH + sizeH / 3, sizeW, sizeH);
        
        // sound button
        rectSound = new Rect(Screen.width / 5, Screen.height / 2 - sizeH - sizeH / 3, sizeH, sizeH);

        // music button
        rectMusic = new Rect(Screen.width / 5, Screen.height / 2 + sizeH / 3, sizeH, sizeH);

        // The label starts one button width plus a third of sizeH right of the square toggle, so
        // the text never overlaps the checkbox.
        rectLabelSound = new Rect(rectSound.x + sizeH + sizeH / 3, rectSound.y, sizeW, sizeH);
        rectLabelMusic = new Rect(rectMusic.x + sizeH + sizeH / 3, rectMusic.y, sizeW, sizeH);

    }

    // Update is called once per frame
    void Update()
    {
        // event of other device

        // if enter esc or button back of another device
        // me is button back
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Every handled input sets this static flag so that code outside this class can play
            // the click sound; the menu itself never clears it after Start.
            bPlaySoundClicked = true;
            // if setting open => close setting not quit game - like browser 
            if (bSetting)
            {
                // With settings open, back only closes the panel; a second press then quits, much
                // like going back in a browser.
                bSetting = false;
            }
            else
            {
                // quit game
                Application.Quit();
            }
        }
    }
    // create button in here
    void OnGUI()
    {

        // sert font style
        gtButton = GUI.skin.GetStyle("button");
        // GetStyle returns the skin's shared "button" style, so these settings change every
        // GUI.Button drawn with the skin, not just this menu.
        gtButton.fontSize = 50;
        gtButton.normal.textColor = Color.white;
        gtButton.fixedWidth = sizeW;
        gtButton.fixedHeight = sizeH;
        gtButton.alignment = TextAnchor.MiddleCenter;
        gtButton.fontStyle = FontStyle.Bold;

        // show menu
        if (!bSetting)
        {
            // QUICK START button clicked
            if (GUI.Button(rectQuickStart, string.Empty))
            {
                // The banner is removed before loading the next scene; otherwise it would stay at
                // the bottom over the new scene.
                StartAppWrapper.removeBanner(StartAppWrapper.BannerPosition.BOTTOM);
                bPlaySoundClicked = true;

                // change scene from menu to main
                Application.LoadLevel("main");
            }

            // Choose Level button clicked
            if (GUI.Button(rectChooseLevel, string.Empty))
            {
                StartAppWrapper.removeBanner(StartAppWrapper.BannerPosition.BOTTOM);
                bPlaySoundClicked = true;

                // change scene from menu to help
                Application.LoadLevel("Help");
            }

            // Setting button clicked
            if (GUI.Button(rectSetting, string.Empty))
            {
                bPlaySoundClicked = true;
                // show button setting
                bSetting = true;
            }

            // Exit button clicked
            if (GUI.Button(rectExit, string.Empty))
            {
                bPlaySoundClicked = true;
                // quit game
                Application.Quit();
            }


            // image on de front of button
            // image of quick start
            GUI.DrawTexture(new Rect(rectQuickStart.x + 10, rectQuickStart.y + 10, rectQuickStart.width - 20, rectQuickStart.height - 20), imageStart);

            // image of choose level start
            GUI.DrawTexture(new Rect(rectChooseLevel.x + 10, rectChooseLevel.y + 10, rectChooseLevel.width - 20, rectChooseLevel.height - 20), imageOption);

            // image of setting
            GUI.DrawTexture(new Rect(rectSetting.x + 10, rectSetting.y + 10, rectSetting.width - 20, rectSetting.height - 20), imageSetting);

            // image of exit
            GUI.DrawTexture(new Rect(rectExit.x + 10, rectExit.y + 10, rectExit.width - 20, rectExit.height - 20), imageExit);
        }

        // show setting
        if (bSetting)
        {
            // The setting toggles are square buttons sizeH wide; this narrows the shared "button"
            // style, which is reset to sizeW at the top of every OnGUI call.
            gtButton.fixedWidth = sizeH;

            // sound button clicked 
            if (bChooseSound)
            {
                // play sound when click
                if (GUI.Button(rectSound, imageCheck))
                {
                    bPlaySoundClicked = true;
                    // Only one of the two buttons for each toggle is drawn in a frame, chosen by
                    // the current value, so one click flips it exactly once.
                    bChooseSound = !bChooseSound;
                }
            }
            else if (GUI.Button(rectSound, imageUnCheck))
            {
                bPlaySoundClicked = true;
                bChooseSound = !bChooseSound;
            }


            // music button clicked
            if (bChooseMusic)
            {
                // if click in here, that have a sound that make sure sound play
                if (GUI.Button(rectMusic, imageCheck))
                {
                    bPlaySoundClicked = true;
                    // sound button is uncheck => no play when exit this button
                    bChooseMusic = !bChooseMusic;
                }
            }
            // if click in here, because means update new value to memory;
            else if (GUI.Button(rectMusic, imageUnCheck))
            {
                bPlaySoundClicked = true;
                bChooseMusic = !bChooseMusic;

            }

            // the button of other button - now not display - just hide = show none -> it like a label
            gtLabel = GUI.skin.GetStyle("label");
            // Like the button style, this changes the skin's shared "label" style for all labels.
            gtLabel.fontSize = 50;
            gtLabel.normal.textColor = Color.white;
            gtLabel.fixedWidth = sizeW;
            gtLabel.fixedHeight = sizeH;
            gtLabel.alignment = TextAnchor.MiddleLeft;

            // label for sound
            GUI.Label(rectLabelSound, "SOUND");
            // label for music
            GUI.Label(rectLabelMusic, "MUSIC");

        }

    }
}
