/*
 * Drives a car selection screen. The camera tweens between five preset poses, one per car model,
 * while an immediate-mode GUI shows navigation, start, unlock and upgrade controls. Awake and
 * Start load textures, compute screen-scaled rectangles and read saved state (current car,
 * purchase bitmask, per-car upgrade levels) through DataHandler. CarUpdateInit must run after
 * Start's layout because the upgrade panel is placed from the description box. OnGUI works as a
 * state machine over isCarUpdate, isGemPurchase, isPurchase and the alert flags, which
 * PurchaseSuccess, PurchaseFailed, PurchaseCancel and Update's back key also flip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectMoto : MonoBehaviour {

	public GameObject playMusic;
	/// <summary>
	/// Car models by index 0..4. The same index selects the camera pose in motoCameraPos and
	/// motoCameraRot, the unlock threshold and the upgrade level, so these arrays must keep the
	/// same order and length.
	/// </summary>
	private GameObject[] motor = new GameObject[5];
	private GameObject portal;
	/// <summary>
	/// Camera position and Euler rotation for viewing each car. They are filled in Awake and handed
	/// to iTween whenever selectMotor changes.
	/// </summary>
	private Vector3[] motoCameraPos = new Vector3[5];
	private Vector3[] motoCameraRot = new Vector3[5];
	/// <summary>
	/// Unlock thresholds compared in OnGUI against Common.playTime / 3600. Car 1 checks miles[0],
	/// car 2 checks miles[1], and so on. miles.Length (5) also serves as the car count for
	/// wrap-around arithmetic.
	/// </summary>
	private int[] miles = new int[]{50, 150, 200, 300, 400};
	
	private float x = 0f;
	private float y = 0f;
	/// <summary>
	/// Product id of the last car purchase started from the unlock button.
	/// </summary>
	private string curPurProdId = "";
	
	/// <summary>
	/// Pointer positions at MouseDown and MouseUp, compared in OnGUI to detect horizontal swipes.
	/// </summary>
	private Vector2 first = new Vector2();
	private Vector2 second = new Vector2();
	private Touch touch = new Touch();
		
	public Texture2D next;											//cars browser btn
	public Texture2D nextOn;
	public Texture2D prew;
	public Texture2D prewOn;
	public Texture2D backBtn;										//back btn
	public Texture2D backBtnOn;
	public Texture2D motoDescBg;									//introduction background image
	
	private Texture2D alertOkBtn;									//ok btn,generic
	private Texture2D alertOkBtnOn;
	private Texture2D alertBg;										//alert dialog background image, generic
	private Texture2D selectBtn;									//continue game btn, 1st car just appear "start" btn
	private Texture2D selectBtnOn;
	private Texture2D unlockBtn;									//unlock car btn
	private Texture2D unlockBtnOn;
	
	private Texture2D carUpdateBg;									//car update background image
	private Texture2D carUpdateBtn;
	private Texture2D carUpdateBtnOn;
	private Texture2D carUpdateGemUsedBtn;
	private Texture2D carUpdateGemUsedBtnOn;
	private Texture2D carUpdateGemCountBg;
	private Texture2D carUpdateGemIcon;
	private Texture2D carUpdateCloseBtn;
	private Texture2D carUpdateCloseBtnOn;
	private Texture2D carUpdateShowOn;
	private Texture2D carUpdateShowOff;
	
	private Texture2D gemPurchaseBg;								//purchase gem background image
	private Texture2D gemPurchaseBtn;
	private Texture2D gemPurchasePressBtn;
	private Texture2D gemPurchase1Icon;
	private Texture2D gemPurchase2Icon;
	private Texture2D gemPurchase3Icon;
	private Texture2D gemPurchase4Icon;
	private Texture2D gemPurchaseCloseBtn;
	private Texture2D gemPurchaseClosePressBtn;
	
	//style	
	private GUIStyle alertBtnStyle;
	private GUIStyle motodesc;
	private GUIStyle alertdesc;
	private GUIStyle selectBtnStyle;
	private GUIStyle prewBtnStyle;
	private GUIStyle nextBtnStyle;
	private GUIStyle backBtnStyle;
	private GUIStyle unlockBtnStyle;
	private GUIStyle carUpdateBtnStyle;
	private GUIStyle carUpdateGemUsedBtnStyle;
	private GUIStyle carUpdateGemCountStyle;
	private GUIStyle carUpdateCloseBtnStyle;
	private GUIStyle carUpdateGemUsedCountStyle;
	private GUIStyle gemPurchaseCloseBtnStyle;
	private GUIStyle gemPurchaseBtnStyle;
	private GUIStyle gemPurchaseGoodsCountStyle;
	
	//position
	private Rect nextRect;
	private Rect prewRect;
	private Rect selectBtnRect;
	private Rect backBtnRect;
	private Rect lockBtnRect;
	private Rect unlockBtnRect;
	private Rect motoDescBgRect;
	private Rect motoDescTextRect;
	private Rect alertBgRect;
	private Rect alertOkBtnRect;
	private Rect alertTextRect;
	private Rect carUpdateBgRect;
	private Rect carUpdateBtnRect;
	private Rect carUpdateGemUsedBtnRect;
	private Rect carUpdateGemCountBgRect;
	private Rect carUpdateGemIconRect;
	private Rect carUpdateGemIcon2Rect;
	private Rect carUpdateGemCountRect;
	private Rect carUpdateGemUsedCountRect;
	private Rect carUpdateTitleRect;
	private Rect carUpdateCloseBtnRect;
	private Rect carUpdateShowRect1;
	private Rect carUpdateShowRect2;
	private Rect carUpdateShowRect3;
	private Rect carUpdateShowRect4;
	private Rect carUpdateShowRect5;
	private Rect gemPurchaseBgRect;
	private Rect gemPurchase1IconRect;
	private Rect gemPurchase1BtnRect;
	private Rect gemPurchase2IconRect;
	private Rect gemPurchase2BtnRect;
	private Rect gemPurchase3IconRect;
	private Rect gemPurchase3BtnRect;
	private Rect gemPurchase4IconRect;
	private Rect gemPurchase4BtnRect;
	private Rect gemPurchase1LabelRect;
	private Rect gemPurchase2LabelRect;
	private Rect gemPurchase3LabelRect;
	private Rect gemPurchase4LabelRect;
	private Rect gemPurchaseCloseBtnRect;
	
	//size
	private float ratioX;											//for button
	/// <summary>
	/// Ratios against an 800x1280 reference screen. A 1080x1920 screen gives ratioX 1.35 and ratioY
	/// 1.5, and button textures are multiplied by these so they keep their share of the screen.
	/// </summary>
	private float ratioY;										
	
	//other
	private bool isStart = false;
	/// <summary>
	/// isStart latches once a start button is pressed and hides every control in the main block
	/// while StartGame waits. firstTime lets the wait alert record its start time only on its first
	/// frame.
	/// </summary>
	private bool firstTime = true;
	/// <summary>
	/// Recomputed in OnGUI for the selected car. It decides between the start/upgrade buttons and
	/// the unlock button, and whether leaving the scene saves the car as current.
	/// </summary>
	private bool isUnlocked = true;
	/// <summary>
	/// These two flags swap with each other: running short of gems in the upgrade panel opens the
	/// store, and closing the store, pressing back in it or any gem purchase result reopens the
	/// upgrade panel.
	/// </summary>
	private bool isCarUpdate = false;
	private bool isGemPurchase = false;
	
	/// <summary>
	/// Time.time reference shared by the wait alert's 30 second lockout and the gem failure alert's
	/// 2.5 second auto-close.
	/// </summary>
	private float sTime;
	private bool isMoving = false;
	private DataHandler dataHandler;
	private int selectMotor;
	/// <summary>
	/// Bitmask of cars unlocked by purchase: 1 for car 1, 2 for car 2, 4 for car 3, 8 for car 4.
	/// This matches the ItemsAndMessages.currentCarlock value set per car in OnGUI.
	/// </summary>
	private int carLock;
	private string currentCarUpdatePercent = "";
	/// <summary>
	/// Gem cost of the next upgrade for the selected car, picked in OnGUI from the car's level. A
	/// value of 0 means fully upgraded.
	/// </summary>
	private int currentGemUpdateCount;
	private int currentCarUpdateLevel;
	
	/// <summary>
	/// Upgrade level per car, 0 to 5. Start overwrites these defaults with each index the saved
	/// comma-separated string provides.
	/// </summary>
	private int[] carUpdateLevel = new int[]{1,2,0,5,4};
	/// <summary>
	/// Gem cost of the next upgrade, indexed by the current level. A car at level 2 pays
	/// carUpdateGemUsedCount[2] = 3 gems to reach level 3; at level 5 no entry is read and the buy
	/// button is hidden.
	/// </summary>
	private int[] carUpdateGemUsedCount = new int[]{1,2,3,4,5};			//1st gemused car update show 1 ,then 2,3,4,5
	/// <summary>
	/// Bonus suffix in the description. Level n shows "+" followed by carUpdatePercentCount[n-1]
	/// and "%", so level 3 shows "+3%"; level 0 shows nothing.
	/// </summary>
	private int[] carUpdatePercentCount = new int[]{1,2,3,4,5};
	/// <summary>
	/// Display prices for cars 1..4, built in Start with a leading dollar sign.
	/// </summary>
	private string[] price = new string[4];
	/// <summary>
	/// Public static, so one value is shared across instances. It is false while a purchase flow
	/// runs, which hides the car unlock button until an alert's OK or PurchaseCancel sets it back
	/// to true.
	/// </summary>
	public static bool notInPur = true;							//generic purchase resposibility

	//purchase
	public static bool isPurchase = false;               //Purchase alert
	/// <summary>
	/// Alert flags drawn at the end of OnGUI. Unlike the main controls, they still draw while
	/// isPurchase is true.
	/// </summary>
	private bool showNetWorkAlert = false;               //net work alert
	private bool showPurchaseFailedAlert = false;        //purchase result alert
	private bool showPurchaseSuccessAlert = false;
	private bool showWaitPurchaseAlert = false;
	public static bool showGemPurchaseFailedAlert = false;
	public static bool showGemPurchaseSuccessAlert = false;
	
	//font
	private Font purchaseFont;
	private Font carUpdateGemCountFont;
		
	//alert text size
	private float alertTextOffset = 30f;
	/// <summary>
	/// Description font size before scaling by GUIConfig.scalingY. Awake picks 26 for a Chinese
	/// system language and 23 otherwise.
	/// </summary>
	private int motoDescFontSize = 26;
	
	/// <summary>
	/// Runs before Start. It creates the data handler, calls GUIConfig.GetGUIConfig, computes the
	/// button ratios, finds the five car objects by name and the portal effect by tag, sets the
	/// camera poses and loads the textures shared by the alerts and the start/unlock buttons.
	/// </summary>
	void Awake () {
		dataHandler = new DataHandler();
		GUIConfig.GetGUIConfig();
		ratioX = Screen.width / 800f;								//get ratio
		ratioY = Screen.height / 1280f;
		if (GUILanguage.sysLang.Equals(SystemLanguage.Chinese)) {	//get font size,to prevent switch between sd and hd model
			motoDescFontSize = 26;
		} else {
			motoDescFontSize = 23;
		}
		
		// GameObject.Find returns null when no active object has the name, and the later
		// motor[selectMotor].transform access then throws. These names must therefore match
		// objects in the scene.
		motor[0] = GameObject.Find("BMWZ4Mdl");												//get 5 cars and camera position
		motor[1] = GameObject.Find("FerrariMdl");
		motor[2] = GameObject.Find("LambMdl");
		motor[3] = GameObject.Find("BMWI8Mdl");
		motor[4] = GameObject.Find("TractorMdl");
		// The portal marks the selected car. It is hidden, moved to the new car's position and
		// shown again on each change.
		portal = GameObject.FindGameObjectWithTag("PorEff");
		
		// Pose i frames motor[i]. All poses share the same height and pitch; only the position
		// around the cars and the yaw differ.
		motoCameraPos[0] = new Vector3(2752.669f,28.92628f,11.50749f);
		motoCameraRot[0] = new Vector3(35.38556f,102.3f,0);
		motoCameraPos[1] = new Vector3(2793.856f,28.92628f,48.31605f);
		motoCameraRot[1] = new Vector3(35.38556f,171.679f,0);
		motoCameraPos[2] = new Vector3(2842.208f,28.92628f,22.3624f);
		motoCameraRot[2] = new Vector3(35.38556f,241.2884f,0);
		motoCameraPos[3] = new Vector3(2833.895f,28.92628f,-33.55176f);
		motoCameraRot[3] = new Vector3(35.38556f,314.5542f,0);
		motoCameraPos[4] = new Vector3(2777.87f,28.92628f,-42.6045f);
		motoCameraRot[4] = new Vector3(35.38556f,387.4612f,0);
		
		//share part
		if (alertBg == null) {
			// These fields start null, so each load runs once here. Resources.Load returns null
			// for a missing asset, and the 'as' cast also yields null for a different type; either
			// would fail later when a width or height is read.
			alertBg = Resources.Load("Dashboard/alert_bg") as Texture2D;
		}
		
		if (alertOkBtn == null) {
			alertOkBtn = Resources.Load("Dashboard/alert_btn_ok") as Texture2D;
		}
		
		if (alertOkBtnOn == null) {
			alertOkBtnOn = Resources.Load("Dashboard/alert_btn_ok_on") as Texture2D;
		}
		
		if (purchaseFont == null) {
			// Paths prefixed with GUILanguage.resourcePath select language-specific assets; the
			// other paths are shared.
			purchaseFont = Resources.Load(GUILanguage.resourcePath + "Font/AFPEPSI_") as Font;
		}
		
		if (selectBtn == null)
		{
			selectBtn =	Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_start") as Texture2D;
		}
		
		if(selectBtnOn == null)
		{
			selectBtnOn = Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_start_on") as Texture2D;
		}
		
		if(unlockBtn == null)
		{
			unlockBtn = Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_unlock") as Texture2D;
		}
		
		if(unlockBtnOn == null)
		{
			unlockBtnOn = Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_unlock_on") as Texture2D;
		}
	}
	
	/// <summary>
	/// Loads the upgrade panel and gem store textures, computes their rectangles and builds their
	/// styles. It must run after Start sets motoDescBgRect, because carUpdateBgRect is placed from
	/// motoDescBgRect.y and the description background's height.
	/// </summary>
	void CarUpdateInit()
	{
		if (carUpdateGemCountFont == null) {
			carUpdateGemCountFont = Resources.Load("Font/fzy4jw") as Font;
		}
		
		if (carUpdateBg == null) {
			carUpdateBg = Resources.Load("SaveMe/saveme_bg") as Texture2D;
		}
		if (carUpdateBtn == null) {
			carUpdateBtn = Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_upgrade") as Texture2D;
		}
		if (carUpdateBtnOn == null) {
			carUpdateBtnOn = Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_upgrade_on") as Texture2D;
		}
		if (carUpdateGemUsedBtn == null) {
			carUpdateGemUsedBtn = Resources.Load("BuyScreen/buy_btn_buy") as Texture2D;
		}
		if (carUpdateGemUsedBtnOn == null) {
			carUpdateGemUsedBtnOn = Resources.Load("BuyScreen/buy_btn_buy_on") 	as Texture2D;
		}
		if (carUpdateGemCountBg == null) {
			carUpdateGemCountBg = Resources.Load("SaveMe/saveme_dikuang") as Texture2D;
		}
		if (carUpdateGemIcon == null) {
			carUpdateGemIcon = Resources.Load("SaveMe/store_ico_gems") as Texture2D;
		}
		if (carUpdateCloseBtn == null) {
			carUpdateCloseBtn = Resources.Load("HomePage/homepage_btn_close") as Texture2D;
		}
		if (carUpdateCloseBtnOn == null) {
			carUpdateCloseBtnOn = Resources.Load("HomePage/homepage_btn_close_on") as Texture2D;
		}
		if (carUpdateShowOn == null) {
			carUpdateShowOn = Resources.Load("CarUpdate/upgrade_show_on") as Texture2D;
		}
		if (carUpdateShowOff == null) {
			carUpdateShowOff = Resources.Load("CarUpdate/upgrade_show_off") as Texture2D;
		}
		
		if (gemPurchaseBg == null) {
			gemPurchaseBg = Resources.Load("BuyScreen/buy_bg") as Texture2D;
		}
		if (gemPurchaseBtn == null) {
			gemPurchaseBtn = Resources.Load("BuyScreen/buy_btn_buy") as Texture2D;
		}
		if (gemPurchasePressBtn == null) {
			gemPurchasePressBtn = Resources.Load("BuyScreen/buy_btn_buy_on") as Texture2D;
		}
		if (gemPurchaseCloseBtn == null) {
			gemPurchaseCloseBtn = Resources.Load("HomePage/homepage_btn_close") as Texture2D;
		}
		if (gemPurchaseClosePressBtn == null) {
			gemPurchaseClosePressBtn = Resources.Load("HomePage/homepage_btn_close_on") as Texture2D;
		}
		if (gemPurchase1Icon == null) {
			gemPurchase1Icon = Resources.Load("BuyScreen/buy_gem_10") as Texture2D;
		}
		if (gemPurchase2Icon == null) {
			gemPurchase2Icon = Resources.Load("BuyScreen/buy_gem_25") as Texture2D;
		}
		if (gemPurchase3Icon == null) {
			gemPurchase3Icon = Resources.Load("BuyScreen/buy_gem_75") as Texture2D;
		}
		if (gemPurchase4Icon == null) {
			gemPurchase4Icon = Resources.Load("BuyScreen/buy_gem_500") as Texture2D;
		}
		
		// The panel is centered horizontally, and its top sits 10% below the bottom of the
		// description box. With the box top at 200 and a scaled height of 500, y is 700 * 1.1 =
		// 770.
		carUpdateBgRect = new Rect((Screen.width - carUpdateBg.width * GUIConfig.scalingX) / 2f, (motoDescBgRect.y+motoDescBg.height*ratioY)*1.1f, carUpdateBg.width * GUIConfig.scalingX, carUpdateBg.height * GUIConfig.scalingY);
		carUpdateBtnRect = new Rect((Screen.width - carUpdateBtn.width * ratioX) / 10f * 1f, Screen.height / 1.2f, carUpdateBtn.width * ratioX, carUpdateBtn.height * ratioY);
		// Vertical positions inside the panel are multiples of its top y: 1.05 for the gem
		// counter, 1.25 for the level lamps and 1.4 for the buy button. They therefore shift with
		// where the panel starts.
		carUpdateGemUsedBtnRect = new Rect((Screen.width - carUpdateGemUsedBtn.width * GUIConfig.scalingX) / 2f, carUpdateBgRect.y*1.4f, carUpdateGemUsedBtn.width * GUIConfig.scalingX, carUpdateGemUsedBtn.height * GUIConfig.scalingY);
		carUpdateGemCountBgRect = new Rect((Screen.width-carUpdateBg.width * GUIConfig.scalingX)/2f, carUpdateBgRect.y*1.05f,carUpdateGemCountBg.width * GUIConfig.scalingX, carUpdateGemCountBg.height * GUIConfig.scalingY);
		// Icons are centered vertically in their background by adding half the difference between
		// the two scaled heights.
		carUpdateGemIconRect = new Rect((Screen.width-carUpdateBg.width * GUIConfig.scalingX)/2f + 15 * GUIConfig.scalingX,carUpdateGemCountBgRect.y+(carUpdateGemCountBg.height*GUIConfig.scalingY-carUpdateGemIcon.height*GUIConfig.scalingY)*0.5f,carUpdateGemIcon.width*GUIConfig.scalingX,carUpdateGemIcon.height*GUIConfig.scalingY);
		carUpdateGemIcon2Rect = new Rect((Screen.width-carUpdateGemUsedBtn.width * GUIConfig.scalingX)/2f + 30 * GUIConfig.scalingX,carUpdateGemUsedBtnRect.y+(carUpdateGemUsedBtn.height*GUIConfig.scalingY-carUpdateGemIcon.height*GUIConfig.scalingY)*0.5f,carUpdateGemIcon.width*GUIConfig.scalingX,carUpdateGemIcon.height*GUIConfig.scalingY);
		carUpdateGemCountRect = new Rect((Screen.width-carUpdateBg.width * GUIConfig.scalingX)/2f + carUpdateGemIconRect.x/3*2f,carUpdateGemCountBgRect.y,100*GUIConfig.scalingX,carUpdateGemCountBg.height*GUIConfig.scalingY);
		carUpdateGemUsedCountRect = new Rect((Screen.width-carUpdateGemUsedBtn.width * GUIConfig.scalingX)/2f + 80 * GUIConfig.scalingX,carUpdateGemUsedBtnRect.y,100*GUIConfig.scalingX,carUpdateGemUsedBtn.height*GUIConfig.scalingY);
		// Placing the close button at panel right edge minus half its width, and panel top minus
		// half its height, centers it on the panel's top-right corner.
		carUpdateCloseBtnRect = new Rect(carUpdateBgRect.x + carUpdateBg.width * GUIConfig.scalingX - carUpdateCloseBtn.width * ratioX * 0.5f,carUpdateBgRect.y - carUpdateCloseBtn.height * ratioY * 0.5f,carUpdateCloseBtn.width * ratioX,carUpdateCloseBtn.height * ratioY);
		// Five level lamps of equal width sit side by side. The third is centered on the screen
		// and the others are offset by one or two lamp widths.
		carUpdateShowRect1 = new Rect((Screen.width-carUpdateShowOn.width * GUIConfig.scalingX)/2f - carUpdateShowOn.width * GUIConfig.scalingX *2,carUpdateBgRect.y*1.25f,carUpdateShowOn.width * GUIConfig.scalingX,carUpdateShowOn.height * GUIConfig.scalingY);
		carUpdateShowRect2 = new Rect((Screen.width-carUpdateShowOn.width * GUIConfig.scalingX)/2f - carUpdateShowOn.width * GUIConfig.scalingX,carUpdateBgRect.y*1.25f,carUpdateShowOn.width * GUIConfig.scalingX,carUpdateShowOn.height * GUIConfig.scalingY);
		carUpdateShowRect3 = new Rect((Screen.width-carUpdateShowOn.width * GUIConfig.scalingX)/2f,carUpdateBgRect.y*1.25f,carUpdateShowOn.width * GUIConfig.scalingX,carUpdateShowOn.height * GUIConfig.scalingY);
		carUpdateShowRect4 = new Rect((Screen.width-carUpdateShowOn.width * GUIConfig.scalingX)/2f + carUpdateShowOn.width * GUIConfig.scalingX,carUpdateBgRect.y*1.25f,carUpdateShowOn.width * GUIConfig.scalingX,carUpdateShowOn.height * GUIConfig.scalingY);
		carUpdateShowRect5 = new Rect((Screen.width-carUpdateShowOn.width * GUIConfig.scalingX)/2f + carUpdateShowOn.width * GUIConfig.scalingX * 2,carUpdateBgRect.y*1.25f,carUpdateShowOn.width * GUIConfig.scalingX,carUpdateShowOn.height * GUIConfig.scalingY);
		
		gemPurchaseBgRect = new Rect((Screen.width - gemPurchaseBg.width * GUIConfig.scalingX) / 2f, (Screen.height-gemPurchaseBg.height * GUIConfig.scalingY) / 2f, gemPurchaseBg.width * GUIConfig.scalingX, gemPurchaseBg.height * GUIConfig.scalingY);
		// The four store rows sit at fixed fractions of the screen height, 12% apart for icons and
		// 11.8% apart for buttons and price labels. Every icon rectangle uses gemPurchase1Icon's
		// size.
		gemPurchase1IconRect = new Rect(Screen.width*0.1f, Screen.height*0.26f, gemPurchase1Icon.width * GUIConfig.scalingX, gemPurchase1Icon.height * GUIConfig.scalingY);
		gemPurchase2IconRect = new Rect(Screen.width*0.1f, Screen.height*0.38f, gemPurchase1Icon.width * GUIConfig.scalingX, gemPurchase1Icon.height * GUIConfig.scalingY);
		gemPurchase3IconRect = new Rect(Screen.width*0.1f, Screen.height*0.5f, gemPurchase1Icon.width * GUIConfig.scalingX, gemPurchase1Icon.height * GUIConfig.scalingY);
		gemPurchase4IconRect = new Rect(Screen.width*0.1f, Screen.height*0.62f, gemPurchase1Icon.width * GUIConfig.scalingX, gemPurchase1Icon.height * GUIConfig.scalingY);
		gemPurchase1BtnRect = new Rect(Screen.width*0.6f, Screen.height*0.3f, gemPurchaseBtn.width * GUIConfig.scalingX, gemPurchaseBtn.height * GUIConfig.scalingY);
		gemPurchase2BtnRect = new Rect(Screen.width*0.6f, Screen.height*0.418f, gemPurchaseBtn.width * GUIConfig.scalingX, gemPurchaseBtn.height * GUIConfig.scalingY);
		gemPurchase3BtnRect = new Rect(Screen.width*0.6f, Screen.height*0.536f, gemPurchaseBtn.width * GUIConfig.scalingX, gemPurchaseBtn.height * GUIConfig.scalingY);
		gemPurchase4BtnRect = new Rect(Screen.width*0.6f, Screen.height*0.654f, gemPurchaseBtn.width * GUIConfig.scalingX, gemPurchaseBtn.height * GUIConfig.scalingY);
		gemPurchase1LabelRect = new Rect(Screen.width*0.68f, Screen.height*0.31f, 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
		gemPurchase2LabelRect = new Rect(Screen.width*0.68f, Screen.height*0.428f, 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
		gemPurchase3LabelRect = new Rect(Screen.width*0.68f, Screen.height*0.546f, 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
		gemPurchase4LabelRect = new Rect(Screen.width*0.68f, Screen.height*0.664f, 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
		// Centers the close button on the top-right corner of the store background.
		gemPurchaseCloseBtnRect = new Rect(Screen.width - (Screen.width - gemPurchaseBg.width * GUIConfig.scalingX) * 0.5f - gemPurchaseCloseBtn.width*GUIConfig.scalingX*0.5f,(Screen.height-gemPurchaseBg.height * GUIConfig.scalingX)*0.5f-gemPurchaseCloseBtn.height*GUIConfig.scalingY*0.5f,gemPurchaseCloseBtn.width*GUIConfig.scalingX, gemPurchaseCloseBtn.height*GUIConfig.scalingY);
		
		carUpdateBtnStyle = new GUIStyle();
		carUpdateBtnStyle.normal.background = carUpdateBtn;
		carUpdateBtnStyle.active.background = carUpdateBtnOn;
		
		carUpdateGemUsedBtnStyle = new GUIStyle();
		carUpdateGemUsedBtnStyle.normal.background = carUpdateGemUsedBtn;
		carUpdateGemUsedBtnStyle.active.background = carUpdateGemUsedBtnOn;
		
		carUpdateCloseBtnStyle = new GUIStyle();
		carUpdateCloseBtnStyle.normal.background = carUpdateCloseBtn;
		carUpdateCloseBtnStyle.active.background = carUpdateCloseBtnOn;
		
		carUpdateGemCountStyle = new GUIStyle();
		carUpdateGemCountStyle.font = carUpdateGemCountFont;
		// Counter font sizes scale with GUIConfig.scalingX from a base of 40.
		carUpdateGemCountStyle.fontSize = (int)(40 * GUIConfig.scalingX);
		carUpdateGemCountStyle.normal.textColor = Color.white;
		carUpdateGemCountStyle.alignment = TextAnchor.MiddleLeft;
		
		carUpdateGemUsedCountStyle = new GUIStyle();
		carUpdateGemUsedCountStyle.font = carUpdateGemCountFont;
		carUpdateGemUsedCountStyle.fontSize = (int)(40 * GUIConfig.scalingX);
		carUpdateGemUsedCountStyle.normal.textColor = Color.white;
		carUpdateGemUsedCountStyle.alignment = TextAnchor.MiddleRight;
		
		gemPurchaseCloseBtnStyle = new GUIStyle();
		gemPurchaseCloseBtnStyle.normal.background = gemPurchaseCloseBtn;
		gemPurchaseCloseBtnStyle.active.background = gemPurchaseClosePressBtn;
		
		gemPurchaseBtnStyle = new GUIStyle();
		gemPurchaseBtnStyle.normal.background = gemPurchaseBtn;
		gemPurchaseBtnStyle.active.background = gemPurchasePressBtn;
		
		gemPurchaseGoodsCountStyle = new GUIStyle();
		gemPurchaseGoodsCountStyle.font = purchaseFont;
		gemPurchaseGoodsCountStyle.fontSize = (int)(30 * GUIConfig.scalingX);
		// The same cyan as the alert text, used for the store price labels.
		gemPurchaseGoodsCountStyle.normal.textColor = new Color(20/255f,226/255f,255/255f,1);
		gemPurchaseGoodsCountStyle.alignment = TextAnchor.MiddleCenter;
	}
	
	/// <summary>
	/// Reads saved state, builds the remaining button styles and rectangles, calls CarUpdateInit,
	/// then tweens the camera to the saved car. The inspector textures and the textures loaded in
	/// Awake must be set before their sizes are read here.
	/// </summary>
	void Start () {
		// The stored value is converted to text and parsed. A non-numeric value makes int.Parse
		// throw, and a value outside 0..4 makes the pose and model lookups below fail.
		selectMotor = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.currentMotor.ToString()).ToString());
		carLock = dataHandler.LoadCarLock();
		string carUpdateLevelData = dataHandler.GetValueFromHashTable(ItemKeys.carUpdateLevel.ToString()).ToString();
		print ("carUpdateLevelData1: " + carUpdateLevelData);
		// Fills carUpdateLevel from the saved comma-separated list before any frame reads it.
		getCarUpdateList(carUpdateLevelData);
		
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
		
		motodesc = new GUIStyle();
		motodesc.font = purchaseFont;
		motodesc.fontSize = (int)(motoDescFontSize * GUIConfig.scalingY);
		motodesc.normal.textColor = new Color(180/255f,255/255f,10/255f,255/255f);
		
		alertBtnStyle = new GUIStyle();
		alertBtnStyle.normal.background = alertOkBtn;
		alertBtnStyle.active.background = alertOkBtnOn;
		
		alertdesc = new GUIStyle();
		alertdesc.font = purchaseFont;
		alertdesc.fontSize = (int)(36f * GUIConfig.scalingY);
		alertdesc.normal.textColor = new Color(20/255f,226/255f,255/255f,255/255f);
		alertdesc.alignment = TextAnchor.MiddleCenter;
		
		// Alerts are centered on screen. The OK button's top sits three quarters of the way down
		// the alert background.
		alertOkBtnRect = new Rect((Screen.width - GUIConfig.scalingX * alertOkBtn.width) / 2, (Screen.height - alertBg.height*GUIConfig.scalingY) / 2 + alertBg.height*GUIConfig.scalingY*3f/4f, GUIConfig.scalingX * alertOkBtn.width, (alertOkBtn.height*GUIConfig.scalingY));
		alertBgRect = new Rect((Screen.width - alertBg.width*GUIConfig.scalingX) / 2, (Screen.height - alertBg.height*GUIConfig.scalingY) / 2, alertBg.width*GUIConfig.scalingX, alertBg.height*GUIConfig.scalingY);
		// The text area starts alertTextOffset (scaled) above the background and is that much
		// shorter, so the text sits higher than the OK button.
		alertTextRect = new Rect((Screen.width - alertBg.width*GUIConfig.scalingX) / 2, (Screen.height - alertBg.height*GUIConfig.scalingY) / 2 - alertTextOffset * GUIConfig.scalingY, alertBg.width*GUIConfig.scalingX, (alertBg.height*GUIConfig.scalingY) - alertTextOffset * GUIConfig.scalingY);
		// The navigation arrows hug the left and right screen edges, a little below mid-height
		// (height / 1.9).
		nextRect = new Rect(Screen.width - next.width*ratioX, Screen.height/1.9f, next.width*ratioX, next.height*ratioY);
		prewRect = new Rect(0f, Screen.height/1.9f, prew.width*ratioX, prew.height*ratioY);
		// The start button sits nine tenths of the way across the free width, and the upgrade
		// button one tenth. Car 0 instead draws its start button at the centered unlockBtnRect.
		selectBtnRect = new Rect((Screen.width - selectBtn.width * ratioX) / 10f *9f, Screen.height / 1.2f, selectBtn.width * ratioX, selectBtn.height * ratioY);
		unlockBtnRect = new Rect((Screen.width - unlockBtn.width * ratioX) / 2f, Screen.height / 1.2f, unlockBtn.width * ratioX, unlockBtn.height * ratioY);
		motoDescBgRect = new Rect((Screen.width-motoDescBg.width * ratioX) * 0.5f, Screen.height/9, motoDescBg.width * ratioX, motoDescBg.height * ratioY);
		motoDescTextRect = new Rect(Screen.width / 4.5f, Screen.height / 7.5f, motoDescBg.width * ratioX, motoDescBg.height * ratioY);
		backBtnRect = new Rect(0, Screen.height / 95, backBtn.width * ratioX, backBtn.height * ratioY);

		CarUpdateInit();

		// The camera moves over 1.5 s and rotates over 1 s, while the portal jumps almost at once
		// (0.1 s).
		iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
		iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1.0f);
		iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
		
		// Car slots 0..3 feed the descriptions of cars 1..4.
		price[0] = "$" + Common.productsCarPrice[0];
		price[1] = "$" + Common.productsCarPrice[1];
		price[2] = "$" + Common.productsCarPrice[2];
		price[3] = "$" + Common.productsCarPrice[3];
	}
	
	/// <summary>
	/// The key check reads as (Android or WP8 and Escape) or F12 on any platform. Back closes the
	/// innermost layer: the store returns to the upgrade panel, the upgrade panel closes, otherwise
	/// it plays the home music, saves the car only if unlocked and loads scene 0. Nothing happens
	/// after start is pressed.
	/// </summary>
	void Update () {
		if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player) && Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.F12)) {
			if (!isStart) {
				if (isGemPurchase) {
					isGemPurchase = false;
					isCarUpdate = true;
				} else if (isCarUpdate) {
					isCarUpdate = false;
				} else {
					if (Common.isMusic) {
						playMusic.SendMessage("PlayMusic", "homepage");
					}
					if(isUnlocked){
						Common.currentMotor = selectMotor;
						dataHandler.saveCurrentMotor(selectMotor);
					}
					ScenesInit.initScene(0);
				}
			}
		}
	}
	
	/// <summary>
	/// Unity may call this several times per frame, once per GUI event. While neither isStart nor
	/// isPurchase is set, it draws navigation and swipes (no panel open), start and upgrade buttons
	/// (unlocked car), the upgrade panel, the store, and the description with its unlock check. The
	/// unlock button and alerts follow outside that block.
	/// </summary>
	void OnGUI () {
		if (!isStart && !isPurchase) {
			if (!isCarUpdate && !isGemPurchase) {
				// A horizontal move of more than 20 pixels between press and release changes car:
				// rightward goes to the next car, leftward to the previous one.
				if (Event.current.type == EventType.MouseDown) {
					first = Event.current.mousePosition;
				}
				
				if (Event.current.type == EventType.MouseUp) {
					second = Event.current.mousePosition;
					if (second.x > first.x && Mathf.Abs(second.x-first.x) > 20) {
						// The portal is hidden before the tween moves it and shown again right
						// after.
						portal.SetActive(false);
						// Next wraps 4 back to 0. Otherwise pre-increment then % 5 keeps the index
						// in 0..4; 2 becomes 3.
						if (selectMotor == 4) {
							selectMotor = 0;
							iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
							iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1.0f);
							iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
							portal.SetActive(true);
						} else {
							selectMotor = ++selectMotor % miles.Length;
							iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
							iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1.0f);
							iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
							portal.SetActive(true);
						}
					}
					
					if (second.x < first.x && Mathf.Abs(second.x-first.x) > 20) {
						portal.SetActive(false);
						// Previous wraps 0 to 4. For 1..4, pre-decrement gives 0..3, which the
						// modulo leaves unchanged.
						if (selectMotor == 0) {
							selectMotor = 4;
							iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
							iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1.0f);
							iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
							portal.SetActive(true);
						} else {
							selectMotor = --selectMotor % miles.Length;
							iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
							iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1.0f);
							iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
							portal.SetActive(true);
						}
					}
					// The release point becomes the baseline for the next comparison.
					first = second;
				}
				
				// Mirrors the leftward swipe. selectMotor % 5 == 0 holds only at index 0 here.
				if (GUI.Button(prewRect,"",prewBtnStyle)) {
					portal.SetActive(false);
					if (0 == selectMotor % miles.Length) {
						selectMotor = miles.Length - 1;
						iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
						iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1.0f);
						iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
						portal.SetActive(true);
					} else {
						selectMotor = --selectMotor % miles.Length;
						iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
						iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1.0f);
						iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
						portal.SetActive(true);
					}
				}
				
				if (GUI.Button(nextRect,"",nextBtnStyle)) {
					portal.SetActive(false);
					if (selectMotor==4) {
						selectMotor = 0;
						iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
						iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1.0f);
						iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
						portal.SetActive(true);
					} else {
						selectMotor = ++selectMotor % miles.Length;
						iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
						iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1.0f);
						iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
						portal.SetActive(true);
					}
				}
				
				// Same exit path as the back key's last branch: home music, save the car only if
				// unlocked, load scene 0.
				if(GUI.Button(backBtnRect, "", backBtnStyle)) {
					if (Common.isMusic) {
						playMusic.SendMessage("PlayMusic", "homepage");
					}
					if(isUnlocked){
						Common.currentMotor = selectMotor;
						dataHandler.saveCurrentMotor(selectMotor);
					}
					ScenesInit.initScene(0);
				}
			}
			
			// Start Game Button
			if(isUnlocked && !isCarUpdate && !isGemPurchase) {
				// Shown only for an unlocked car with no panel open. Car 0 gets a centered start
				// button and no upgrade button; cars 1..4 get a right-side start button plus the
				// upgrade button. Start sets isStart, saves the car and launches StartGame.
				if (selectMotor == 0) {
					if(GUI.Button(unlockBtnRect,"",selectBtnStyle)) {
						isStart = true;
						dataHandler.saveCurrentMotor(selectMotor);
						Common.currentMotor = selectMotor;
						if (Common.isMusic) {
							playMusic.SendMessage("GameStart", "selectmoto");
						}
						StartCoroutine(StartGame());
					}
				} else {
					if(GUI.Button(selectBtnRect,"",selectBtnStyle)) {
						isStart = true;
						dataHandler.saveCurrentMotor(selectMotor);
						Common.currentMotor = selectMotor;
						if (Common.isMusic) {
							playMusic.SendMessage("GameStart", "selectmoto");
						}
						StartCoroutine(StartGame());
					}
				
					
					// GUI.Button is evaluated first, so the button draws every pass; the flag
					// checks after it repeat the enclosing condition.
					if(GUI.Button(carUpdateBtnRect,"",carUpdateBtnStyle) && !isCarUpdate && !isGemPurchase) {
						isCarUpdate = true;
					}
				}
				
			}
			// Read on every pass for the selected car. Both the upgrade panel and the bonus text
			// below use it.
			currentCarUpdateLevel = carUpdateLevel[selectMotor];
			if (isCarUpdate) {
				
				GUI.DrawTexture(carUpdateBgRect,carUpdateBg);
				GUI.DrawTexture(carUpdateGemCountBgRect,carUpdateGemCountBg);
				GUI.DrawTexture(carUpdateGemIconRect,carUpdateGemIcon);
				// Level n lights the first n of five lamps and picks the cost of the next step.
				// Level 5 sets the cost to 0, which hides the buy button. A level outside 0..5
				// draws no lamps and keeps the previous cost.
				switch(currentCarUpdateLevel) {
				case 0:
					currentGemUpdateCount = carUpdateGemUsedCount[0];
					GUI.DrawTexture(carUpdateShowRect1,carUpdateShowOff);
					GUI.DrawTexture(carUpdateShowRect2,carUpdateShowOff);
					GUI.DrawTexture(carUpdateShowRect3,carUpdateShowOff);
					GUI.DrawTexture(carUpdateShowRect4,carUpdateShowOff);
					GUI.DrawTexture(carUpdateShowRect5,carUpdateShowOff);	
					break;
				case 1:
					currentGemUpdateCount = carUpdateGemUsedCount[1];
					GUI.DrawTexture(carUpdateShowRect1,carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect2,carUpdateShowOff);
					GUI.DrawTexture(carUpdateShowRect3,carUpdateShowOff);
					GUI.DrawTexture(carUpdateShowRect4,carUpdateShowOff);
					GUI.DrawTexture(carUpdateShowRect5,carUpdateShowOff);
					break;
				case 2:
					currentGemUpdateCount = carUpdateGemUsedCount[2];
					GUI.DrawTexture(carUpdateShowRect1,carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect2,carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect3,carUpdateShowOff);
					GUI.DrawTexture(carUpdateShowRect4,carUpdateShowOff);
					GUI.DrawTexture(carUpdateShowRect5,carUpdateShowOff);
					break;
				case 3:
					currentGemUpdateCount = carUpdateGemUsedCount[3];
					GUI.DrawTexture(carUpdateShowRect1,carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect2,carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect3,carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect4,carUpdateShowOff);
					GUI.DrawTexture(carUpdateShowRect5,carUpdateShowOff);
					break;
				case 4:
					currentGemUpdateCount = carUpdateGemUsedCount[4];
					GUI.DrawTexture(carUpdateShowRect1,carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect2,carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect3,carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect4,carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect5,carUpdateShowOff);
					break;
				case 5:
					currentGemUpdateCount = 0;
					GUI.DrawTexture(carUpdateShowRect1,carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect2,carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect3,carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect4,carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect5,carUpdateShowOn);
					break;
				}
				// The displayed balance is purchased gems plus gift gems.
				GUI.Label(carUpdateGemCountRect,(Common.gemCount+Common.giftGemCount).ToString(),carUpdateGemCountStyle);
				if (currentGemUpdateCount != 0) {
					if(GUI.Button(carUpdateGemUsedBtnRect,"",carUpdateGemUsedBtnStyle)) {
						// Gift gems are spent first. With cost 3, gift 1 and gems 10, gems drop by
						// 3 - 1 = 2 to 8 and gift becomes 0. With gift 5, the cost comes only from
						// gifts, leaving 2.
						if(Common.gemCount+Common.giftGemCount >= currentGemUpdateCount){
							if(Common.giftGemCount >= currentGemUpdateCount){
								Common.giftGemCount -= currentGemUpdateCount;
								dataHandler.saveGiftGemAmount(Common.giftGemCount);
							}else{
								Common.gemCount -= currentGemUpdateCount-Common.giftGemCount;
								dataHandler.saveGemAmount(Common.gemCount);
								Common.giftGemCount = 0;
								dataHandler.saveGiftGemAmount(Common.giftGemCount);
							}
							// The level is raised, stored and persisted, so the next pass shows
							// the new lamps and cost.
							currentCarUpdateLevel++;
							carUpdateLevel[selectMotor] = currentCarUpdateLevel;
							saveCarUpdateLevel();
						} else {
							// When the balance is short, the upgrade panel is swapped for the
							// store.
							isGemPurchase = true;
							isCarUpdate = false;
						}
					}
					GUI.DrawTexture(carUpdateGemIcon2Rect,carUpdateGemIcon);
					GUI.Label(carUpdateGemUsedCountRect,currentGemUpdateCount.ToString(),carUpdateGemUsedCountStyle);
				}
				if(GUI.Button(carUpdateCloseBtnRect,"",carUpdateCloseBtnStyle)) {
					isCarUpdate = false;
				}
			}
			
			// Each buy button requires network. It marks a purchase in progress (isPurchase true,
			// notInPur false), which hides the main block until a callback or an alert clears the
			// flags, and passes product slot 0..3 to AndTrack.PurchaseClick. Without network it
			// shows the network alert.
			if (isGemPurchase) {
				GUI.DrawTexture(gemPurchaseBgRect, gemPurchaseBg);
				GUI.DrawTexture(gemPurchase1IconRect,gemPurchase1Icon);
				GUI.DrawTexture(gemPurchase2IconRect, gemPurchase2Icon);
				GUI.DrawTexture(gemPurchase3IconRect, gemPurchase3Icon);
				GUI.DrawTexture(gemPurchase4IconRect, gemPurchase4Icon);
				if(GUI.Button(gemPurchaseCloseBtnRect,"",gemPurchaseCloseBtnStyle)) {
					isGemPurchase = false;
					isCarUpdate = true;
					// Time.timeScale is reset to 1 on close.
					Time.timeScale = 1;
				}
				
				if(GUI.Button(gemPurchase1BtnRect,"",gemPurchaseBtnStyle)) {
					if(Dashboard.NetwokReachable()) {
						isPurchase = true;
						notInPur = false;
						AndTrack.PurchaseClick(Common.productGemID[0], Common.productGemDesc[0], Common.productsPrice[0], true);
					} else {
						showNetWorkAlert = true;
					}
				}

				if(GUI.Button(gemPurchase2BtnRect,"",gemPurchaseBtnStyle)) {
					if(Dashboard.NetwokReachable()) {
						isPurchase = true;
						notInPur = false;
						AndTrack.PurchaseClick(Common.productGemID[1],  Common.productGemDesc[1], Common.productsPrice[1], true);
					} else {
						showNetWorkAlert = true;
					}
				}
				
				if(GUI.Button(gemPurchase3BtnRect,"",gemPurchaseBtnStyle)) {
					if(Dashboard.NetwokReachable()) {
						isPurchase = true;
						notInPur = false;
						AndTrack.PurchaseClick(Common.productGemID[2],  Common.productGemDesc[2], Common.productsPrice[2], true);
					} else {
						showNetWorkAlert = true;
					}
				}

				if(GUI.Button(gemPurchase4BtnRect,"",gemPurchaseBtnStyle)) {
					if(Dashboard.NetwokReachable()) {
						isPurchase = true;
						notInPur = false;
						AndTrack.PurchaseClick(Common.productGemID[3], Common.productGemDesc[3], Common.productsPrice[3], true);
					} else {
						showNetWorkAlert = true;
					}
				}
				
				// Price labels read Common.productsPrice for the same slots as the buy buttons.
				GUI.Label(gemPurchase1LabelRect, "$" + Common.productsPrice[0].ToString(), gemPurchaseGoodsCountStyle);
				GUI.Label(gemPurchase2LabelRect, "$" + Common.productsPrice[1].ToString(), gemPurchaseGoodsCountStyle);
				GUI.Label(gemPurchase3LabelRect, "$" + Common.productsPrice[2].ToString(), gemPurchaseGoodsCountStyle);
				GUI.Label(gemPurchase4LabelRect, "$" + Common.productsPrice[3].ToString(), gemPurchaseGoodsCountStyle);
			}
			// Skipped while the store is open, so isUnlocked keeps its last value then.
			if (!isGemPurchase) {
				// Level 0 yields an empty suffix; level 2 yields "+2%".
				switch(currentCarUpdateLevel){
				case 0:
					currentCarUpdatePercent="";
					break;
				case 1:
					currentCarUpdatePercent="+"+carUpdatePercentCount[0].ToString()+"%";
					break;
				case 2:
					currentCarUpdatePercent="+"+carUpdatePercentCount[1].ToString()+"%";
					break;
				case 3:
					currentCarUpdatePercent="+"+carUpdatePercentCount[2].ToString()+"%";
					break;
				case 4:
					currentCarUpdatePercent="+"+carUpdatePercentCount[3].ToString()+"%";
					break;
				case 5:
					currentCarUpdatePercent="+"+carUpdatePercentCount[4].ToString()+"%";
					break;
				}
				// For cars 1..4, sets ItemsAndMessages.currentCarlock to that car's bit, draws the
				// description box and unlocks the car if the play-time threshold is met or its
				// purchase bit is set. Car 0 is always unlocked and shows no description.
				switch (selectMotor) {
				case 0:
					isUnlocked = true;
					break;
				case 1:
					ItemsAndMessages.currentCarlock = 1;
					
					GUI.DrawTexture(motoDescBgRect, motoDescBg);
					// A playTime of 180000 gives 50.00, which meets miles[0] = 50.
					if (Common.playTime / 3600f >= miles[0] || (carLock & 1) == 1) {
						// Once per car, when network is reachable and the saved flag is still
						// false, the flag is saved as true and AndTrack.CarsTrack is told how the
						// car was unlocked. isBuy is 0 when the threshold is met, even if the car
						// was also bought, and 1 when only the purchase bit holds.
						isUnlocked = true;
						//when has network and the device never unlocked lock status, we can send the status to android
						if (Dashboard.NetwokReachable() && !bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isCar1Unlocked.ToString()).ToString())) {
							dataHandler.SaveIsCar1Unlocked(true);
							int isBuy = 0;
							if(Common.playTime / 3600f >= miles[selectMotor-1]){
								isBuy = 0;
							}
							else if((carLock & 1) == 1){
								isBuy = 1;
							}
							AndTrack.CarsTrack(Common.productCarID[selectMotor-1], isBuy);
						}
					} else {
						isUnlocked = false;
					}					
					// The text gives the car name, a fixed base bonus plus the upgrade suffix, the
					// unlock threshold and price, then progress to two decimals and the high
					// score.
					GUI.Label(motoDescTextRect, GUILanguage.carName[0]+"\n\n" + GUILanguage.scoreBonusDesc + "10%  "+ currentCarUpdatePercent + "\n\n" + GUILanguage.unlockDesc + "\n" + GUILanguage.totalMileDesc + miles[0]+ "\n" + GUILanguage.orDesc + "  " + GUILanguage.purchaseDesc + " " + price[0] + " "  + GUILanguage.toUnlockDesc + "\n\n" + GUILanguage.currentStatusDesc + "\n" + GUILanguage.totalMileDesc + (Common.playTime/3600f).ToString("0.00") + "\n" + GUILanguage.bestScoreDesc + Common.highScore, motodesc);
					break;
				case 2:
					ItemsAndMessages.currentCarlock = 2;
					
					GUI.DrawTexture(motoDescBgRect, motoDescBg);
					if (Common.playTime / 3600f >= miles[1] || (carLock & 2) == 2) {
						isUnlocked = true;
						if (Dashboard.NetwokReachable() && !bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isCar2Unlocked.ToString()).ToString())) {
							dataHandler.SaveIsCar2Unlocked(true);
							int isBuy = 0;
							if(Common.playTime / 3600f >= miles[selectMotor-1]){
								isBuy = 0;
							}
							else if((carLock & 2) == 2){
								isBuy = 1;
							}
							AndTrack.CarsTrack(Common.productCarID[selectMotor-1],isBuy);
						}
					} else {
						isUnlocked = false;
					}
					
					GUI.Label(motoDescTextRect, GUILanguage.carName[1]+"\n\n" + GUILanguage.scoreBonusDesc + "15%  "+ currentCarUpdatePercent + "\n\n" + GUILanguage.unlockDesc + "\n" + GUILanguage.totalMileDesc + miles[1]+ "\n" + GUILanguage.orDesc + "  " + GUILanguage.purchaseDesc + " " + price[1] + " "  + GUILanguage.toUnlockDesc + "\n\n" + GUILanguage.currentStatusDesc + "\n" + GUILanguage.totalMileDesc + (Common.playTime/3600f).ToString("0.00") + "\n" + GUILanguage.bestScoreDesc + Common.highScore, motodesc);
					break;
				case 3:
					// Car 3's bit is 4 and car 4's is 8, so each car's bit is 1 << (car - 1).
					ItemsAndMessages.currentCarlock = 4;
					
					GUI.DrawTexture(motoDescBgRect, motoDescBg);
					if (Common.playTime / 3600f >= miles[2] || (carLock & 4) == 4) {
						isUnlocked = true;
						if (Dashboard.NetwokReachable() && !bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isCar3Unlocked.ToString()).ToString())) {
							dataHandler.SaveIsCar3Unlocked(true);
							int isBuy = 0;
							if(Common.playTime / 3600f >= miles[selectMotor-1]){
								isBuy = 0;
							}
							else if((carLock & 4) == 4){
								isBuy = 1;
							}
							AndTrack.CarsTrack(Common.productCarID[selectMotor-1],isBuy);
						}
					} else {
						isUnlocked = false;
					}
					GUI.Label(motoDescTextRect, GUILanguage.carName[2]+"\n\n" + GUILanguage.scoreBonusDesc + "20%  " + currentCarUpdatePercent + "\n\n" + GUILanguage.unlockDesc + "\n" + GUILanguage.totalMileDesc + miles[2]+ "\n" + GUILanguage.orDesc + "  " + GUILanguage.purchaseDesc + " " + price[2] + " "  + GUILanguage.toUnlockDesc + "\n\n" + GUILanguage.currentStatusDesc + "\n" + GUILanguage.totalMileDesc + (Common.playTime/3600f).ToString("0.00") + "\n" + GUILanguage.bestScoreDesc + Common.highScore, motodesc);
					break;
				case 4:
					ItemsAndMessages.currentCarlock = 8;
					
					GUI.DrawTexture(motoDescBgRect, motoDescBg);
					if (Common.playTime / 3600f >= miles[3] || (carLock & 8) == 8) {
						isUnlocked = true;
						if (Dashboard.NetwokReachable() && !bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isCar4Unlocked.ToString()).ToString())) {
							dataHandler.SaveIsCar4Unlocked(true);
							int isBuy = 0;
							if(Common.playTime / 3600f >= miles[selectMotor-1]){
								isBuy = 0;
							}
							else if((carLock & 8) == 8){
								isBuy = 1;
							}
							AndTrack.CarsTrack(Common.productCarID[selectMotor-1], isBuy);
						}
					} else {
						isUnlocked = false;
					}					
					GUI.Label(motoDescTextRect, GUILanguage.carName[3]+"\n\n" + GUILanguage.scoreBonusDesc + "25%  " + currentCarUpdatePercent + "\n\n" + GUILanguage.unlockDesc + "\n" + GUILanguage.totalMileDesc + miles[3]+ "\n" + GUILanguage.orDesc + "  " + GUILanguage.purchaseDesc + " " + price[3] + " " + GUILanguage.toUnlockDesc + "\n\n" + GUILanguage.currentStatusDesc + "\n" + GUILanguage.totalMileDesc + (Common.playTime/3600f).ToString("0.00") + "\n" + GUILanguage.bestScoreDesc + Common.highScore, motodesc);
					break;
				}
			}
		}
		// Drawn outside the main block, so it stays visible while other controls are hidden;
		// notInPur hides it during a purchase. Cars 1..4 use car product slot selectMotor - 1.
		if (!isUnlocked && notInPur && GUI.Button(unlockBtnRect,"",unlockBtnStyle)) {
			if(Dashboard.NetwokReachable()) {
				isPurchase = true;
				notInPur = false;
				AndTrack.PurchaseClick(Common.productCarID[selectMotor-1], Common.productCarDesc[selectMotor], Common.productsCarPrice[selectMotor-1]);
				curPurProdId = Common.productCarID[selectMotor-1];
			} else {
				showNetWorkAlert = true;
			}
		}
		
		// Alerts draw on top in this order. Most OK handlers clear their own flag and also restore
		// isPurchase and notInPur.
		if (showNetWorkAlert) {
			GUI.DrawTexture(alertBgRect, alertBg);
			GUI.Label(alertTextRect, GUILanguage.networkAlertDesc, alertdesc);
			if (GUI.Button(alertOkBtnRect, "", alertBtnStyle)) {
				showNetWorkAlert = false;
				isPurchase = false;
				notInPur = true;
			}
		}
		if (showPurchaseFailedAlert) {
			GUI.DrawTexture(alertBgRect,alertBg);
			GUI.Label(alertTextRect,GUILanguage.purFailDesc+"\n\n\n"+GUILanguage.retryDesc,alertdesc);
			if(GUI.Button(alertOkBtnRect, "", alertBtnStyle)) {
				isPurchase = false;
				notInPur = true;
				showPurchaseFailedAlert = false;
			}
		}
		if (showPurchaseSuccessAlert) {
			GUI.DrawTexture(alertBgRect,alertBg);
			GUI.Label(alertTextRect, GUILanguage.purSuccDesc+"\n\n\n"+GUILanguage.enjoyDesc, alertdesc);
			// On every pass while this alert shows, the currentCarlock bit is OR-ed into carLock
			// and saved through a new DataHandler. Repeating the OR leaves the value unchanged:
			// carLock 1 with bit 4 stays 5.
			DataHandler dataHandler = new DataHandler();
			carLock = carLock | ItemsAndMessages.currentCarlock;
			dataHandler.SaveCarLock(carLock);
			
			if(GUI.Button(alertOkBtnRect, "", alertBtnStyle)) {
				isPurchase = false;
				notInPur = true;
				showPurchaseSuccessAlert = false;
			}
		}
		// The OK button appears only after 30 s, timed from the first pass. Dismissing it re-arms
		// the firstTime latch.
		if (showWaitPurchaseAlert) {
			if(firstTime) {
				sTime = Time.time;
				firstTime = false;
			}
			GUI.DrawTexture(alertBgRect,alertBg);
			GUI.Label(alertTextRect,GUILanguage.plsWaitDesc+"\n\n\n"+GUILanguage.purNtfDesc,alertdesc);
			if (Time.time - sTime >= 30f) {
				if(GUI.Button(alertOkBtnRect, "", alertBtnStyle)) {
					showWaitPurchaseAlert = false;
					firstTime = true;
				}
			}
		}
		
		if (showGemPurchaseFailedAlert) {
			GUI.DrawTexture(alertBgRect,alertBg);
			GUI.Label(alertTextRect,GUILanguage.purFailDesc+"\n\n\n"+GUILanguage.retryDesc,alertdesc);
			// Closes on OK or automatically 2.5 s after PurchaseFailed set sTime, then returns to
			// the upgrade panel.
			if(GUI.Button(alertOkBtnRect, "", alertBtnStyle) || (Time.time - sTime) >= 2.5f) {
				isPurchase = false;
				notInPur = true;
				isGemPurchase = false;
				isCarUpdate = true;
				showGemPurchaseFailedAlert = false;
			}
		}
		
		if (showGemPurchaseSuccessAlert) {
			GUI.DrawTexture(alertBgRect,alertBg);
			GUI.Label(alertTextRect,GUILanguage.purSuccDesc+"\n\n\n"+GUILanguage.enjoyDesc,alertdesc);
			if(GUI.Button(alertOkBtnRect, "", alertBtnStyle)) {
				isPurchase = false;
				notInPur = true;
				isGemPurchase = false;
				isCarUpdate = true;
				showGemPurchaseSuccessAlert = false;
			}
		}
	}
	
	/// <summary>
	/// Consumes a pending car request from ItemsAndMessages once: it adopts the index, clears the
	/// request and tweens the camera and portal to that car.
	/// </summary>
	void OnEnable() {
		if (ItemsAndMessages.isSetSelectMotor) {
			selectMotor = ItemsAndMessages.selectMotor;
			ItemsAndMessages.isSetSelectMotor = false;
			iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
			iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1.0f);
			iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
		}
	}
	
	void OnDisable() {
	}
	
	//purchase
	void PurchaseSuccess(string str) {
		// Gem product ids add the matching pack's count to the saved gem total, refresh
		// Common.gemCount and raise the gem success alert. Any other id shows the car success
		// alert, which then saves the lock bit. Both paths send a Umeng event with the id as
		// productId and productType.
		if (((IList)Common.productGemID).Contains(str)) {
			DataHandler dataHandler = new DataHandler();
			if(str.Equals(Common.productGemID[0])){
				dataHandler.saveGemAmount(dataHandler.LoadGemAmount()+Common.productGemCount[0]);
			}else if(str.Equals(Common.productGemID[1])){
				dataHandler.saveGemAmount(dataHandler.LoadGemAmount()+Common.productGemCount[1]);
			}else if(str.Equals(Common.productGemID[2])){
				dataHandler.saveGemAmount(dataHandler.LoadGemAmount()+Common.productGemCount[2]);
			}else if(str.Equals(Common.productGemID[3])){
				dataHandler.saveGemAmount(dataHandler.LoadGemAmount()+Common.productGemCount[3]);
			}
			Common.gemCount = dataHandler.LoadGemAmount();
			showGemPurchaseFailedAlert = false;
			showGemPurchaseSuccessAlert = true;
		} else {
			showPurchaseFailedAlert = false;
			showWaitPurchaseAlert = false;
			showPurchaseSuccessAlert = true;
		}
		Dictionary<string,string> dict = new Dictionary<string,string>();
		dict.Add("productId",str);
		dict.Add("productType",str);
		UmengInterface.TrackEvent(UmengEvent.Purchase, dict);
	}
	
	void PurchaseCancel(string str) {
		// Cancelling only restores the purchase flags; no alert is shown.
		isPurchase = false;
		notInPur = true;
	}
	
	void PurchaseFailed(string str) {
		// Gem failures start the 2.5 s auto-close timer for their alert. Any other id shows the
		// car failure alert and clears the wait and success alerts.
		if (((IList)Common.productGemID).Contains(str)) {
			sTime = Time.time;
			showGemPurchaseFailedAlert = true;
			showGemPurchaseSuccessAlert = false;
		} else {
			showPurchaseFailedAlert = true;
			showWaitPurchaseAlert = false;
			showPurchaseSuccessAlert = false;
		}
	}
	
	IEnumerator StartGame() {
		// The 2 s delay follows the start press. Then the music closes, Common.gameIsStart is
		// toggled, scene 0 is loaded and ScenesInit.mode is set to 1.
		yield return new WaitForSeconds(2.0f);
		playMusic.SendMessage("CloseMusic");
		Common.gameIsStart = !Common.gameIsStart;
		Application.LoadLevel(0);
		ScenesInit.mode = 1;
	}
	
	// Array for Moto carUpdateLevel
	void getCarUpdateList(string carUpdateStr) {
		// Splits on commas. Entries beyond five are ignored, missing ones keep the defaults, and a
		// non-numeric entry makes int.Parse throw. "3,0,1" sets the first three levels and leaves
		// 5 and 4.
		string[] strarr = carUpdateStr.Split(',');
		print ("carUpdateLevelDataList: " + strarr);
		for (int i=0;i<strarr.Length;i++) {
			if (i < carUpdateLevel.Length) {
				carUpdateLevel[i] = int.Parse(strarr[i]);
			}
		}
	}
	
	void saveCarUpdateLevel() {
		// Joins the levels with commas and no trailing comma, so {1,2,0,5,4} becomes "1,2,0,5,4",
		// the format getCarUpdateList reads back.
		string str= "";
		for(int i = 0 ; i<carUpdateLevel.Length ; i++){
			if(i!=(carUpdateLevel.Length-1)){
				str+=carUpdateLevel[i]+",";
			}else{
				str+=carUpdateLevel[i];
			}
		}
		print ("carUpdateLevelData2: " + str);
		dataHandler.SaveCarUpdateLevel(str);
	}
}
