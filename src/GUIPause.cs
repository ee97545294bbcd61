/*
 * Pause overlay drawn with immediate-mode GUI. Start lays out the button rectangles once from the
 * screen and texture sizes, then OnGUI draws the backdrop, title and five buttons every frame
 * while the component is enabled. Replay and menu both reload scene 0 with different
 * ScenesInit.mode values, resume disables the overlay and unpauses CameraScript, and sound and
 * vibration flip shared Common flags.
 */
using UnityEngine;

public class GUIPause : MonoBehaviour
{
    public Texture2D pauseBg;
    public Texture2D title;
    public Texture2D replayBtn;
    public Texture2D resumeBtn;
    public Texture2D menuBtn;
    public Texture2D soundBtn;
    public Texture2D soundOnBtn;
    public Texture2D vibrationBtn;
    public Texture2D vibrationOnBtn;
    public GUISkin pauseSkin;
    private Rect titleRect;
    private Rect replayRect;
    private Rect resumeRect;
    private Rect menuRect;
    private Rect soundRect;
    private Rect vibrationRect;
    private DataHandler dataHandler;

    void Start()
    {
        if (dataHandler == null)
        {
            dataHandler = new DataHandler();
        }
        titleRect = new Rect((Screen.width - title.width) / 2, Screen.height / 5, title.width, title.height);
        replayRect = new Rect(Screen.width / 11, Screen.height / 5 + replayBtn.height * 2, replayBtn.width, replayBtn.height);
        // Resume is placed relative to the button row: with replay 70 and resume 100 pixels tall,
        // 70*8/7 = 80, so it sits 100 - 80 - 5 = 15 pixels above the row.
        resumeRect = new Rect((Screen.width - replayBtn.width) / 2 - 20, Screen.height / 5 + replayBtn.height * 2 - (resumeBtn.height - replayBtn.height * 8 / 7) + 5, resumeBtn.width, resumeBtn.height);
        menuRect = new Rect((Screen.width - replayBtn.width) / 2 + resumeBtn.width - 20, Screen.height / 5 + replayBtn.height * 2, menuBtn.width, menuBtn.height);
        soundRect = new Rect(Screen.width / 11 + replayBtn.width / 3 + 10, Screen.height / 5 + replayBtn.height * 2 + resumeBtn.height, soundBtn.width, soundBtn.height);
        vibrationRect = new Rect(Screen.width / 11 + replayBtn.width * 3 / 2 + 10, Screen.height / 5 + replayBtn.height * 2 + resumeBtn.height, vibrationBtn.width, vibrationBtn.height);
    }

    void OnGUI()
    {
        GUI.skin = pauseSkin;
        // The backdrop is drawn at its own pixel size from the top-left corner and is not
        // stretched to the screen.
        GUI.DrawTexture(new Rect(0, 0, pauseBg.width, pauseBg.height), pauseBg);
        GUI.DrawTexture(titleRect, title);
        if (GUI.Button(replayRect, string.Empty, "replayBtn"))
        {
            Application.LoadLevel(0);
            ScenesInit.mode = 1;
        }
        if (GUI.Button(resumeRect, string.Empty, "resumeBtn"))
        {
            enabled = false;
            CameraScript.isPause = false;
        }
        if (GUI.Button(menuRect, string.Empty, "menuBtn"))
        {
            // Scene 0 is the first scene in the build settings; mode 0 makes it the home menu.
            Application.LoadLevel(0);
            ScenesInit.mode = 0;
        }
        if (GUI.Button(soundRect, string.Empty, "soundBtn"))
        {
            if (Common.isMusic)
            {
                // The saved value is the state after the toggle below: 0 when music was on and is
                // being turned off, 1 otherwise.
                dataHandler.saveMusicStatus(0);
            }
            else
            {
                dataHandler.saveMusicStatus(1);
            }
            Common.isMusic = !Common.isMusic;
        }
        if (GUI.Button(vibrationRect, string.Empty, "vibrateBtn"))
        {
            Common.isVibrat = !Common.isVibrat;
        }
        if (Common.isMusic)
        {
            // Custom styles 3 and 4 of pauseSkin must be the sound and vibrate button styles.
            // Their backgrounds are set after the buttons are drawn, so a toggle shows on the next
            // OnGUI pass.
            GUI.skin.customStyles[3].normal.background = soundBtn;
        }
        else
        {
            GUI.skin.customStyles[3].normal.background = soundOnBtn;
        }
        if (Common.isVibrat)
        {
            GUI.skin.customStyles[4].normal.background = vibrationBtn;
        }
        else
        {
            GUI.skin.customStyles[4].normal.background = vibrationOnBtn;
        }
    }
}
