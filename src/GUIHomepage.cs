/*
 * Drives the game's home screen with Unity's immediate-mode GUI: a main menu plus quit, rate,
 * gift, update and ranking overlays, chosen by flags that OnGUI checks in a fixed order. Awake
 * creates the data handler and lays out the ranking screen. Start loads textures and layout
 * through LoadResources, copies saved settings and item counts into the static Common fields, and
 * starts background threads for update info and recommendation images. Those threads report back
 * only through fields: GetRecommand raises the static isRecommand, which Update polls to run
 * GetRecommandField on the main thread, and GetUpdateInfo fills dataUpdate and turns on the update
 * screen. A repeating PlayLoop swaps the gift button frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System;
using System.IO;
using System.Net;
using System.Xml;

/// <summary>
/// Awake reads rankBack's background size and Start sends messages to playMusic, so these inspector
/// fields must be assigned before the scene runs.
/// </summary>
public class GUIHomepage : MonoBehaviour
{
	private Texture2D gameLogo;
	
	private Texture2D mainBgPic;//picture of main background
	
	private Texture2D playBtn;//play button
	private Texture2D playPressBtn;//pressed play button
	
	private Texture2D highScoreBtn;
	private Texture2D highScorePressBtn;

	private Texture2D selectCarBtn;
	private Texture2D selectCarPressBtn;
	
	private Texture2D selectRoadBtn;
	private Texture2D selectRoadPressBtn;
	
	private Texture2D rateusBtn;//evaludate us button
	private Texture2D rateusPressBtn;//pressed evaludate us button
	
	private Texture2D soundOffBtn;//sound off button
	private Texture2D soundOnBtn;//sound on button
	
	private Texture2D updateBg;
	
	private Texture2D rateOkBtn;
	private Texture2D rateOkPressBtn;
	
	private Texture2D rateCancelBtn;
	private Texture2D rateCancelPressBtn;
	
	private Texture2D rateBg;
	
	private Texture2D quitBg;//background picture of quitting screen
	private Texture2D tryBtn;//try button on quitting screen
	private Texture2D tryPressBtn;//pressed try button
	private Texture2D exitBtn;//exit button on quitting screen
	private Texture2D exitPressBtn;//pressed exit button
	private Texture2D cancelBtn;//cancel button on quitting screen
	private Texture2D cancelPressBtn;//pressed cancel button
	
	private Texture2D recommandIcon1;
	private Texture2D recommandIcon2;
	
	private Texture2D defaultRecommandIcon1;
	private Texture2D defaultRecommandIcon2;
	
	private string recommandUrl;
	
	/// <summary>
	/// Two frames of the gift button; PlayLoop cycles frameCounter over this array's length, and
	/// OnGUI draws the frame it points at.
	/// </summary>
	private Texture2D[] giftBtn = new Texture2D[2];
	private Texture2D giftPressBtn;
	private Texture2D giftGemIcon;
	private Texture2D giftRocketIcon;
	private Texture2D giftNitroIcon;
	private Texture2D giftScreenBg;
	private Texture2D giftCloseBtn;
	private Texture2D giftClosePressBtn;
	private Texture2D gift1Icon;
	private Texture2D gift2Icon;
	
	private GUIStyle playBtnStyle;//play button style
	
	private GUIStyle highScoreBtnStyle;
	
	private GUIStyle selectCarBtnStyle;//select car button style
	
	private GUIStyle selectRoadBtnStyle;//select road button style
	private GUIStyle rateusBtnStyle;//rateus button style
	private GUIStyle soundBtnStyle;//sound button style
	
	private GUIStyle rateOkBtnStyle;
	private GUIStyle rateCancelBtnStyle;
	
	private GUIStyle tryBtnstyle;//try button style
	private GUIStyle exitBtnStyle;//exit button style
	private GUIStyle cancelBtnStyle;//cancel button styl
	private GUIStyle giftBtnStyle;//gift button style
	private GUIStyle giftCloseBtnStyle;//gift close button style
	private GUIStyle giftCountStyle;
	
	private GUIStyle updateTitleStyle;
	private GUIStyle updateDescStyle;
	
	private GUIStyle rankStyle;
	private Font giftCountFont;
	
	public RankUI rankUI;
	public Texture2D rankBg;
	public Texture2D rank_title;
	public GUIStyle rankBack;
	
	public GameObject playMusic;
	
	private Rect playRect;
	private Rect highScoreRect;
	private Rect logoRect;
	private Rect rateusRect;
	private Rect soundRect;
	
	private Rect selectMotoRect;
	private Rect selectRoadRect;
	
	private Rect okRect;
	private Rect cancelRect;
	private Rect imageThumbRect;
	private Rect tryRect;
	private Rect exitRect;
	private Rect cannelRect;
	
	private Rect giftBtnRect;
	private Rect gift1Rect;
	private Rect gift2Rect;
	private Rect gift1LabelRect;
	private Rect gift2LabelRect;
	private Rect giftScreenBgRect;
	private Rect giftCloseBtnRect;
	
	private Rect updateBgRect;
	private Rect updateTitleRect;
	private Rect updateDescRect;
	private Rect updateTryRect;
	private Rect updateCancelRect;
	
	private int frameCounter = 0;
	
	private DataHandler dataHandler;
	
	private bool isQuit = false;// flag of displaying quitting screen
	/// <summary>
	/// Guards the one-time loading block in Start and is cleared at the end of that block.
	/// </summary>
	private bool isFirst = true;
	
	private int currentVersionCode = 7;
	
	/// <summary>
	/// Static, so it outlives this component across scene loads; Start uses it to trigger icon
	/// loading again for a new home page once an earlier download has finished.
	/// </summary>
	private static bool isFinishDownloadRecommand = false;
	private string dataPath;
	
	/// <summary>
	/// Raised by the download thread and by Start, and cleared by Update after it starts
	/// GetRecommandField, so texture creation happens on the main thread.
	/// </summary>
	public static bool isRecommand;
	private bool hasRequestProductData = false;
	
	/// <summary>
	/// Screen size divided by an 800 by 1280 reference layout; art sizes are multiplied by these to
	/// get on-screen sizes.
	/// </summary>
	private float ratioX;
	private float ratioY;
	
	private string lastTime;
	/// <summary>
	/// What the gift screen shows; the icons and counts are filled in when the gift button is
	/// claimed in OnGUI.
	/// </summary>
	private bool isGiftScreenOn = false;
	private int gift1Count = 0;
	private int gift2Count = 0;
	private int giftArrayCounter = 0;
	
	/// <summary>
	/// Set true by the GetUpdateInfo thread when a newer version is listed; cleared by Escape or by
	/// either update button.
	/// </summary>
	private bool isUpdateScreenOn = false;
	/// <summary>
	/// Replaced by GetUpdateInfo on its thread before isUpdateScreenOn can turn true, so the update
	/// screen reads a filled object.
	/// </summary>
	private DataOfUpdate dataUpdate;
    private bool isRankScreenOn=false;
	
	private Rect rectRankTitle = new Rect();
    private Rect rectRankBack = new Rect();
    private Rect rectRankPlayerName=new Rect();
    private Rect rectRankPlayerRank=new Rect();
    private Rect rectRankPlayerScore=new Rect();
	
	/// <summary>
	/// Static recommendation entry chosen by GetRecommandField and kept across scene loads; its url
	/// is opened by the recommendation buttons once a downloaded icon exists.
	/// </summary>
	private static FieldModel fieldModel = null;
	
	/// <summary>
	/// Runs before Start: every system language other than Chinese is switched to English, saved
	/// scores are loaded, and the ranking screen is laid out from fractions of the screen size.
	/// </summary>
	void Awake()
    {
		if (!GUILanguage.sysLang.Equals(SystemLanguage.Chinese))
		{
			GUILanguage.sysLang = SystemLanguage.English;
			GUILanguage.SwitchToEng();
		}
		
		// persistentDataPath is read here on the main thread and cached, because the download
		// thread later builds file paths from dataPath.
		dataPath = Application.persistentDataPath;
		Debug.Log(dataPath);
		
		dataHandler = new DataHandler();
		dataHandler.LoadScoreData();
		
		Common.unlockScreen();
		
		
		// The back button takes the scaled size of rankBack's background and is centred
		// horizontally at 82% of screen height.
		float rw = (GUIConfig.scalingX * rankBack.normal.background.width);
        float rh = (GUIConfig.scalingY * rankBack.normal.background.height);

        rectRankBack = new Rect(
            (Screen.width - rw) / 2,
         Screen.height * 0.82f,
        rw,
        rh);


        // The title is drawn at 1.2 times its scaled size, centred horizontally at 16% of screen
        // height.
        rectRankTitle = new Rect(
            (Screen.width - GUIConfig.scalingX * rank_title.width * 1.2f) / 2,
         Screen.height * 0.16f,
        GUIConfig.scalingX * rank_title.width * 1.2f,
        GUIConfig.scalingY * rank_title.height * 1.2f);

        // The three columns of one ranking row (rank, name, score), each 24% of the width at x =
        // 13%, 38% and 63%; OnGUI moves them down by one row height per entry.
        rectRankPlayerRank = new Rect(
            Screen.width * 0.13f,
             Screen.height * 0.245f,
        Screen.width * 0.24f,
        Screen.height * 0.053f);

        rectRankPlayerName = new Rect(
            Screen.width * 0.38f,
            Screen.height * 0.245f,
        Screen.width * 0.24f,
        Screen.height * 0.053f);

        rectRankPlayerScore = new Rect(
             Screen.width * 0.63f,
             Screen.height * 0.245f,
        Screen.width * 0.24f,
        Screen.height * 0.053f);
			
		UmengInterface.startWithAppkey();
    }
	
	/// <summary>
	/// A texture is loaded only while its field is still null, so calling this again reuses loaded
	/// art, while the styles and rects are rebuilt from the current screen size. Paths prefixed
	/// with GUILanguage.resourcePath pick the language-specific art chosen in Awake.
	/// </summary>
	void LoadResources()
	{
		if(giftCountFont == null)
			giftCountFont = Resources.Load("Font/fzy4jw") as Font;
		
		if (mainBgPic == null)
			mainBgPic = Resources.Load("HomePage/homepage_bg") as Texture2D;
			
		if (playBtn == null)
			playBtn = Resources.Load("HomePage/homepage_btn_play") as Texture2D;
		if (playPressBtn == null)
			playPressBtn = Resources.Load("HomePage/homepage_btn_play_on") as Texture2D;
		
		if (highScoreBtn == null)
			highScoreBtn = Resources.Load("HomePage/homepage_btn_high") as Texture2D;
		if (highScorePressBtn == null)
			highScorePressBtn = Resources.Load("HomePage/homepage_btn_high_on") as Texture2D;
		
		if (selectCarBtn == null)
			selectCarBtn = Resources.Load("HomePage/homepage_btn_car") as Texture2D;
		if (selectCarPressBtn == null)
			selectCarPressBtn = Resources.Load("HomePage/homepage_btn_car_on") as Texture2D;
		
		if (selectRoadBtn == null)
			selectRoadBtn = Resources.Load("HomePage/homepage_btn_road") as Texture2D;
		if (selectRoadPressBtn == null)
			selectRoadPressBtn = Resources.Load("HomePage/homepage_btn_road_on") as Texture2D;
		
		if (rateusBtn == null)
			rateusBtn = Resources.Load(GUILanguage.resourcePath + "HomePage/homepage_btn_rate") as Texture2D;
		if (rateusPressBtn == null)
			rateusPressBtn = Resources.Load(GUILanguage.resourcePath + "HomePage/homepage_btn_rate_on") as Texture2D;
		
		if (soundOffBtn == null)
			soundOffBtn = Resources.Load("HomePage/homepage_btn_sound_off") as Texture2D;
		if (soundOnBtn == null)
			soundOnBtn = Resources.Load("HomePage/homepage_btn_sound_on") as Texture2D;
		
		if(rateBg == null)
			rateBg = Resources.Load(GUILanguage.resourcePath + "RateScreen/bg_rating") as Texture2D;
		
		if(rateOkBtn == null)
			rateOkBtn = Resources.Load("RateScreen/btn_ok") as Texture2D;
		if(rateOkPressBtn == null)
			rateOkPressBtn = Resources.Load("RateScreen/btn_ok_on") as Texture2D;
		
		if(rateCancelBtn == null)
			rateCancelBtn = Resources.Load("RateScreen/btn_cancle") as Texture2D;
		if(rateCancelPressBtn == null)
			rateCancelPressBtn = Resources.Load("RateScreen/btn_cancle_on") as Texture2D;
		
		if (quitBg == null)
			quitBg = Resources.Load(GUILanguage.resourcePath + "QuitScreen/bg_quit") as Texture2D;
		if (tryBtn == null)
			tryBtn = Resources.Load(GUILanguage.resourcePath + "QuitScreen/button_try") as Texture2D;
		if (tryPressBtn == null)
			tryPressBtn = Resources.Load(GUILanguage.resourcePath + "QuitScreen/button_try_on") as Texture2D;
		
		if (exitBtn == null)
			exitBtn = Resources.Load(GUILanguage.resourcePath + "QuitScreen/button_exit") as Texture2D;
		if (exitPressBtn == null)
			exitPressBtn = Resources.Load(GUILanguage.resourcePath + "QuitScreen/button_exit_on") as Texture2D;
		
		if (cancelBtn == null)
			cancelBtn = Resources.Load(GUILanguage.resourcePath + "QuitScreen/button_cancel") as Texture2D;
		if (cancelPressBtn == null)
			cancelPressBtn = Resources.Load(GUILanguage.resourcePath + "QuitScreen/button_cancel_on") as Texture2D;
		
		if(defaultRecommandIcon1 == null)
			defaultRecommandIcon1 = Resources.Load("QuitScreen/freecell") as Texture2D;
		if(defaultRecommandIcon2 == null)
			defaultRecommandIcon2 = Resources.Load("QuitScreen/freecell346x200") as Texture2D;
		
		if(giftBtn[0] == null)
			giftBtn[0] = Resources.Load("HomePage/homepage_btn_liwu") as Texture2D;
		if(giftBtn[1] == null)
			giftBtn[1] = Resources.Load("HomePage/homepage_btn_liwu_2") as Texture2D;
		if(giftPressBtn == null)
			giftPressBtn = Resources.Load("HomePage/homepage_btn_liwu_on") as Texture2D;
		if(giftScreenBg == null)
			giftScreenBg = Resources.Load(GUILanguage.resourcePath + "HomePage/homepage_jiangli_bg") as Texture2D;
		if(giftCloseBtn == null)
			giftCloseBtn = Resources.Load("HomePage/homepage_btn_close") as Texture2D;
		if(giftClosePressBtn == null)
			giftClosePressBtn = Resources.Load("HomePage/homepage_btn_close_on") as Texture2D;
		
		if(giftGemIcon == null)
			giftGemIcon = Resources.Load("SaveMe/saveme_ico_diamond") as Texture2D;
		if(giftRocketIcon == null)
			giftRocketIcon = Resources.Load("HomePage/homepage_icon_daodan") as Texture2D;
		if(giftNitroIcon == null)
			giftNitroIcon = Resources.Load("HomePage/homepage_icon_zhutui") as Texture2D;
		
		if (gameLogo == null)
			gameLogo = Resources.Load(GUILanguage.resourcePath + "HomePage/homepage_logo") as Texture2D;
		
		if(updateBg == null)
			updateBg = Resources.Load("HomePage/update_bg") as Texture2D;
		
		//Button styles
		playBtnStyle = new GUIStyle();
		playBtnStyle.normal.background = playBtn;
		playBtnStyle.active.background = playPressBtn;
		
		highScoreBtnStyle = new GUIStyle();
		highScoreBtnStyle.normal.background = highScoreBtn;
		highScoreBtnStyle.active.background = highScorePressBtn;
		
		selectCarBtnStyle = new GUIStyle();
		selectCarBtnStyle.normal.background = selectCarBtn;
		selectCarBtnStyle.active.background = selectCarPressBtn;
		
		selectRoadBtnStyle = new GUIStyle();
		selectRoadBtnStyle.normal.background = selectRoadBtn;
		selectRoadBtnStyle.active.background = selectRoadPressBtn;
		
		rateusBtnStyle = new GUIStyle();
		rateusBtnStyle.normal.background = rateusBtn;
		rateusBtnStyle.active.background = rateusPressBtn;
		
		rateOkBtnStyle = new GUIStyle();
		rateOkBtnStyle.normal.background = rateOkBtn;
		rateOkBtnStyle.active.background = rateOkPressBtn;
		
		rateCancelBtnStyle = new GUIStyle();
		rateCancelBtnStyle.normal.background = rateCancelBtn;
		rateCancelBtnStyle.active.background = rateCancelPressBtn;
		
		tryBtnstyle = new GUIStyle();
		tryBtnstyle.normal.background = tryBtn;
		tryBtnstyle.active.background = tryPressBtn;
		
		exitBtnStyle = new GUIStyle();
		exitBtnStyle.normal.background = exitBtn;
		exitBtnStyle.active.background = exitPressBtn;
		
		cancelBtnStyle = new GUIStyle();
		cancelBtnStyle.normal.background = cancelBtn;
		cancelBtnStyle.active.background = cancelPressBtn;
		
		// The gift style has no normal background: OnGUI draws the animated frame itself and lays
		// this button on top, so only the pressed image comes from the style.
		giftBtnStyle = new GUIStyle();
		giftBtnStyle.active.background = giftPressBtn;
		
		// Its normal background is set in Start and on each music toggle, showing the current
		// music state.
		soundBtnStyle = new GUIStyle();
		
		giftCloseBtnStyle = new GUIStyle();
		giftCloseBtnStyle.normal.background = giftCloseBtn;
		giftCloseBtnStyle.active.background = giftClosePressBtn;
		
		//Text styles
		giftCountStyle = new GUIStyle();
		giftCountStyle.font = giftCountFont;
		// Font sizes scale with GUIConfig.scalingX, except rankStyle below, which uses scalingY.
		giftCountStyle.fontSize = (int)(40 * GUIConfig.scalingX);
		giftCountStyle.normal.textColor = Color.white;
		giftCountStyle.alignment = TextAnchor.LowerLeft;
		
		updateDescStyle = new GUIStyle();
		updateDescStyle.font = giftCountFont;
		updateDescStyle.fontSize = (int)(45 * GUIConfig.scalingX);
		updateDescStyle.normal.textColor = Color.white;
		updateDescStyle.alignment = TextAnchor.UpperLeft;
		
		updateTitleStyle = new GUIStyle();
		updateTitleStyle.font = giftCountFont;
		updateTitleStyle.fontSize = (int)(55 * GUIConfig.scalingX);
		updateTitleStyle.normal.textColor = Color.white;
		updateTitleStyle.alignment = TextAnchor.UpperCenter;
		
		rankStyle = new GUIStyle();
		rankStyle.font = giftCountFont;
		rankStyle.fontSize = (int)(45 * GUIConfig.scalingY);
		rankStyle.normal.textColor = Color.white;
		rankStyle.alignment = TextAnchor.MiddleCenter;
		
		//Layout
		ratioX = Screen.width / 800f;
		// Example: on a 1080 by 1920 screen ratioX is 1.35 and ratioY is 1.5, so a 200 by 100
		// button becomes 270 by 150.
		ratioY = Screen.height / 1280f;
		// Shrinks the three bottom-row buttons to 90% of their scaled size.
		float scale = 0.9f;
		
		// A fraction such as 0.55 places a button within the width left over beside it, so 0.5
		// centres it and 0.55 shifts it right. The high score button takes its offset from the
		// play button's width, not its own.
		playRect = new Rect((Screen.width - playBtn.width * ratioX) * 0.55f, Screen.height * 0.73f, playBtn.width * ratioX, playBtn.height * ratioY);
		highScoreRect = new Rect((Screen.width - playBtn.width * ratioX) * 0.52f, Screen.height * 0.87f, highScoreBtn.width * ratioX * scale, highScoreBtn.height * ratioY * scale);
		logoRect = new Rect((Screen.width - gameLogo.width * ratioX) * 0.5f, Screen.height * 0.12f, gameLogo.width * ratioX, gameLogo.height * ratioY);
		rateusRect = new Rect(Screen.width / 1.65f, Screen.height / 60f, rateusBtn.width * ratioX, rateusBtn.height * ratioY);
		selectMotoRect = new Rect(Screen.width * 0.07f, Screen.height * 0.87f, selectCarBtn.width * ratioX * scale, selectCarBtn.height * ratioY * scale);
		selectRoadRect = new Rect(Screen.width * 0.7f, Screen.height * 0.87f, selectRoadBtn.width * ratioX * scale, selectRoadBtn.height * ratioY * scale);
		soundRect = new Rect(Screen.width / 1.25f, Screen.height / 60f, soundOffBtn.width * ratioX, soundOffBtn.height * ratioY);
		
		// Sized from the pressed gift image, though OnGUI draws the animated frames into this
		// rect.
		giftBtnRect = new Rect(Screen.width / 1.25f, Screen.height * 0.32f, giftPressBtn.width * ratioX, giftPressBtn.height * ratioY);
		giftScreenBgRect = new Rect((Screen.width - giftScreenBg.width * ratioX) * 0.5f,
									(Screen.height - giftScreenBg.height * ratioY) * 0.5f,
									giftScreenBg.width * ratioX,
									giftScreenBg.height * ratioY);
		// Centred on the gift panel's top-right corner: x is the panel's right edge minus half the
		// button width, and y is its top edge minus half the button height.
		giftCloseBtnRect = new Rect(Screen.width - (Screen.width - giftScreenBg.width * ratioX) * 0.5f - giftCloseBtn.width * ratioX * 0.5f,
									(Screen.height - giftScreenBg.height * ratioY) * 0.5f - giftCloseBtn.height * ratioY * 0.5f,
									giftCloseBtn.width * ratioX,
									giftCloseBtn.height * ratioY);
		// Both gift slots use the gem icon's size, whichever icon is later drawn in them.
		gift1Rect = new Rect((Screen.width - giftGemIcon.width * ratioX) * 0.3f, (Screen.height - giftGemIcon.height * ratioY) * 0.54f, giftGemIcon.width * ratioX, giftGemIcon.height * ratioY);
		gift2Rect = new Rect((Screen.width - giftGemIcon.width * ratioX) * 0.65f, (Screen.height - giftGemIcon.height * ratioY) * 0.54f, giftGemIcon.width * ratioX, giftGemIcon.height * ratioY);
		gift1LabelRect = new Rect(Screen.width * 0.4f, Screen.height * 0.52f, 100 * ratioX, 50 * ratioY);
		gift2LabelRect = new Rect(Screen.width * 0.7f, Screen.height * 0.52f, 100 * ratioX, 50 * ratioY);
		
		updateBgRect = new Rect(0, 0, Screen.width, Screen.height);
		updateTitleRect = new Rect(0, Screen.height * 0.2f, Screen.width, 50 * ratioY);
		updateDescRect = new Rect(Screen.width * 0.15f, Screen.height * 0.3f, 100 * ratioX, 50 * ratioY);
		// Update screen buttons: try sits 30% into the free width, cancel mirrors it from the
		// right edge, and both sit three quarters of a button height below 60% of screen height.
		updateTryRect = new Rect((Screen.width - tryBtn.width * ratioX) * 0.3f,
								Screen.height * 3 / 5 + tryBtn.height * ratioY * 3f / 4f,
								tryBtn.width * ratioX,
								ratioY * tryBtn.height);
		updateCancelRect = new Rect(Screen.width - (Screen.width - tryBtn.width * ratioX) * 0.3f - ratioX * cancelBtn.width,
									Screen.height * 3 / 5 + ratioY * cancelBtn.height * 3f / 4f,
									ratioX * cancelBtn.width,
									ratioY * cancelBtn.height);
		
		// Quit screen sizes are truncated to whole pixels, and the integer arithmetic below also
		// truncates. For example, a screen height of 1280 gives 1280 * 3 / 5 = 768, plus tryHeight
		// * 3 / 4 with the remainder dropped.
		int tryWidth = (int)(ratioX * tryBtn.width);
		int tryHeight = (int)(ratioY * tryBtn.height);
		int exitWidth = (int)(ratioX * exitBtn.width);
		int exitHeight = (int)(ratioY * exitBtn.height);
		int cancelWidth = (int)(ratioX * cancelBtn.width);
		int cancelHeight = (int)(ratioY * cancelBtn.height);
		int thumbWidth = (int)(ratioX * 460);
		int thumbHeight = (int)(ratioY * 266);
		
		// All three quit buttons share the y value taken from the try button's height. Try starts
		// at 1/8 of the width, exit is centred, and cancel ends at 7/8.
		tryRect = new Rect(Screen.width / 8, Screen.height * 3 / 5 + tryHeight * 3 / 4, tryWidth, tryHeight);
		exitRect = new Rect(Screen.width / 2 - exitWidth / 2, Screen.height * 3 / 5 + tryHeight * 3 / 4, exitWidth, exitHeight);
		cannelRect = new Rect(Screen.width * 7 / 8 - cancelWidth, Screen.height * 3 / 5 + tryHeight * 3 / 4, cancelWidth, cancelHeight);
		// The thumbnail slot is 460 by 266 reference pixels, centred on the screen, whatever the
		// loaded image's size.
		imageThumbRect = new Rect((Screen.width - thumbWidth) / 2, Screen.height / 2 - thumbHeight / 2, thumbWidth, thumbHeight);
		
		// Rate buttons sit at about 71% of screen height (1 / 1.4), with cancel at 1/7 of the
		// width and OK at 2/3.
		cancelRect = new Rect(Screen.width / 7, Screen.height / 1.4f, rateCancelBtn.width * ratioX, rateCancelBtn.height * ratioY);
		okRect = new Rect(Screen.width / 1.5f, Screen.height / 1.4f, rateOkBtn.width * ratioX, rateOkBtn.height * ratioY);
	}
	
	/// <summary>
	/// LoadResources must run first, because soundBtnStyle, which it creates, is set further down.
	/// Saved values are read through dataHandler's table and parsed with int.Parse or float.Parse,
	/// which throw if a stored value is not a number.
	/// </summary>
	void Start()
	{
		if(isFirst)
		{
			LoadResources();
			
			// Time.timeScale is global and persists across scene loads, so it is reset to normal
			// speed here.
			Time.timeScale = 1f;
			Common.nitroCount = dataHandler.LoadNitroAmount();
			Common.giftNitroCount = dataHandler.LoadGiftNitroAmount();
			
			Common.rocketCount = dataHandler.LoadRocketAmount();
			Common.giftRocketCount = dataHandler.LoadGiftRocketAmount();
			
			Common.gemCount = dataHandler.LoadGemAmount();
			Common.giftGemCount = dataHandler.LoadGiftGemAmount();
			
			Common.giftTime = dataHandler.LoadGiftTime();
			Common.isGiftUsed = dataHandler.LoadIsGiftUsed();
			// Common.isGiftUsed is checked only after GiftConfig.isGift() has run. A value of 1
			// marks a gift waiting to be claimed (OnGUI shows the gift button then), and any
			// earlier gift amounts are cleared both in memory and in storage.
			GiftConfig.isGift();
			if(Common.isGiftUsed == 1)
			{
				Common.giftGemCount = 0;
				dataHandler.saveGiftGemAmount(0);
				Common.giftNitroCount = 0;
				dataHandler.SaveGiftNitroAmount(0);
				Common.giftRocketCount = 0;
				dataHandler.SaveGiftRocketAmount(0);
			}
			
			Common.runTime = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.runTime.ToString()).ToString());
			
			// Only the first entry of the stored user data list supplies the high score.
			if(((List<UserData>)dataHandler.GetValueFromHashTable(ItemKeys.userdata.ToString())).Count > 0 )
			{
				UserData data = ((List<UserData>)dataHandler.GetValueFromHashTable(ItemKeys.userdata.ToString()))[0];
				Common.highScore = data.score;
			}
			
			//Load Rate for begining
			if(Common.runTime != 0 && isRateDisplay(Common.runTime) 
				&& int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isRate.ToString()).ToString()) == 0)
			{
				// Through isRateDisplay, the prompt appears when the run count is 10, 30, 60, 100
				// and so on, and only while the stored isRate flag is 0. Bumping and saving
				// runTime here means the next launch no longer matches that count.
				Common.isRate = true;
				Common.runTime++;
				dataHandler.saveRuntime(Common.runTime);
			}
			
			//Load User for the first time
			if(dataHandler.GetValueFromHashTable(ItemKeys.currentUser.ToString()).ToString() != null && dataHandler.GetValueFromHashTable(ItemKeys.currentUser.ToString()).ToString().Length > 0)
			{
				// Without a stored current user, the run count advances and is saved; with one, it
				// is left as is here.
				Common.currentUser = dataHandler.GetValueFromHashTable(ItemKeys.currentUser.ToString()).ToString();
			}
			else
			{
				Common.runTime++;
				dataHandler.saveRuntime(Common.runTime);
			}
			
			//Load music status for the first time
			if(int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isMusic.ToString()).ToString()) == 1)
			{
				// Music messages are sent only while Common.gameIsStart is false; the play button
				// flips that flag before leaving the scene.
				Common.isMusic = true;
				soundBtnStyle.normal.background = soundOnBtn;
				if(!Common.gameIsStart)
				{
					playMusic.SendMessage("PlayMusic", "homepage");
				}
			}
			else
			{
				Common.isMusic = false;
				soundBtnStyle.normal.background = soundOffBtn;
				if(!Common.gameIsStart)
				{
					playMusic.SendMessage("CloseMusic");
				}
			}
			
			//Load vibrtion status for the first time
			if(int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isVibrat.ToString()).ToString()) == 0)
			{
				Common.isVibrat = false;
			}
			else
			{
				Common.isVibrat = true;
			}
			
			//Load the status of MPH
			if(int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isMph.ToString()).ToString()) == 0)
			{
				// Inverted storage: a stored 0 means miles per hour is on.
				Common.isMph = true;
			}
			else
			{
				Common.isMph = false;
			}
			
			//Load the status of game visual angle
			if(int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.gameVisualAngle.ToString()).ToString()) == 1)
			{
				Common.gameVisualAngle = true;
			}
			else
			{
				Common.gameVisualAngle = false;
			}
			
			// Network work runs on plain threads, so the blocking web calls in GetRecommand and
			// GetUpdateInfo do not stall the frame. Their results come back through fields.
			if(Application.internetReachability != NetworkReachability.NotReachable)
			{
				// Recommendations are fetched only while the list is still empty, so a reloaded
				// home page reuses what was already fetched.
				if(Directory.Exists(dataPath) && RecommandModel.fieldList.Count == 0)
				{
					Thread downloadRecommand = new Thread(GetRecommand);
					downloadRecommand.Start();
				}
				
				// The isUpdateDisplay flag is read after IsUpdateConfig.IsUpdateDisPlay() runs;
				// the update thread starts only when that flag equals 1.
				IsUpdateConfig.IsUpdateDisPlay();
				//Load Update
				if(int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isUpdateDisplay.ToString()).ToString()) == 1)
				{
					Thread downUpdateInfo = new Thread(GetUpdateInfo);
					downUpdateInfo.Start();
				}
			}
			
			//Load the last use car and road
			if(dataHandler.GetValueFromHashTable(ItemKeys.currentMotor.ToString()) != null || int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.currentMotor.ToString()).ToString()) != 0)
			{
				Common.currentMotor = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.currentMotor.ToString()).ToString());
			}
			
			if(dataHandler.GetValueFromHashTable(ItemKeys.currentRoad.ToString()) != null || int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.currentRoad.ToString()).ToString()) != 0)
			{
				Common.gameRoad = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.currentRoad.ToString()).ToString());
			}
			
			if(dataHandler.GetValueFromHashTable(ItemKeys.playTime.ToString()) != null 
				|| float.Parse(dataHandler.GetValueFromHashTable(ItemKeys.playTime.ToString()).ToString()) != 0)
			{
				Common.playTime = float.Parse(dataHandler.GetValueFromHashTable(ItemKeys.playTime.ToString()).ToString());
			}
			
			// A download finished during an earlier visit triggers icon loading through Update
			// again for this new component, whose icon fields start empty.
			if(isFinishDownloadRecommand)
			{
				isRecommand = true;
			}
			
			isFirst = false;
			ItemsAndMessages.isFirstLoad = true;
		}
		
		// PlayLoop advances the gift frame every 0.2 seconds, five changes per second, starting
		// after the first 0.2 seconds. This line runs on every Start, not only the first.
		InvokeRepeating("PlayLoop", 0.2f, 0.2f);
	}
	
	/// <summary>
	/// Escape closes the topmost open overlay in the order gift, rank, update; otherwise it toggles
	/// the quit screen. The rate prompt is not in this chain, so Escape over it opens the quit
	/// screen, which OnGUI checks first.
	/// </summary>
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(isGiftScreenOn)
			{
				isGiftScreenOn = false;
			}
			else if(isRankScreenOn)
            {
                isRankScreenOn = false;
            }
			else if(isUpdateScreenOn)
			{
				// Closing the update screen with Escape stores the same state as its cancel button
				// does.
				isUpdateScreenOn = false;
				dataHandler.SaveIsUpdateDisplay(0);
				IsUpdateConfig.SaveUpdateDisplayTime();
			}
			else if(!isQuit)
			{
				isQuit = true;
			}
			else
			{
				isQuit = false;
			}
		}
		
		// isRecommand is raised from the download thread; starting the coroutine here keeps
		// texture creation on the main thread, as Unity requires.
		if(isRecommand)
		{
			StartCoroutine(GetRecommandField());
			isRecommand = false;
		}
	}
	
	/// <summary>
	/// Runs for each GUI event. The branches are exclusive and checked in the order quit, rate,
	/// gift, update, rank, then main menu. Overlays draw the menu buttons as plain textures beneath
	/// them, so only the overlay's own buttons react.
	/// </summary>
	void OnGUI()
	{
		// The background is drawn with the cropped texture coordinates from GetBgScale.
		GUI.DrawTextureWithTexCoords(new Rect(0, 0, Screen.width, Screen.height), mainBgPic, GetBgScale());
		GUI.DrawTexture(logoRect, gameLogo);
		
		if(isQuit)
		{
			GUI.DrawTexture(playRect, playBtn);
			GUI.DrawTexture(highScoreRect, highScoreBtn);
			GUI.DrawTexture(rateusRect, rateusBtn);
			GUI.DrawTexture(selectMotoRect, selectCarBtn);
			GUI.DrawTexture(selectRoadRect, selectRoadBtn);
			GUI.DrawTexture(soundRect, soundBtnStyle.normal.background);
			{
				if(recommandIcon1 != null)
				{
					// The result of this button is ignored, so it only shows the icon behind the
					// quit panel.
					GUI.Button(new Rect(0, 0, recommandIcon1.width, recommandIcon1.height), recommandIcon1, GUIStyle.none);
				}
				else
				{
					GUI.Button(new Rect(0, 0, defaultRecommandIcon1.width, defaultRecommandIcon1.height), defaultRecommandIcon1, GUIStyle.none);
				}
			}
			
			//Quitting Screen
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), quitBg);
			// Opens the recommended entry's url only when its large icon has loaded; otherwise a
			// fixed store page is opened.
			if(GUI.Button(tryRect, string.Empty, tryBtnstyle))
			{
				if(recommandIcon2 != null)
				{
					Application.OpenURL(fieldModel.url);
				}
				else
				{
					Application.OpenURL("market://details?id=com.melrarel.games.stuntracing");
				}
			}
			if(GUI.Button(exitRect, string.Empty, exitBtnStyle))
			{
				Application.Quit();
			}
			if(GUI.Button(cannelRect, string.Empty, cancelBtnStyle))
			{
				isQuit = false;
			}
			
			if(recommandIcon2 != null)
			{
				if(GUI.Button(imageThumbRect, recommandIcon2, GUIStyle.none))
				{
					Application.OpenURL(fieldModel.url);
				}
			}
			else
			{
				if(GUI.Button(imageThumbRect, defaultRecommandIcon2, GUIStyle.none))
				{
					Application.OpenURL("http://market.android.com/details?id=com.melrarel.games.slotmachine");
				}
			}
		}
		else if(Common.isRate)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), rateBg);
			// OK opens the store page and saves the rated flag, which Start checks before showing
			// this prompt on a later launch.
			if(GUI.Button(okRect, string.Empty, rateOkBtnStyle))
			{
				Application.OpenURL("market://details?id=com.melrarel.games.racingcar");
				dataHandler.saveRateStatus(1);
			}
			
			if(GUI.Button(cancelRect, string.Empty, rateCancelBtnStyle))
			{
				Common.isRate = false;
			}
		}
		else if(isGiftScreenOn)
		{
			GUI.DrawTexture(playRect, playBtn);
			GUI.DrawTexture(highScoreRect, highScoreBtn);
			GUI.DrawTexture(rateusRect, rateusBtn);
			GUI.DrawTexture(selectMotoRect, selectCarBtn);
			GUI.DrawTexture(selectRoadRect, selectRoadBtn);
			GUI.DrawTexture(soundRect, soundBtnStyle.normal.background);
			
			if(recommandIcon1 != null)
			{
				GUI.Button(new Rect(0, 0, recommandIcon1.width, recommandIcon1.height), recommandIcon1, GUIStyle.none);
			}
			else
			{
				GUI.Button(new Rect(0, 0, defaultRecommandIcon1.width, defaultRecommandIcon1.height), defaultRecommandIcon1, GUIStyle.none);
			}
			
			GUI.DrawTexture(giftScreenBgRect, giftScreenBg);

			// These icons and the counts below were set when the gift was claimed on the main
			// menu.
			GUI.DrawTexture(gift1Rect, gift1Icon);
			GUI.DrawTexture(gift2Rect, gift2Icon);
			
			GUI.Label(gift1LabelRect, "x " + gift1Count.ToString(), giftCountStyle);
			GUI.Label(gift2LabelRect, "x " + gift2Count.ToString(), giftCountStyle);
			
			if(GUI.Button(giftCloseBtnRect, string.Empty, giftCloseBtnStyle))
			{
				isGiftScreenOn = false;
			}
		}
		else if(isUpdateScreenOn)
		{
			GUI.DrawTexture(playRect, playBtn);
			GUI.DrawTexture(highScoreRect, highScoreBtn);
			GUI.DrawTexture(rateusRect, rateusBtn);
			GUI.DrawTexture(selectMotoRect, selectCarBtn);
			GUI.DrawTexture(selectRoadRect, selectRoadBtn);
			GUI.DrawTexture(soundRect, soundBtnStyle.normal.background);
			
			GUI.DrawTexture(updateBgRect, updateBg);
			GUI.Label(updateTitleRect, dataUpdate.title, updateTitleStyle);
			GUI.Label(updateDescRect, dataUpdate.desc, updateDescStyle);
			
			if(GUI.Button(updateCancelRect, string.Empty, cancelBtnStyle))
			{
				isUpdateScreenOn = false;
				dataHandler.SaveIsUpdateDisplay(0);
				IsUpdateConfig.SaveUpdateDisplayTime();
			}
			
			if(GUI.Button(updateTryRect, string.Empty, tryBtnstyle))
			{
				Application.OpenURL(dataUpdate.link);
				isUpdateScreenOn = false;
				dataHandler.SaveIsUpdateDisplay(0);
				IsUpdateConfig.SaveUpdateDisplayTime();
			}
		}
        else if (isRankScreenOn)
        {
            GUI.DrawTexture(playRect, playBtn);
            GUI.DrawTexture(highScoreRect, highScoreBtn);
            GUI.DrawTexture(rateusRect, rateusBtn);
            GUI.DrawTexture(selectMotoRect, selectCarBtn);
            GUI.DrawTexture(selectRoadRect, selectRoadBtn);
            GUI.DrawTexture(soundRect, soundBtnStyle.normal.background);

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), rankBg);
            GUI.DrawTexture(rectRankTitle, rank_title);

            // While rankUI.isDownloading is true, only a loading label shows; afterwards at most
            // ten rows are listed.
            if (rankUI.isDownloading)
            {
                GUI.Label(new Rect(0, Screen.height * 0.46f, Screen.width, Screen.height * 0.1f), "Loading...", updateTitleStyle);
            }
            else
            {
                // Each row sits one row height (5.3% of screen height) below the last. Example: a
                // screen height of 1280 puts row 0 at about 313.6 and row 2 at about 449.3.
                // rankStyle's colour is set for every row: green for the player's own entry, white
                // otherwise.
                for (int i = 0; (i < 10) && (i < rankUI.rankData.Count); i++)
                {
                    if (rankUI.rankData[i].isPlayer)
                    {
                        rankStyle.normal.textColor = Color.green;
                    }
                    else
                    {
                        rankStyle.normal.textColor = Color.white;
                    }

                    GUI.Label(new Rect(
                        rectRankPlayerRank.x,
                        rectRankPlayerRank.y + i * Screen.height * 0.053f,
                        rectRankPlayerRank.width,
                        rectRankPlayerRank.height),
                     rankUI.rankData[i].rank.ToString(),
                     rankStyle);

                    GUI.Label(new Rect(
                        rectRankPlayerName.x,
                        rectRankPlayerName.y + i * Screen.height * 0.053f,
                        rectRankPlayerName.width,
                        rectRankPlayerName.height),
                     rankUI.rankData[i].playerName,
                     rankStyle);

                    GUI.Label(new Rect(
                        rectRankPlayerScore.x,
                        rectRankPlayerScore.y + i * Screen.height * 0.053f,
                        rectRankPlayerScore.width,
                        rectRankPlayerScore.height),
                     rankUI.rankData[i].score.ToString(),
                     rankStyle);
                }
            }
            if (GUI.Button(rectRankBack, string.Empty, rankBack))
            {
                isRankScreenOn = false;
            }
        }
		else
		{
			//Play Game
			if (GUI.Button(playRect, string.Empty, playBtnStyle))
			{
				// Loads scene 0, sets ScenesInit.mode, stops the music and flips
				// Common.gameIsStart, which Start reads to skip music commands when the home page
				// returns.
				Application.LoadLevel(0);
				ScenesInit.mode = 1;
				playMusic.SendMessage("CloseMusic");
				Common.gameIsStart = !Common.gameIsStart;
			}
			
			if(GUI.Button(highScoreRect, string.Empty, highScoreBtnStyle))
			{
                // rankUI.Show() is called once per press; the rank branch then shows its loading
                // state until the data arrives.
                isRankScreenOn = true;
                rankUI.Show();

			}
			
			//Rate Us
			if (GUI.Button(rateusRect, string.Empty, rateusBtnStyle))
			{
				Application.OpenURL("market://details?id=com.melrarel.games.racingcar");
			}
			
			//Select Car
			if (GUI.Button(selectMotoRect, string.Empty, selectCarBtnStyle))
			{
				if(Common.isMusic)
				{
					playMusic.SendMessage("PlayMusic", "selectmoto");
				}
				ScenesInit.initScene(2);
			}
			
			//Select Road
			if (GUI.Button(selectRoadRect, string.Empty, selectRoadBtnStyle))
			{
				if(Common.isMusic)
				{
					playMusic.SendMessage("PlayMusic", "selectroad");
				}
				ScenesInit.initScene(3);
			}
			
			//Music
			if (GUI.Button(soundRect, string.Empty, soundBtnStyle))
			{
				// Stops or starts the music, stores 0 or 1 in the form Start reads on the next
				// launch, swaps the button image, and then flips Common.isMusic.
				if(Common.isMusic)
				{
								
					playMusic.SendMessage("CloseMusic");
					dataHandler.saveMusicStatus(0);
					soundBtnStyle.normal.background = soundOffBtn;
				}
				else
				{
					playMusic.SendMessage("PlayMusic", "homepage");
					dataHandler.saveMusicStatus(1);
					soundBtnStyle.normal.background = soundOnBtn;
				}
				//Reverse status
				Common.isMusic = !Common.isMusic;
			}
			
			//Gift
			if(Common.isGiftUsed == 1)
			{
				// frameCounter is 0 or 1 and picks the gift frame; the button over it is invisible
				// except while pressed.
				GUI.DrawTexture(giftBtnRect, giftBtn[frameCounter]);
				if(GUI.Button(giftBtnRect, string.Empty, giftBtnStyle))
				{
					// Claiming clears the pending flag in memory and in storage, and records the
					// time through GiftConfig, before the rewards are granted.
					Common.isGiftUsed = 0;
					dataHandler.saveIsGiftUsed(0);
					GiftConfig.SaveGiftUsedTime();
					
					// Each gift array holds a kind and a count: kind 0 is gems, 1 rockets and 2
					// nitro; any other kind grants nothing and leaves that slot's icon and count
					// as they were. Example: gift1 = {1, 3} shows the rocket icon with x 3 and
					// stores 3 gift rockets. If both gifts are the same kind, the second amount
					// replaces the first.
					int[] gift1 = GiftConfig.GetGiftStyle1();
					int[] gift2 = GiftConfig.GetGiftStyle2();
					
					switch(gift1[0])
					{
					case 0:
						gift1Icon = giftGemIcon;
						gift1Count = gift1[1];
						dataHandler.saveGiftGemAmount(gift1[1]);
						Common.giftGemCount = gift1[1];
						break;
					case 1:
						gift1Icon = giftRocketIcon;
						gift1Count = gift1[1];
						dataHandler.SaveGiftRocketAmount(gift1[1]);
						Common.giftRocketCount = gift1[1];
						break;
					case 2:
						gift1Icon = giftNitroIcon;
						gift1Count = gift1[1];
						dataHandler.SaveGiftNitroAmount(gift1[1]);
						Common.giftNitroCount = gift1[1];
						break;
					}
					
					switch(gift2[0])
					{
					case 0:
						gift2Icon = giftGemIcon;
						gift2Count = gift2[1];
						dataHandler.saveGiftGemAmount(gift2[1]);
						Common.giftGemCount = gift2[1];
						break;
					case 1:
						gift2Icon = giftRocketIcon;
						gift2Count = gift2[1];
						dataHandler.SaveGiftRocketAmount(gift2[1]);
						Common.giftRocketCount = gift2[1];
						break;
					case 2:
						gift2Icon = giftNitroIcon;
						gift2Count = gift2[1];
						dataHandler.SaveGiftNitroAmount(gift2[1]);
						Common.giftNitroCount = gift2[1];
						break;
					}
					
					isGiftScreenOn = true;
				}
			}
			
			// The top-left recommendation icon is drawn at its own pixel size, unscaled. A
			// downloaded icon opens its entry's url; the default icon opens a fixed store page.
			if(recommandIcon1 != null)
			{
				if(GUI.Button(new Rect(0, 0, recommandIcon1.width, recommandIcon1.height), recommandIcon1, GUIStyle.none))
				{
					Application.OpenURL(fieldModel.url);
				}
			}
			else
			{
				if(GUI.Button(new Rect(0, 0, defaultRecommandIcon1.width, defaultRecommandIcon1.height), defaultRecommandIcon1, GUIStyle.none))
				{
					Application.OpenURL("http://market.android.com/details?id=com.melrarel.games.slotmachine");
				}
			}
		}
	}
	
	/// <summary>
	/// Returns true for run counts 10, 30, 60, 100, 150 and so on, where each gap is 10 more than
	/// the one before. limit walks these values as count passes each one, and i is the gap factor.
	/// Example for 30: count reaches 10, i becomes 2, and limit becomes 10 + 20 = 30, which equals
	/// time, so the result is true. For 20, the loop ends at count 19 with limit 30, so the result
	/// is false. Zero, negatives and other values below 10 return false.
	/// </summary>
	bool isRateDisplay(int time)
	{
		if(time == 10) return true;
		
		int i = 1;
		int limit = 10;
		for(int count = 1; count < time; count++)
		{
			if(count%10 == 0 && limit == count)
			{
				i++;
				limit = limit + i * 10;
				if(time == limit) return true;
			}
		}
				
		return false;
	}
	
	/// <summary>
	/// Wraps frameCounter over the gift frames, which gives 0, 1, 0, 1 with two frames.
	/// </summary>
	void PlayLoop()
	{
		frameCounter = (frameCounter + 1) % giftBtn.Length;
	}
	
	/// <summary>
	/// Runs on its own thread and blocks on the web request. A failure to load or query the
	/// document is logged and leaves xmlData null; dataUpdate then becomes an empty DataOfUpdate
	/// and the update screen stays off.
	/// </summary>
	void GetUpdateInfo()
	{
		XmlNodeList xmlData = null;
		try
		{
			XmlDocument xmlDoc = new XmlDocument();
			XmlReaderSettings settings = new XmlReaderSettings();
			// DTD processing is refused, so the remote document cannot bring in DTD declarations
			// or entities.
			settings.ProhibitDtd = true;
			using(XmlReader reader = XmlReader.Create("http://updates.example/update/gto_racing_google_en_update.xml", settings))
			{
				xmlDoc.Load(reader);
			}
			// The entries are the children of the aeconfig root. SelectSingleNode returns null
			// when that root is absent, and the resulting exception is caught by the handler
			// below.
			xmlData = xmlDoc.SelectSingleNode("aeconfig").ChildNodes;
		}
		catch(Exception ex)
		{
			Debug.Log("Load xml error: " + ex.Message);
		}
		
		dataUpdate = new DataOfUpdate();
		if(xmlData != null && xmlData.Count > 0)
		{
			// Each accepted entry overwrites dataUpdate, so the last one before the loop stops is
			// the one shown. The screen turns on if any accepted entry has a versionCode above
			// Common.currentVersionCode.
			foreach( XmlElement xe in xmlData )
			{
				// Stops at the first entry whose link lacks that marker, before it changes dataUpdate.
				if(!xe.GetAttribute("link").Contains("racingcar")) break;
				dataUpdate.versionCode = int.Parse(xe.GetAttribute("versioncode"));
				dataUpdate.title = xe.GetAttribute("title");
				dataUpdate.link = xe.GetAttribute("link");
				// Regex.Unescape turns escape sequences such as \n in the attribute into real
				// characters for the multi-line label.
				dataUpdate.desc = System.Text.RegularExpressions.Regex.Unescape(xe.GetAttribute("description"));
				
				if(dataUpdate.versionCode > Common.currentVersionCode)
				{
					isUpdateScreenOn = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Runs on its own thread. After RecommandHandler.ObtainRecommand() runs, it caches each
	/// entry's two images under dataPath as name.png and name2.png. Files already present are kept,
	/// so each name's images download once. The flags at the end are raised only when the list has
	/// entries, which tells Update to load the icons.
	/// </summary>
	void GetRecommand()
	{
		RecommandHandler.ObtainRecommand();
		
		if(RecommandModel.fieldList.Count > 0)
		{
			// This loop variable hides the static fieldModel field; the static one is set only in
			// GetRecommandField.
			foreach(FieldModel fieldModel in RecommandModel.fieldList)
			{
				// An entry whose name would resolve outside dataPath is skipped entirely, so
				// neither of its files is written.
				if(!IsInsideDataPath(dataPath + "/" + fieldModel.name + ".png")
					|| !IsInsideDataPath(dataPath + "/" + fieldModel.name + "2.png"))
				{
					continue;
				}
				if(!File.Exists(dataPath + "/" + fieldModel.name + ".png"))
				{
					DownLoadWebImage(fieldModel.icon, dataPath + "/" + fieldModel.name + ".png");
				}
				if(!File.Exists(dataPath + "/" + fieldModel.name + "2.png"))
				{
					DownLoadWebImage(fieldModel.icon2, dataPath + "/" + fieldModel.name + "2.png");
				}
				
			}
			
			isRecommand = true;
			isFinishDownloadRecommand = true;
		}
	}
	
	/// <summary>
	/// Started by Update on the main thread. All the work happens before the first yield, so it
	/// completes within the StartCoroutine call, and the final wait only delays the coroutine's
	/// end. With an empty list, the previous static fieldModel is reused. A missing file leaves
	/// that icon unchanged; an unreadable one sets it to null, and OnGUI then shows the default
	/// icon.
	/// </summary>
	IEnumerator GetRecommandField()
	{
		if(RecommandModel.fieldList.Count > 0)
		{
			fieldModel = RecommandModel.GetField();
		}
		
		if(fieldModel != null
			&& IsInsideDataPath(dataPath + "/" + fieldModel.name + ".png")
			&& IsInsideDataPath(dataPath + "/" + fieldModel.name + "2.png"))
		{
			if(File.Exists(dataPath + "/" + fieldModel.name+".png"))
			{
				string file = dataPath + "/" + fieldModel.name + ".png";
				// The sizes given are only the starting texture size; LoadImage resizes the
				// texture to the PNG's own dimensions.
				recommandIcon1 = LoadLocalRGBA32Image(file,165,225);
			}
			if(File.Exists(dataPath + "/" + fieldModel.name + "2.png"))
			{
				string file = dataPath + "/" + fieldModel.name + "2.png";
				recommandIcon2 = LoadLocalRGBA32Image(file,346,200);
			}
		}
		
		yield return new WaitForSeconds(0.1f);
	}
	
	/// <summary>
	/// Resolves both paths and accepts the file only if it lies under dataPath. The separator is
	/// appended so that a sibling folder sharing the prefix fails: with base /data/files,
	/// /data/files2/a.png does not start with /data/files/. A name containing .. is resolved first,
	/// so /data/files/../a.png becomes /data/a.png and is refused. The comparison is ordinal and
	/// case-sensitive, and any exception from GetFullPath yields false.
	/// </summary>
	private bool IsInsideDataPath(string file)
	{
		try
		{
			string basePath = Path.GetFullPath(dataPath);
			if(!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				basePath += Path.DirectorySeparatorChar;
			}
			return Path.GetFullPath(file).StartsWith(basePath, StringComparison.Ordinal);
		}
		catch(Exception)
		{
			return false;
		}
	}
	
	/// <summary>
	/// Reads the whole file and decodes it into a new RGBA32 texture without mipmaps. Any exception
	/// while reading is printed and null is returned, which callers treat as no icon.
	/// </summary>
	Texture2D LoadLocalRGBA32Image(string file, int width, int hight)
	{
		try
		{
			byte[] tex = File.ReadAllBytes(file);
			Texture2D image = new Texture2D(width, hight, TextureFormat.RGBA32, false);
			image.LoadImage(tex);
			return image;
		}
		catch(Exception ex)
		{
			print(ex.ToString());
			return null;
		}
	}
	
	/// <summary>
	/// Synchronous download, so it is only called from the worker thread. It overwrites any
	/// existing file at Path; a failed download is logged and leaves no file there.
	/// </summary>
	void DownLoadWebImage(string Url, string Path)
	{
		WebResponse rsp = null;
		Stream stream = null;
		FileStream file = null;
		try
		{
		WebRequest req = WebRequest.Create(Url);  
	    rsp = req.GetResponse();  
	    stream = rsp.GetResponseStream();  
	    file = File.Open(Path, FileMode.Create); 
	    byte[] buffer = new byte[1024];  
	    // offset starts at 1 only so the loop is entered. It then holds the byte count of each
	    // read, and the loop ends after a read returns 0, whose Write of 0 bytes adds nothing.
	    int offset = 1;  
	    while (offset > 0)  
	    {  
	       offset = stream.Read(buffer, 0, 1024);  
	       file.Write(buffer, 0, offset);  
	    }
	    file.Close();  
	    stream.Close();  
	    file.Dispose();  
	    stream.Dispose();  
	    req = null;  
	    rsp = null;  
		}
		catch(Exception ex)
		{
			print(ex.ToString());
			// Closes whatever was opened before the failure. Deleting the opened file keeps a
			// partial image from being skipped by GetRecommand as already present.
			if(rsp != null) rsp.Close();
			if(stream != null) stream.Close();
			if(file != null)
			{
				file.Close();
				File.Delete(Path);
			}
		}
	}
	
	/// <summary>
	/// Returns the whole days elapsed since the parsed local timestamp, truncated: 2.9 days gives
	/// 2, and a time in the future gives zero or a negative count. A string that DateTime.Parse
	/// rejects, including null, yields 3.
	/// </summary>
	int IntervalTime(string last)
	{
		try{
			TimeSpan span = DateTime.Now - DateTime.Parse(last);
			return (int)span.TotalDays;
		}catch{}
		return 3;
	}
	
	/// <summary>
	/// Normalized texture coordinates for the background: 95% of the width starting 4% in from the
	/// left, and 99% of the height starting at the bottom edge. The edges are cropped and the rest
	/// is stretched to fill the screen.
	/// </summary>
	Rect GetBgScale()
	{
		return new Rect(0.04f, 0f, 0.95f, 0.99f);
	}
	
	/// <summary>
	/// Public handler that acts only on the string updateData; any other string does nothing. It
	/// resets the in-memory player state in Common, but only the road, the motor and the current
	/// user are written through dataHandler here.
	/// </summary>
	public void Message(string str)
	{
		if(str.Equals("updateData"))
		{
			Common.highScore = 0;
			Common.currentMotor = 0;
			Common.gameRoad = 0;
			dataHandler.saveCurrentRoad(0);
			dataHandler.saveCurrentMotor(0);
			Common.currentUser = string.Empty;
			dataHandler.saveCurrentUser(string.Empty);
			Common.runTime = 0;
			Common.playTime = 0;
			Common.isVibrat = true;
			Common.isMph = true;
			Common.lastRunTime = string.Empty;
		}
	}
}
