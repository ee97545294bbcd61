/*
 * Stands in for a scene file: it creates, names and tags the objects the game's scripts look up,
 * all in one pass. Build makes the objects in a fixed order, adds the scripts to them, and fills
 * the public fields those scripts read with other scene objects, blank named textures and GUI
 * styles. Three helpers make a tagged object, a child transform for a score text, and a named
 * texture or style. The music object and the arrow and back textures are made once and handed to
 * several screens, so those screens share them.
 */
using UnityEngine;

/// <summary>
/// Builds the scene the game's scripts expect, as the engine loads it from the scene file: the four
/// screen cameras, the screen switcher, the music, the car models and prefabs, the road, the store
/// object, and every inspector field the scripts read (blank art of plausible size).
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// The order of creation is the order of the scene, so moving a block can change which object's
    /// scripts start first.
    /// </summary>
    public static void Build()
    {
        // First, so that its Start switches the screens before the others start.
        Make("ScenesInit", "Untagged").AddComponent<ScenesInit>();

        // One music object serves the home page and both selection screens, which all get a
        // reference to it below.
        GameObject music = Make("playMusic", "Untagged");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicPlayer>();

        GameObject gameCamera = Make("Main Camera", "MainCamera");
        gameCamera.AddComponent<Camera>();
        // Tilts the race camera 25 degrees down about the x axis.
        gameCamera.transform.rotation = Quaternion.Euler(new Vector3(25, 0, 0));
        // CameraScript.Awake indexes this array with Common.currentMotor, so its five entries
        // allow currentMotor values 0 to 4.
        GameObject[] prefabs = new GameObject[5];
        for (int i = 0; i < prefabs.Length; i++)
        {
            // Prefabs are assets, not scene objects: inactive, so nothing finds or runs them.
            prefabs[i] = Make("moto00" + i + "_full", "Player");
            prefabs[i].AddComponent<BoxCollider>();
            prefabs[i].AddComponent<Car>();
            prefabs[i].SetActive(false);
        }
        gameCamera.AddComponent<CameraScript>().motoPrefabs = prefabs;
        gameCamera.AddComponent<Dashboard>();
        gameCamera.AddComponent<GameInfo>();
        GUIPause pause = gameCamera.AddComponent<GUIPause>();
        // The pause menu stays off until Dashboard.Update turns it on when Escape is pressed.
        pause.enabled = false;
        pause.pauseBg = Tex("pauseBg", 800, 1280);
        pause.title = Tex("title", 400, 120);
        pause.replayBtn = Tex("replayBtn", 160, 160);
        pause.resumeBtn = Tex("resumeBtn", 200, 200);
        pause.menuBtn = Tex("menuBtn", 160, 160);
        pause.soundBtn = Tex("soundBtn", 100, 100);
        pause.soundOnBtn = Tex("soundOnBtn", 100, 100);
        pause.vibrationBtn = Tex("vibrationBtn", 100, 100);
        pause.vibrationOnBtn = Tex("vibrationOnBtn", 100, 100);
        pause.pauseSkin = new GUISkin();
        // The style names are the ones the pause skin's custom styles are found by; each style
        // reuses the texture field set above.
        pause.pauseSkin.customStyles = new GUIStyle[] {
            Style("replayBtn", pause.replayBtn), Style("resumeBtn", pause.resumeBtn), Style("menuBtn", pause.menuBtn),
            Style("soundBtn", pause.soundBtn), Style("vibrateBtn", pause.vibrationBtn) };

        // A child of the race camera, so it starts when the race is on.
        GameObject glow = Make("GlowLight", "Untagged");
        glow.transform.parent = gameCamera.transform;
        glow.AddComponent<GlowControl>();

        GameObject hole = Make("SpeedUpHole", "Untagged");
        hole.AddComponent<BoxCollider>();
        hole.AddComponent<IntoHole>();

        GameObject road = Make("RoadInit", "Untagged");
        RoadInit roadInit = road.AddComponent<RoadInit>();
        // Six sections at indexes 0 to 5, named Section1 to Section6. RoadInit shows index
        // section-1 and index section%6, so entering section 6 shows indexes 5 and 0 and the road
        // wraps around.
        roadInit.sections = new GameObject[6];
        for (int i = 1; i <= 6; i++)
        {
            roadInit.sections[i - 1] = Make("Section" + i, "Untagged");
            roadInit.sections[i - 1].transform.parent = road.transform;
            // Each section gets its own trigger, tagged intohole1 to intohole6 so that it can be
            // told apart by its tag.
            GameObject trigger = Make("RoadTrigger" + i, "intohole" + i);
            trigger.AddComponent<BoxCollider>();
            trigger.AddComponent<RoadDisplay>();
        }

        GameObject block = Make("RoadBlock", "Untagged");
        // The block sits 40 units ahead on z. Car.OnTriggerEnter crashes the car when the collider
        // it enters has a RoadBlock.
        block.transform.position = new Vector3(0, 0, 40);
        block.AddComponent<BoxCollider>();
        block.AddComponent<Renderer>();
        block.AddComponent<RoadBlock>().isEnabled = true;
        GameObject small = Make("SmallCarCollider", "Untagged");
        // Parented to the block so the scoring trigger moves along with it; each score text is in
        // turn a child of this object.
        small.transform.parent = block.transform;
        small.AddComponent<BoxCollider>();
        SmallCarCollider scoring = small.AddComponent<SmallCarCollider>();
        scoring.levelTexture = ScoreText("levelTexture", small);
        scoring.zeroNomalTexture = ScoreText("zeroNomalTexture", small);
        scoring.threeNomalTexture = ScoreText("threeNomalTexture", small);
        scoring.fiveNomalTexture = ScoreText("fiveNomalTexture", small);
        scoring.addBlueNomalTexture = ScoreText("addBlueNomalTexture", small);
        scoring.addGreenNomalTexture = ScoreText("addGreenNomalTexture", small);

        GameObject home = Make("HomePageUI", "HomePageUI");
        GUIHomepage homepage = home.AddComponent<GUIHomepage>();
        homepage.rankUI = home.AddComponent<RankUI>();
        homepage.rankBg = Tex("rankBg", 800, 1280);
        homepage.rank_title = Tex("rank_title", 400, 100);
        homepage.rankBack = Style("rankBack", Tex("rankBack", 200, 90));
        homepage.playMusic = music;

        string[] models = { "BMWZ4Mdl", "FerrariMdl", "LambMdl", "BMWI8Mdl", "TractorMdl" };
        for (int i = 0; i < models.Length; i++)
        {
            // The five models are spread 30 apart along x, from 2790 to 2910, at height 20.
            Make(models[i], "Untagged").transform.position = new Vector3(2790 + 30 * i, 20, 0);
        }
        Make("PorEff", "PorEff");

        SelectMoto selectMoto = Make("SelectMotoScene", "SelectMotoScene").AddComponent<SelectMoto>();
        selectMoto.playMusic = music;
        selectMoto.next = Tex("next", 100, 150);
        selectMoto.nextOn = Tex("nextOn", 100, 150);
        selectMoto.prew = Tex("prew", 100, 150);
        selectMoto.prewOn = Tex("prewOn", 100, 150);
        selectMoto.backBtn = Tex("backBtn", 150, 100);
        selectMoto.backBtnOn = Tex("backBtnOn", 150, 100);
        selectMoto.motoDescBg = Tex("motoDescBg", 600, 500);

        SelectRoad selectRoad = Make("SelectRoadScene", "SelectRoadScene").AddComponent<SelectRoad>();
        selectRoad.playMusic = music;
        // The road screen reuses the car screen's arrow and back textures, not copies of them.
        selectRoad.next = selectMoto.next;
        selectRoad.nextOn = selectMoto.nextOn;
        selectRoad.prew = selectMoto.prew;
        selectRoad.prewOn = selectMoto.prewOn;
        selectRoad.backBtn = selectMoto.backBtn;
        selectRoad.backBtnOn = selectMoto.backBtnOn;
        selectRoad.roadDescBg = Tex("roadDescBg", 600, 500);

        Make("IAPInterface", "Untagged").AddComponent<IAPInterface>();
    }

    /// <summary>
    /// Every object gets a tag here, even the ones given "Untagged".
    /// </summary>
    private static GameObject Make(string name, string tag)
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        return o;
    }

    /// <summary>
    /// Returns the transform, since the score-text fields hold transforms and not objects.
    /// </summary>
    private static Transform ScoreText(string name, GameObject parent)
    {
        GameObject text = Make(name, "Untagged");
        text.transform.parent = parent.transform;
        return text.transform;
    }

    /// <summary>
    /// The textures are blank. Their name is the text the host's tap command compares drawn items
    /// against.
    /// </summary>
    private static Texture2D Tex(string name, int width, int height)
    {
        Texture2D texture = new Texture2D(width, height);
        texture.name = name;
        return texture;
    }

    private static GUIStyle Style(string name, Texture2D background)
    {
        GUIStyle style = new GUIStyle();
        style.name = name;
        style.normal.background = background;
        return style;
    }
}
