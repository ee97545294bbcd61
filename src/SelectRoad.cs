/*
 * Runs a road-selection screen: the component's own object is tweened between four fixed positions
 * and rotations, one per road, while OnGUI draws navigation buttons, road descriptions and
 * purchase alerts. Awake loads textures and builds screen-scaled rectangles, and Start builds
 * styles, reads the saved road index and unlock bitmask, then tweens to the current road. Roads 1
 * to 3 unlock through a score or play-time threshold, or through a purchased bit in roadLock. The
 * purchase flow is driven by the static flags isPurchase and notInPur, which the purchase handlers
 * and the alert OK buttons set and reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelectRoad : MonoBehaviour {

    /// <summary>
    /// Sizes roadPos and roadRot; road indices wrap within 0..roadCount-1 when navigating.
    /// </summary>
    private const int roadCount = 4;

    /// <summary>
    /// While true, OnGUI skips swipes, navigation and the road description, so only the unlock
    /// button and the alerts can be drawn.
    /// </summary>
    public static bool isPurchase = false;

    /// <summary>
    /// The unlock button is drawn only while this is true; it goes false when a purchase starts and
    /// back to true on cancel or on an alert's OK.
    /// </summary>
    public static bool notInPur = true;

    /// <summary>
    /// Set each OnGUI pass by the switch on selectRoad; it picks whether the select button or the
    /// unlock button is shown at the shared rectangle.
    /// </summary>
    private bool isUnlocked = true;

    private int selectRoad;
    public GameObject playMusic;
    /// <summary>
    /// These inspector textures must be assigned before Awake, which reads their width and height
    /// to build the button rectangles.
    /// </summary>
    public Texture2D next;
    public Texture2D nextOn;
    public Texture2D prew;
    public Texture2D prewOn;
    public Texture2D backBtn;
    public Texture2D backBtnOn;
    public Texture2D roadDescBg;
    private Texture2D alertOkBtn;
    private Texture2D alertOkBtnOn;
    private Texture2D alertBg;

    private Texture2D selectBtn;
    private Texture2D selectBtnOn;
    private Texture2D unlockBtn;
    private Texture2D unlockBtnOn;

    private GUIStyle alertBtnStyle;
    private GUIStyle alertdesc;
    private GUIStyle selectBtnStyle;
    private GUIStyle prewBtnStyle;
    private GUIStyle nextBtnStyle;
    private GUIStyle backBtnStyle;
    private GUIStyle unlockBtnStyle;

    private Rect nextRect;
    private Rect prewRect;
    private Rect selectBtnRect;
    private Rect backBtnRect;
    private Rect unlockBtnRect;
    private Rect roadDescRect;
    private Rect roadDescTextRect;
    private Rect alertBgRect;
    private Rect alertOkBtnRect;
    private Rect alertTextRect;

    /// <summary>
    /// Best-score thresholds indexed by selectRoad - 1, so road 1 needs 30000, road 2 needs 50000
    /// and road 3 needs 150000.
    /// </summary>
    public static int[] highScore = { 30000, 50000, 150000, 450000 };
    /// <summary>
    /// Compared with Common.playTime / 3600 and indexed by selectRoad - 1, so road 1 needs a value
    /// of 80 or more.
    /// </summary>
    public static int[] miles = { 80, 200, 500, 18000 };

    /// <summary>
    /// Unscaled amount the alert text rectangle is raised and shortened by, multiplied by
    /// GUIConfig.scalingY when used.
    /// </summary>
    private float alertTextOffset = 30;
    private Font purchaseFont;
    /// <summary>
    /// Replaced in Awake by 28 for Chinese or 23 otherwise, then scaled by GUIConfig.scalingY in
    /// Start.
    /// </summary>
    private int rdDescFontSize = 26;
    private GUIStyle roaddesc;

    /// <summary>
    /// Target position and rotation for each road index, filled in Awake and passed to iTween
    /// whenever selectRoad changes.
    /// </summary>
    private Vector3[] roadPos = new Vector3[roadCount];

    private Vector3[] roadRot = new Vector3[roadCount];


    /// <summary>
    /// Screen size divided by an 800x1280 reference layout, used to scale the navigation and select
    /// button rectangles.
    /// </summary>
    float ratioX;
    float ratioY;

    /// <summary>
    /// Bitmask of purchased roads: bit 1 for road 1, bit 2 for road 2, bit 4 for road 3.
    /// </summary>
    int roadLock = 0;

    private DataHandler dataHandler;

    /// <summary>
    /// Fixes the language, loads textures and font, and builds every rectangle that does not depend
    /// on GUIConfig; Start relies on the textures loaded here.
    /// </summary>
    void Awake()
    {
        // Any system language other than Chinese is forced to English, so the font size below
        // takes one of only two values.
        if (!GUILanguage.sysLang.Equals(SystemLanguage.Chinese))
        {
            GUILanguage.sysLang = SystemLanguage.English;
            Debug.Log("switch to english!!!");
            GUILanguage.SwitchToEng();
        }
        dataHandler = new DataHandler();
        // On a 1600x2560 screen both ratios are 2, so a 100-pixel-wide texture gets a
        // 200-pixel-wide button.
        ratioX = Screen.width / 800f;
        ratioY = Screen.height / 1280f;
        
        if(GUILanguage.sysLang.Equals(SystemLanguage.Chinese))
            rdDescFontSize = 28;
        else
            rdDescFontSize = 23;

        // Indices here match selectRoad and the cases in OnGUI.
        roadPos[0] = new Vector3(-2789.355f, 38.02009f, 23.90836f);
        roadPos[1] = new Vector3(-2774.384f, 36.44896f, -20.43133f);
        roadPos[2] = new Vector3(-2836.365f, 26.60062f, -22.31377f);
        roadPos[3] = new Vector3(-2837.268f, 26.54948f, 27.66896f);

        roadRot[0] = new Vector3(42.9447f, 195.9195f, 0.2548832f);
        roadRot[1] = new Vector3(32.53759f, 212.2284f, 16.93096f);
        roadRot[2] = new Vector3(22.12675f, 136.8316f, -15.38356f);
        roadRot[3] = new Vector3(23.39032f, 162.5765f, 12.01508f);

        
        // Each load happens only when the field is still null, so a texture already present is
        // kept.
        if (alertBg == null)
        {
            alertBg = Resources.Load("Dashboard/alert_bg") as Texture2D;
        }
        if (alertOkBtn == null)
        {
            alertOkBtn = Resources.Load("Dashboard/alert_btn_ok") as Texture2D;
        }
        if (alertOkBtnOn == null)
        {
            alertOkBtnOn = Resources.Load("Dashboard/alert_btn_ok_on") as Texture2D;
        }
        if (purchaseFont == null)
        {
            purchaseFont = Resources.Load(GUILanguage.resourcePath + "Font/AFPEPSI_") as Font;
        }

        if (selectBtn == null) { selectBtn = Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_start") as Texture2D; }
        if (selectBtnOn == null) { selectBtnOn = Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_start_on") as Texture2D; }
        if (unlockBtn == null) { unlockBtn = Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_unlock") as Texture2D; }
        if (unlockBtnOn == null) { unlockBtnOn = Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_unlock_on") as Texture2D; }
        
        // Centred horizontally and placed at 1/1.2 of the screen height, about 83% of the way
        // down.
        selectBtnRect = new Rect((Screen.width - selectBtn.width * ratioX) / 2, Screen.height / 1.2f, selectBtn.width * ratioX, selectBtn.height * ratioY);
        // Rect is a struct, so this is an independent copy; both buttons share one spot and the
        // isUnlocked checks ensure only one of them is drawn.
        unlockBtnRect = selectBtnRect;

        // Aligned to the right edge by subtracting its scaled width; prewRect mirrors it at x = 0
        // at the same height.
        nextRect = new Rect(Screen.width - next.width * ratioX, Screen.height / 1.9f, next.width* ratioX, next.height* ratioY);
        prewRect = new Rect(0, Screen.height / 1.9f, prew.width* ratioX, prew.height* ratioY);

        roadDescRect = new Rect((Screen.width - roadDescBg.width * ratioX) * 0.5f, Screen.height / 9f, roadDescBg.width * ratioX, roadDescBg.height * ratioY);

        // Positioned by screen fractions rather than centred, so the text sits inside roadDescRect
        // with an inset.
        roadDescTextRect = new Rect(Screen.width / 4.5f, Screen.height / 7.5f, roadDescBg.width * ratioX, roadDescBg.height * ratioY);

        backBtnRect = new Rect(0, Screen.height / 95f, backBtn.width * ratioX, backBtn.height * ratioY);
    }

    /// <summary>
    /// Pointer positions at press and release, compared in OnGUI to detect horizontal swipes.
    /// </summary>
    private Vector2 first = new Vector2();
    private Vector2 second = new Vector2();
    /// <summary>
    /// Restores the saved road and unlock bitmask, builds button styles, alert layouts and price
    /// strings, then tweens to the restored road.
    /// </summary>
    void Start()
    {
        selectRoad = Common.gameRoad;


        // Loaded once here; afterwards only PurchaseSuccess changes it, by OR-ing in a bit.
        roadLock = dataHandler.LoadRoadLock();
        
        // Each style uses the normal texture at rest and the "On" texture while pressed.
        selectBtnStyle = new GUIStyle();
        selectBtnStyle.normal.background = selectBtn;
        selectBtnStyle.active.background = selectBtnOn;

        unlockBtnStyle = new GUIStyle();
        unlockBtnStyle.normal.background = unlockBtn;
        unlockBtnStyle.active.background = unlockBtnOn;

        backBtnStyle = new GUIStyle();
        backBtnStyle.normal.background = backBtn;
        backBtnStyle.active.background = backBtnOn;

        nextBtnStyle = new GUIStyle();
        nextBtnStyle.normal.background = next;
        nextBtnStyle.active.background = nextOn;

        prewBtnStyle = new GUIStyle();
        prewBtnStyle.normal.background = prew;
        prewBtnStyle.active.background = prewOn;

        alertBtnStyle = new GUIStyle();
        alertBtnStyle.normal.background = alertOkBtn;
        alertBtnStyle.active.background = alertOkBtnOn;

        alertdesc = new GUIStyle();
        alertdesc.font = purchaseFont;
        // Alert and alert-button layouts use GUIConfig scaling rather than ratioX/ratioY.
        alertdesc.fontSize = (int)(36 * GUIConfig.scalingY);
        alertdesc.normal.textColor = new Color(0.08f, 0.886f, 1, 1);
        alertdesc.alignment = TextAnchor.MiddleCenter;

        // Centred horizontally, with its top placed three quarters of the way down the centred
        // alert background.
        alertOkBtnRect = new Rect((Screen.width - GUIConfig.scalingX * alertOkBtn.width) / 2, (Screen.height - alertBg.height * GUIConfig.scalingY) / 2 + alertBg.height * GUIConfig.scalingY * 3 / 4, GUIConfig.scalingX * alertOkBtn.width, alertOkBtn.height * GUIConfig.scalingY);
        alertBgRect = new Rect((Screen.width - alertBg.width * GUIConfig.scalingX) / 2, (Screen.height - alertBg.height * GUIConfig.scalingY) / 2, alertBg.width * GUIConfig.scalingX, alertBg.height * GUIConfig.scalingY);
        // Same as alertBgRect but moved up and shortened by the scaled alertTextOffset, so the
        // text clears the OK button.
        alertTextRect = new Rect((Screen.width - alertBg.width * GUIConfig.scalingX) / 2, (Screen.height - alertBg.height * GUIConfig.scalingY) / 2 - alertTextOffset * GUIConfig.scalingY, alertBg.width * GUIConfig.scalingX, alertBg.height * GUIConfig.scalingY - alertTextOffset * GUIConfig.scalingY);


        roaddesc = new GUIStyle();
        roaddesc.font = Resources.Load(GUILanguage.resourcePath + "Font/AFPEPSI_") as Font;
        roaddesc.fontSize = (int)(rdDescFontSize * GUIConfig.scalingY);
        roaddesc.normal.textColor = new Color(0, 0.9098f, 0.9098f, 1);

        // Movement takes 1.5 seconds and rotation 1 second, the same pair used on every road
        // change.
        iTween.MoveTo(gameObject, roadPos[selectRoad], 1.5f);
        iTween.RotateTo(gameObject, roadRot[selectRoad], 1f);

        // Only three prices exist, for roads 1 to 3; road 0 needs no purchase, so price[i] belongs
        // to road i + 1.
        price[0] = "$" + Common.productsRoadPrice[0];
        price[1] = "$" + Common.productsRoadPrice[1];
        price[2] = "$" + Common.productsRoadPrice[2];
    }

    /// <summary>
    /// Set by the select button so no further input is taken while StartGame waits to load the
    /// level.
    /// </summary>
    bool isStart = false;

    float sTime;
    /// <summary>
    /// Handles the back key on Android and WP8, plus F12 on any platform, and returns to scene 0 as
    /// the back button does.
    /// </summary>
    void Update()
    {
        // && binds tighter than ||, so this reads (Android and Escape) or (WP8 and Escape) or F12.
        if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape) || Application.platform == RuntimePlatform.WP8Player && Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.F12)) 
        {
            if (!isStart)
            {
                if (Common.isMusic)
                    playMusic.SendMessage("PlayMusic", "homepage");
                // The road is remembered only if it is unlocked, so leaving from a locked road
                // keeps the previously saved road.
                if (selectRoad < roadCount && isUnlocked)
                {
                    Common.gameRoad = selectRoad;
                    dataHandler.saveCurrentRoad(selectRoad);
                }
                ScenesInit.initScene(0);
            }
        }
    }
    

    /// <summary>
    /// Filled in Start with a "$" prefix; displayed in the description of road selectRoad, taken as
    /// price[selectRoad - 1].
    /// </summary>
    private string[] price = new string[3];
    private static string curPurPrice = string.Empty;
    
    

    /// <summary>
    /// Alert flags; each set flag draws its own popup over the screen until its OK button clears
    /// it.
    /// </summary>
    bool showNetWorkAlert = false;
    bool showPurchaseFailedAlert = false;
    bool showPurchaseSuccessAlert = false;
    bool showWaitPurchaseAlert = false;

    /// <summary>
    /// Immediate-mode GUI run once per GUI event; it handles swipes and navigation, evaluates the
    /// unlock state of the shown road, and draws the unlock button and any alerts.
    /// </summary>
    public void OnGUI()
    {
        // Blocked once the game is starting or while a purchase is in progress.
        if (!isStart && !isPurchase)
        {
            if (Event.current.type == EventType.MouseDown)
            {
                first = Event.current.mousePosition;
            }
            // A release ends a swipe; e.g. press at x = 100 and release at x = 150 moves to the
            // next road, while a release at x = 110 (distance 10) does nothing.
            if (Event.current.type == EventType.MouseUp)
            {
                second = Event.current.mousePosition;

                if (second.x > first.x)
                {
                    if (Mathf.Abs(second.x - first.x) > 20)
                    {
                        // Wraps from the last road back to 0.
                        if (selectRoad == roadCount - 1)
                        {
                            selectRoad = 0;
                            iTween.MoveTo(gameObject, roadPos[selectRoad], 1.5f);
                            iTween.RotateTo(gameObject, roadRot[selectRoad], 1f);
                        }
                        else
                        {
                            selectRoad++;
                            iTween.MoveTo(gameObject, roadPos[selectRoad], 1.5f);
                            iTween.RotateTo(gameObject, roadRot[selectRoad], 1f);
                        }
                    }
                }
                if (second.x < first.x)
                {
                    if (Mathf.Abs(second.x - first.x) > 20)
                    {
                        // Wraps from road 0 to 3, the last index.
                        if (selectRoad == 0)
                        {
                            selectRoad = 3;
                            iTween.MoveTo(gameObject, roadPos[selectRoad], 1.5f);
                            iTween.RotateTo(gameObject, roadRot[selectRoad], 1f);
                        }
                        else
                        {
                            selectRoad--;
                            iTween.MoveTo(gameObject, roadPos[selectRoad], 1.5f);
                            iTween.RotateTo(gameObject, roadRot[selectRoad], 1f);
                        }
                    }
                }
                // Resets the start point so a later release without a new press is not taken as
                // another swipe.
                first = second;
            }
            // Leaves to scene 0 with the same save rule as the back key in Update.
            if (GUI.Button(backBtnRect, string.Empty, backBtnStyle))
            {
                if (Common.isMusic)
                    playMusic.SendMessage("PlayMusic", "homepage");
                if (selectRoad < roadCount && isUnlocked)
                {
                    Common.gameRoad = selectRoad;
                    dataHandler.saveCurrentRoad(selectRoad);
                }
                ScenesInit.initScene(0);
            }
            // Previous and next buttons follow the same wrap rules as swipes.
            if (GUI.Button(prewRect, string.Empty, prewBtnStyle))
            {
                if (selectRoad == 0)
                {
                    selectRoad = 3;
                    iTween.MoveTo(gameObject, roadPos[selectRoad], 1.5f);
                    iTween.RotateTo(gameObject, roadRot[selectRoad], 1f);
                }
                else
                {
                    selectRoad--;
                    iTween.MoveTo(gameObject, roadPos[selectRoad], 1.5f);
                    iTween.RotateTo(gameObject, roadRot[selectRoad], 1f);
                }
            }
            if (GUI.Button(nextRect, string.Empty, nextBtnStyle))
            {
                if (selectRoad == roadCount - 1)
                {
                    selectRoad = 0;
                    iTween.MoveTo(gameObject, roadPos[selectRoad], 1.5f);
                    iTween.RotateTo(gameObject, roadRot[selectRoad], 1f);
                }
                else
                {
                    selectRoad++;
                    iTween.MoveTo(gameObject, roadPos[selectRoad], 1.5f);
                    iTween.RotateTo(gameObject, roadRot[selectRoad], 1f);
                }
            }
            // Runs before the switch below, so it reads the isUnlocked left by the previous GUI
            // pass.
            if (isUnlocked)
            {
                if (GUI.Button(selectBtnRect, string.Empty, selectBtnStyle))
                {
                    // Saved before the coroutine starts, so the chosen road is recorded even
                    // though loading waits 2 seconds.
                    isStart = true;
                    Common.gameRoad = selectRoad;
                    dataHandler.saveCurrentRoad(selectRoad);
                    if (Common.isMusic)
                        playMusic.SendMessage("GameStart", "selectmoto");
                    StartCoroutine(StartGame());
                }
            }

            // Recomputes isUnlocked for the shown road and draws its description; road 0 is always
            // unlocked and has no description.
            switch(selectRoad) {
            case 0:
                isUnlocked = true;
                break;
            case 1:
                // Records the bit that PurchaseSuccess will OR into roadLock if this road is
                // bought.
                ItemsAndMessages.currentRoadlock = 1;
                GUI.DrawTexture(roadDescRect, roadDescBg);
                // Any one condition unlocks; e.g. play time 288000 gives 288000 / 3600 = 80, which
                // meets miles[0] even with a low score and no purchase.
                if (Common.highScore >= highScore[selectRoad - 1] || Common.playTime/3600.0f >= miles[selectRoad - 1] || (roadLock & 1) == 1)
                {
                    isUnlocked = true;
                    // Stored only once, when the network is reachable and the stored flag is still
                    // false; bool.Parse accepts only true/false text.
                    if (Dashboard.NetwokReachable() && !bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isRoad1Unlocked.ToString()).ToString()))
                    {
                        dataHandler.SaveIsRoad1Unlocked(true);
                        // Reports code 1 for a play-time unlock and code 2 for a purchased unlock;
                        // a score-only unlock is stored but not reported.
                        if (Common.playTime / 3600.0f >= miles[selectRoad - 1])
                            AndTrack.RoadsTrack(Common.productRoadID[selectRoad], 1);
                        else if ((roadLock & 1) == 1)
                            AndTrack.RoadsTrack(Common.productRoadID[selectRoad], 2);
                    }
                }
                else
                {
                    isUnlocked = false;
                }
                
                // Play time is shown with two decimals, e.g. 12.3456 prints as "12.35".
                GUI.Label(roadDescTextRect, GUILanguage.rdName[0] + "\n\n" + 
                    GUILanguage.unlockDesc + "\n" + 
                    GUILanguage.totalMileDesc + miles[0] + "\n" + 
                    GUILanguage.orDesc + " " + GUILanguage.bestScoreDesc + highScore[0] + "\n" + 
                    GUILanguage.orDesc + " " + GUILanguage.purchaseDesc + " " + price[0] + " " + GUILanguage.toUnlockDesc + "\n\n" + 
                    GUILanguage.currentStatusDesc + "\n" + 
                    GUILanguage.totalMileDesc + (Common.playTime / 3600.0f).ToString("0.00") + "\n" + 
                    GUILanguage.bestScoreDesc + Common.highScore
                , roaddesc);
                break;
            case 2:
                ItemsAndMessages.currentRoadlock = 2;
                GUI.DrawTexture(roadDescRect, roadDescBg);
                if (Common.highScore >= highScore[selectRoad - 1] || Common.playTime/3600.0f >= miles[selectRoad - 1] || (roadLock & 2) == 2)
                {
                    isUnlocked = true;
                    if (Dashboard.NetwokReachable() && !bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isRoad2Unlocked.ToString()).ToString()))
                    {
                        dataHandler.SaveIsRoad2Unlocked(true);
                        if (Common.playTime / 3600.0f >= miles[selectRoad - 1])
                            AndTrack.RoadsTrack(Common.productRoadID[selectRoad], 1);
                        else if ((roadLock & 2) == 2)
                            AndTrack.RoadsTrack(Common.productRoadID[selectRoad], 2);
                    }
                }
                else
                {
                    isUnlocked = false;
                }
                GUI.Label(roadDescTextRect, GUILanguage.rdName[1] + "\n\n" +
                    GUILanguage.unlockDesc + "\n" + 
                    GUILanguage.totalMileDesc + miles[1] + "\n" +
                    GUILanguage.orDesc + " " + GUILanguage.bestScoreDesc + highScore[1] + "\n" +
                    GUILanguage.orDesc + " " + GUILanguage.purchaseDesc + " " + price[1] + " " + GUILanguage.toUnlockDesc + "\n\n" +
                    GUILanguage.currentStatusDesc + "\n" +
                    GUILanguage.totalMileDesc + (Common.playTime / 3600.0f).ToString("0.00") + "\n" +
                    GUILanguage.bestScoreDesc + Common.highScore
                , roaddesc);
                break;
            case 3:
                // Road 3 uses bit 4, not 3, so each road keeps its own bit in roadLock.
                ItemsAndMessages.currentRoadlock = 4;
                GUI.DrawTexture(roadDescRect, roadDescBg);
                if (Common.highScore >= highScore[selectRoad - 1] || Common.playTime/3600.0f >= miles[selectRoad - 1] || (roadLock & 4) == 4)
                {
                    isUnlocked = true;
                    if (Dashboard.NetwokReachable() && !bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isRoad3Unlocked.ToString()).ToString()))
                    {
                        dataHandler.SaveIsRoad3Unlocked(true);
                        if (Common.playTime / 3600.0f >= miles[selectRoad - 1])
                            AndTrack.RoadsTrack(Common.productRoadID[selectRoad], 1);
                        else if ((roadLock & 4) == 4)
                            AndTrack.RoadsTrack(Common.productRoadID[selectRoad], 2);
                    }
                }
                else
                {
                    isUnlocked = false;
                }
                GUI.Label(roadDescTextRect, GUILanguage.rdName[2] + "\n\n" +
                    GUILanguage.unlockDesc + "\n" +
                    GUILanguage.totalMileDesc + miles[2] + "\n" +
                    GUILanguage.orDesc + " " + GUILanguage.bestScoreDesc + highScore[2] + "\n" +
                    GUILanguage.orDesc + " " + GUILanguage.purchaseDesc + " " + price[2] + " " + GUILanguage.toUnlockDesc + "\n\n" +
                    GUILanguage.currentStatusDesc + "\n" +
                    GUILanguage.totalMileDesc + (Common.playTime / 3600.0f).ToString("0.00") + "\n" +
                    GUILanguage.bestScoreDesc + Common.highScore
                , roaddesc);
                break;

            }
                
        }

        

        // Outside the guard above, so the button stays hidden during a purchase only because
        // notInPur is false then.
        if (!isUnlocked && notInPur)
        {
            if (GUI.Button(unlockBtnRect, string.Empty, unlockBtnStyle))
            {
                // Without a network connection no purchase starts and only the network alert is
                // raised.
                if (Dashboard.NetwokReachable())
                {
                    isPurchase = true;
                    notInPur = false;
                    // Product ID and description are indexed by road, while the price array is
                    // offset by one because road 0 has no price.
                    AndTrack.PurchaseClick(Common.productRoadID[selectRoad], Common.productRoadDesc[selectRoad], Common.productsRoadPrice[selectRoad - 1]);
                    ItemsAndMessages.currentPurchaseProdId = Common.productRoadID[selectRoad];
                }
                else
                    showNetWorkAlert = true;
            }

        }

        // Dismissing this alert also resets both purchase flags, so the unlock button comes back.
        if (showNetWorkAlert)
        {
            GUI.DrawTexture(alertBgRect,alertBg);
            GUI.Label(alertTextRect, GUILanguage.networkAlertDesc, alertdesc);
            if (GUI.Button(alertOkBtnRect, string.Empty, alertBtnStyle))
            {
                showNetWorkAlert = false;
                isPurchase = false;
                notInPur = true;
            }
        }

        // Its OK button ends the purchase state that PurchaseFailed left active.
        if (showPurchaseFailedAlert)
        {
            GUI.DrawTexture(alertBgRect, alertBg);
            GUI.Label(alertTextRect, GUILanguage.purFailDesc + "\n\n\n" + GUILanguage.retryDesc, alertdesc);
            if (GUI.Button(alertOkBtnRect, string.Empty, alertBtnStyle))
            {
                
                isPurchase = false;
                notInPur = true;
                showPurchaseFailedAlert = false;
                
            }
        }

        // The OK here, not PurchaseSuccess, clears isPurchase and brings the selection controls
        // back.
        if (showPurchaseSuccessAlert)
        {
            GUI.DrawTexture(alertBgRect, alertBg);
            GUI.Label(alertTextRect, GUILanguage.purSuccDesc + "\n\n\n" + GUILanguage.enjoyDesc, alertdesc);
            if (GUI.Button(alertOkBtnRect, string.Empty, alertBtnStyle))
            {
                isPurchase = false;
                notInPur = true;
                showPurchaseSuccessAlert = false;
            }
        }
        // The timer starts on the first pass that draws this alert, and firstTime stops it
        // restarting on later passes.
        if (showWaitPurchaseAlert)
        {
            if (firstTime)
            {
                sTime = Time.time;
                firstTime = false;
            }
            GUI.DrawTexture(alertBgRect, alertBg);
            GUI.Label(alertTextRect, GUILanguage.plsWaitDesc + "\n\n\n" + GUILanguage.purNtfDesc, alertdesc);
            // The OK button appears only after 30 seconds of display, so the alert cannot be
            // dismissed earlier.
            if ((Time.time - sTime) >= 30)
            {
                if (GUI.Button(alertOkBtnRect, string.Empty, alertBtnStyle))
                {
                    // Resetting firstTime makes the next showing start a fresh 30-second wait; the
                    // purchase flags are left unchanged.
                    showWaitPurchaseAlert = false;
                    firstTime = true;
                }
            }
        }

    }

    /// <summary>
    /// True until the wait alert records its start time.
    /// </summary>
    private bool firstTime = true;

    private bool priceNotUpdated = true;

    /// <summary>
    /// Applies a road requested through ItemsAndMessages and clears the request so it is used once;
    /// on first enable Start runs afterwards and replaces selectRoad with Common.gameRoad.
    /// </summary>
    private void OnEnable()
    {
        if (ItemsAndMessages.isSetSelectRd)
        {
            selectRoad = ItemsAndMessages.selectRd;
            ItemsAndMessages.isSetSelectRd = false;
            iTween.MoveTo(gameObject, roadPos[selectRoad], 1.5f);
            iTween.RotateTo(gameObject, roadRot[selectRoad], 1f);
        }
    }

    /// <summary>
    /// Marks the road as bought, saves the bitmask, swaps any other alert for the success alert and
    /// sends a Purchase tracking event with the string received.
    /// </summary>
    private void PurchaseSuccess(string str)
    {
        DataHandler dataHandler = new DataHandler();
        // E.g. roadLock 1 after buying road 1, then buying road 3 (bit 4) gives 1 | 4 = 5.
        roadLock = roadLock | ItemsAndMessages.currentRoadlock;
        dataHandler.SaveRoadLock(roadLock);
        
        showPurchaseFailedAlert = false;
        showWaitPurchaseAlert = false;
        showPurchaseSuccessAlert = true;

        // Both entries carry the same received string.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("productId", str);
        dic.Add("productType", str);
        UmengInterface.TrackEvent(UmengEvent.Purchase, dic);
    }

    /// <summary>
    /// Ends the purchase state directly without showing any alert.
    /// </summary>
    private void PurchaseCancel(string str)
    {
        isPurchase = false;
        notInPur = true;
        
    }

    /// <summary>
    /// Leaves isPurchase set, so the screen stays blocked until the failure alert's OK is pressed.
    /// </summary>
    private void PurchaseFailed(string str)
    {
        showPurchaseFailedAlert = true;
        showWaitPurchaseAlert = false;
        showPurchaseSuccessAlert = false;
    }

    /// <summary>
    /// Waits 2 seconds, stops the music, flips Common.gameIsStart, loads level 0 and sets
    /// ScenesInit.mode to 1.
    /// </summary>
    private IEnumerator StartGame()
    {
        yield return new WaitForSeconds(2);
        playMusic.SendMessage("CloseMusic");
        // A toggle rather than an assignment, so its result depends on the value it had before.
        Common.gameIsStart = !Common.gameIsStart;
        Application.LoadLevel(0);
        ScenesInit.mode = 1;
    }
}
