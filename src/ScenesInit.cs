/*
 * Switches the game between four screens (home UI, gameplay, moto select, road select) by
 * activating one tagged root object and enabling the matching components while turning the rest
 * off. On its first Start the component finds the four roots by tag, caches them and their
 * components in static fields, then applies the layout for the current static mode. Afterwards any
 * code can call initScene to switch layouts without a reference to an instance. initScene relies
 * on those statics, which only Start assigns here, so calling it before Start has run hits null
 * references.
 */
using UnityEngine;

public class ScenesInit : MonoBehaviour {

    /// <summary>
    /// Roots of the four layouts. They are static so that the static initScene can reach them.
    /// </summary>
    public static GameObject UICamera,gameCamera,selectCamera,selectRoadCamera;
    public static CameraScript gameComponent;
    public static Dashboard dashBoard;
    public static GameInfo gameInfo;
    public static GUIHomepage homepage;
    public static SelectMoto selectMoto;
    public static SelectRoad selectRoad;
    public static GameObject fence;
    public static GameObject flash;
    public static GameObject select_moto_floor;
    /// <summary>
    /// Limits the tag lookup and the first layout to one run per component instance.
    /// </summary>
    private bool isFirst = true;
    /// <summary>
    /// Static backing store, so the value is shared by every instance and is kept for the next
    /// Start.
    /// </summary>
    private static int _mode;
    /// <summary>
    /// Values 0 to 3 select the layout used by Start: 0 home, 1 gameplay, 2 moto select, 3 road
    /// select.
    /// </summary>
    public static int mode
    {
        get
        {
            return _mode;
        }
        set
        {
            _mode = value;
            // Only gameplay mode shows the banner. For example, mode = 1 shows it, while 0, 2, 3
            // or any out-of-range value hides it.
            if (value == 1)
            {
                AndTrack.ShowBanner();
            }
            else
            {
                AndTrack.HideBanner();
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        if (isFirst)
        {
            // FindGameObjectWithTag only finds active objects, so all four roots must be active at
            // this point. The layout below deactivates three of them, which is why they are looked
            // up once and cached.
            gameCamera = GameObject.FindGameObjectWithTag("MainCamera");
            UICamera = GameObject.FindGameObjectWithTag("HomePageUI");
            selectCamera = GameObject.FindGameObjectWithTag("SelectMotoScene");
            selectRoadCamera = GameObject.FindGameObjectWithTag("SelectRoadScene");
            
            // GetComponentInChildren searches the object itself and then its children, so each
            // component may sit on the root or below it.
            gameComponent = gameCamera.GetComponentInChildren<CameraScript>();
            dashBoard = gameCamera.GetComponentInChildren<Dashboard>();
            gameInfo = gameCamera.GetComponentInChildren<GameInfo>();
            homepage = UICamera.GetComponentInChildren<GUIHomepage>();
            selectMoto = selectCamera.GetComponentInChildren<SelectMoto>();
            selectRoad = selectRoadCamera.GetComponentInChildren<SelectRoad>();

            // A mode outside 0 to 3 matches no case, so every object and component keeps the state
            // it has in the scene.
            switch (mode)
            {
                case 0:
                    // In each case exactly one root is active. The static CameraScript.moto is
                    // active only together with the gameplay camera, in case 1.
                    UICamera.active = true;
                    gameCamera.active = false;
                    selectCamera.active = false; 
                    selectRoadCamera.active = false;
                    CameraScript.moto.active = false;
                    // The components are switched separately from their roots, so a component can
                    // stay disabled even when its root is active.
                    homepage.enabled = true;
                    gameComponent.enabled = false;
                    dashBoard.enabled = false;
                    gameInfo.enabled = false;
                    selectMoto.enabled = false;
                    selectRoad.enabled = false;
                    break;
                case 1:
                    UICamera.active = false;
                    gameCamera.active = true;
                    selectCamera.active = false;
                    selectRoadCamera.active = false;
                    CameraScript.moto.active = true;
                    homepage.enabled = false;
                    selectMoto.enabled = false;
                    selectRoad.enabled = false;
                    gameComponent.enabled = true;
                    dashBoard.enabled = true;
                    gameInfo.enabled = true;
                    break;
                case 2:
                    UICamera.active = false;
                    gameCamera.active = false;
                    selectCamera.active = true; 
                    selectRoadCamera.active = false;
                    CameraScript.moto.active = false;
                    homepage.enabled = false;
                    selectMoto.enabled = true;
                    selectRoad.enabled = false;
                    gameComponent.enabled = false;
                    dashBoard.enabled = false;
                    gameInfo.enabled = false;
                    break;
                case 3:
                    UICamera.active = false;
                    gameCamera.active = false;
                    selectCamera.active = false; 
                    selectRoadCamera.active = true;
                    CameraScript.moto.active = false;
                    homepage.enabled = false;
                    selectMoto.enabled = false;
                    selectRoad.enabled = true;
                    gameComponent.enabled = false;
                    dashBoard.enabled = false;
                    gameInfo.enabled = false;
                    break;
            }
            isFirst = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The parameter hides the static mode property, so this call does not update mode or the
    /// banner. A caller that needs both must also set ScenesInit.mode. The cases copy Start's
    /// switch, so a change to any layout has to be made in both places.
    /// </summary>
    public static void initScene(int mode)
    {
      // As in Start, a value outside 0 to 3 leaves every object unchanged.
      switch (mode)
      {
         case 0:
              UICamera.active = true;
              gameCamera.active = false;
              selectCamera.active = false; 
              selectRoadCamera.active = false;
              CameraScript.moto.active = false;
              homepage.enabled = true;
              gameComponent.enabled = false;
              dashBoard.enabled = false;
              gameInfo.enabled = false;
              selectMoto.enabled = false;
              selectRoad.enabled = false;
              break;
          case 1:
              UICamera.active = false;
              gameCamera.active = true;
              selectCamera.active = false; 
              selectRoadCamera.active = false;
              CameraScript.moto.active = true;
              homepage.enabled = false;
              selectMoto.enabled = false;
              selectRoad.enabled = false;
              gameComponent.enabled = true;
              dashBoard.enabled = true;
              gameInfo.enabled = true;
              break;
          case 2:
              UICamera.active = false;
              gameCamera.active = false;
              selectCamera.active = true; 
              selectRoadCamera.active = false;
              CameraScript.moto.active = false;
              homepage.enabled = false;
              selectMoto.enabled = true;
              selectRoad.enabled = false;
              gameComponent.enabled = false;
              dashBoard.enabled = false;
              gameInfo.enabled = false;
              break;
          case 3:
              UICamera.active = false;
              gameCamera.active = false;
              selectCamera.active = false; 
              selectRoadCamera.active = true;
              CameraScript.moto.active = false;
              homepage.enabled = false;
              selectMoto.enabled = false;
              selectRoad.enabled = true;
              gameComponent.enabled = false;
              dashBoard.enabled = false;
              gameInfo.enabled = false;
              break;
      }
    }
}
