/*
 * Drives the board camera from touch input. EasyTouch events set shared state (isOnDrag,
 * directionSwipe, speed, coinToSwipe), and Update reads it each frame to advance pathPosition
 * along an iTween path, cast a ray down to the floor, place the character follow target and lerp
 * the camera rig after it. Station taps run a select-then-confirm flow: the first tap previews
 * with a cursor object and a navmesh trail, and the second tap moves the player. The flags
 * isScripted, isOnCinematic and isInStationEffect block that input while iTween moves or station
 * visits run. Coroutines fade between this camera and the panorama, shop, temple, relay and
 * encounter cameras, and back again.
 */
using UnityEngine;
using System.Collections;
using HedgehogTeam.EasyTouch;
using System.Collections.Generic;
using UnityEngine.UI;

public class CameraNewControlsScript : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake so other scripts can reach this controller without a lookup. If several
    /// instances exist, the last one to wake overwrites it.
    /// </summary>
    public static CameraNewControlsScript ccs;

    /// <summary>
    /// Only this object's rotation is read. Station tap particles are instantiated with
    /// taptapCloudsEffect.transform.rotation, so changing this prefab's rotation turns every
    /// station tap effect.
    /// </summary>
    public GameObject taptapCloudsEffect;

    /// <summary>
    /// dottedTrail_Prefab is instantiated at the current player on every station preview that
    /// passes the forward-only test, then steered toward the station by its NavMeshAgent. The live
    /// instance is kept in dottedTrail.
    /// </summary>
    public GameObject cursor_Prefab, dottedTrail_Prefab;
    /// <summary>
    /// Spawned at the ray hit point when a tap lands on an object tagged Continent, Ocean or Foret.
    /// The water effect is lifted 0.25 units on y; the other two sit on the hit point.
    /// </summary>
    public GameObject groundImpactEffect, waterImpactEffect, forestImpactEffect;

    /// <summary>
    /// Rig position stored by SaveOriginPoint and used as the target of the four-second
    /// BackToOriginPoint tween.
    /// </summary>
    private Vector3 originPoint;

    //TUTORIAL
    private int currentTutorial;

    //Cursor
    private GameObject cursor;
    /// <summary>
    /// Current trail instance. Together with ObjectsPoolScript.op.curseur it marks a live station
    /// preview. Every reset path checks both, parks the cursor at (-1000, -1000, 0) and destroys
    /// this trail, so a cursor without a trail is left alone by those paths.
    /// </summary>
    private GameObject dottedTrail;

    private Vector3 localPos;

    //Station intéractive
    private float rayLength = 5f;

    //POSITION SUR LE PATH
    public EasyTouch.SwipeDirection directionSwipe = EasyTouch.SwipeDirection.None;

    //CAMERA PATH
    public Transform[] controlPath;
    /// <summary>
    /// Sampled instead of controlPath when GameManager.gm.isAidoToTokyo is true. DetectKeys then
    /// also swaps which swipe direction raises pathPosition, so each path is walked with the
    /// opposite swipe sense.
    /// </summary>
    public Transform[] controlPathAlternative;
    /// <summary>
    /// Follow target for the rig. MoveCharacter puts it on the path floor, MoveCameraToStation and
    /// MoveCameraToBatiment jump it to a building, and MoveCamera lerps the camera's parent toward
    /// its x and z plus offset.
    /// </summary>
    public Transform character;
    /// <summary>
    /// Parameter along the active control path. DetectKeys keeps swipe-driven values between 0 and
    /// just under 1, MoveCameraToStation sets it from a station id, and the tutorial adds 0.01 per
    /// second. FindFloorAndRotation takes it modulo 1, so a value of 1 or more wraps back to the
    /// path start.
    /// </summary>
    public float pathPosition = 0f;
    /// <summary>
    /// Reused by FindFloorAndRotation for the downward ray. floorPosition is only copied from it
    /// when the ray hits.
    /// </summary>
    private RaycastHit hit;
    /// <summary>
    /// Base walking speed in path units per second. Start copies it into speed, and On_Drag adds to
    /// it a bonus that grows with drag distance.
    /// </summary>
    public float speedStart;
    /// <summary>
    /// Rate per second at which DetectKeys changes pathPosition. On_DragStart zeroes it, and
    /// On_Drag also sets it to 0 when the finger moves no more than one pixel on both axes, so
    /// holding still stops the walk.
    /// </summary>
    private float speed;
    public float speedMax;
    /// <summary>
    /// Its x and z are added to the character position to get the rig's target. offset.y is added
    /// to the rig's current height each time a target is built.
    /// </summary>
    public Vector3 offset;
    
    //Direction
    public enum Direction
    {
        Forward,
        Reverse
    };

    private Direction characterDirection;

    /// <summary>
    /// Last point where the downward ray from the path hit a collider. When the ray misses, the
    /// previous value stays and the human character does not move that frame.
    /// </summary>
    private Vector3 floorPosition;
    /// <summary>
    /// Cached in Start. Update, On_Pinch and the drag handlers act only while this Camera is
    /// enabled, so disabling it for a station view also stops board movement and pinch zoom.
    /// </summary>
    private Camera camera;

    /// <summary>
    /// Scale for the joystick axes set in SetJoystickSpeedWithZoom. The sensitivity works out to
    /// this value at local z 0 and to twice this value at zoomMin.
    /// </summary>
    public float speedTranslationMax;
    /// <summary>
    /// Bounds of this camera's local z. Pinch handling snaps to them, pairing zoomMax with local y
    /// -6.18 and zoomMin with local y 3.56. ZoomAuto tweens z toward zoomMax and BackToNormalZoom
    /// tweens it back toward zoomMin.
    /// </summary>
    public float zoomMax, zoomMin;
    public float speedZoom;
    /// <summary>
    /// Scratch copy of the panorama camera's local position, used by the clamp at the end of
    /// Update.
    /// </summary>
    private Vector3 vPos;

    /// <summary>
    /// Set by SetIsCenterCamera only when no scripted move runs, and cleared when CenterCamera
    /// starts its tween.
    /// </summary>
    public bool isCenterCamera;
    /// <summary>
    /// While true, Update skips all board movement. CenterCamera and BackToNormalZoom set it.
    /// EndScriptedCamera and FinishZoom clear it when iTween calls them by name as oncomplete
    /// messages, and HideEchoppe clears it too.
    /// </summary>
    public bool isScripted;
    /// <summary>
    /// Also blocks Update and station taps. StartIAGame clears it through EndCinematicCamera when
    /// the back-to-origin tween completes.
    /// </summary>
    public bool isOnCinematic;
    /// <summary>
    /// isOnDrag is raised by On_DragStart and dropped by the LerpCamera coroutine after the drag
    /// ends. isOnPinch lasts from the first accepted pinch frame until On_PinchEnd.
    /// isBetweenJourney is cleared by FinishMoveToPath.
    /// </summary>
    public bool isOnDrag, isOnPinch, isBetweenJourney;

    /// <summary>
    /// Refreshed each Update from UIManager.uim.currentPlayer. If that is null, the value from an
    /// earlier frame is kept.
    /// </summary>
    private PlayerClass currentPlayerClass;
    /// <summary>
    /// Set when a confirmed station move succeeds and cleared at the end of each station coroutine.
    /// While it is true, station taps from the board and from the map are ignored, so a second move
    /// cannot start mid-visit.
    /// </summary>
    public bool isInStationEffect;

    /// <summary>
    /// When true during the tutorial, Update advances the path on its own each frame, whatever the
    /// drag state. While it is set, human swipes are not read. StopTutoTravelling clears it.
    /// </summary>
    public bool cameraTravelling;

    //TUTORIAL
    public bool tutoShopDone, tutoCollectionDone, tutoRelaisDone, tutoAchievements;

    /// <summary>
    /// Each flag lets the matching tutorial help panel show only once. The confirm path shows the
    /// panel for the station type entered and sets its flag, and nothing here resets them.
    /// </summary>
    public bool firstTimeRelais, firstTimeTemple, firstTimeRencontre, firstTimeRiziere, firstTimeMontagne, firstTimeMer, firstTimeSourceChaude, firstTimeFerme;

    //CAMERAS
    public GameObject haloPrefab;

    /// <summary>
    /// The station cameras below are switched with ActivateCamera and DeactivateCamera, which need
    /// a Camera component on each. While cameraPanoramas is active, drags move its local x and
    /// Update holds its local z.
    /// </summary>
    public GameObject cameraPanoramas;
    public GameObject cameraEchoppe;
    public GameObject cameraTemple;
    public GameObject cameraRelais;
    public GameObject cameraRencontre;

    //CANVAS
    public GameObject[] canvasMainCamera, canvasCameraPanoramas, canvasCameraTemple, canvasCameraRelais, canvasCameraRencontre;

    //SCENES
    public GameObject sceneStations, sceneRelais, sceneTemple, sceneShop, sceneRencontre, scenePanoramas;

    //ECHOPPE
    public bool firstSouvenirBought;

    /// <summary>
    /// Screen position where the current drag began. On_Drag uses the finger's distance from it to
    /// raise speed.
    /// </summary>
    private Vector2 startDragPosition;
    /// <summary>
    /// Coin under the finger when the drag began. An Up, UpLeft or UpRight swipe throws it to the
    /// temple once and clears the field; On_DragEnd also clears it.
    /// </summary>
    private GameObject coinToSwipe;

    private float temp;
    /// <summary>
    /// Path parameter actually sampled: pathPosition modulo 1.
    /// </summary>
    private float pathPercent;
    /// <summary>
    /// Point on the active control path for pathPercent. The downward floor ray starts here.
    /// </summary>
    private Vector3 coordinateOnPath;
    /// <summary>
    /// Shared by all transition code. A method assigns the animator it fades, waits, then sets
    /// isTransition false on whatever anim holds at that moment, so any call that reassigns anim in
    /// between decides which animator gets reset.
    /// </summary>
    private Animator anim;
    /// <summary>
    /// Raised by LaunchCameraPanoramaFromCollection. HidePanorama reads it, clears it, and uses it
    /// to choose between returning to a station camera and returning to the main camera.
    /// </summary>
    private bool isPanoramaFromCollection;

    /// <summary>
    /// Awake runs before any Start in the same scene load, so the static is set before other
    /// scripts read it from their Start.
    /// </summary>
    void Awake()
    {
        ccs = this;
    }

    void Start()
    {
        camera = this.GetComponent<Camera>();

        // speed begins at speedStart. On_DragStart zeroes it, and On_Drag rebuilds it from
        // speedStart on each moving frame.
        speed = speedStart;
    }

    /// <summary>
    /// Runs the board steps in a fixed order each frame: human drag, AI movement, tutorial
    /// travelling, then the follow check. The panorama clamp at the end runs even when this camera
    /// is disabled.
    /// </summary>
    void Update()
    {
        // Board control needs this camera enabled and no scripted tween or cinematic running.
        // Station cameras disable this one, which freezes everything in this block.
        if (this.camera.enabled && !isScripted && !isOnCinematic)
        {
            //Trouver le component Player des players
            if (UIManager.uim.currentPlayer)
            {
                currentPlayerClass = UIManager.uim.currentPlayer.GetComponent<PlayerClass>();
            }

            //Clavier
            if (isOnDrag && EasyTouch.GetTouchCount() <= 1 && currentPlayerClass && (!currentPlayerClass.isIA))
            {
                // Offline, a human can only walk the path while the player's piece is not already
                // moving. Online, movement does not block it.
                if (!currentPlayerClass.isMoving || ((GameManager.gm.onlineGame) && currentPlayerClass.isMoving))
                {
                    // In the tutorial, swipes are accepted only after the shop step is done and
                    // while no travelling runs. With isTutorial 0 this test passes.
                    if (PlayerPrefs.GetInt("isTutorial") == 0 || (PlayerPrefs.GetInt("isTutorial") == 1 && !cameraTravelling && tutoShopDone))
                    {
                        // iTween.Stop with no arguments stops every running tween in the scene. A
                        // swipe therefore cancels any tween still moving the camera, such as a
                        // ZoomAuto zoom, before the path step moves the rig.
                        if (iTween.tweens.Count > 0)
                        {
                            iTween.Stop();
                        }
                        // Order matters. DetectKeys changes pathPosition, FindFloorAndRotation
                        // turns it into floorPosition, and MoveCharacter moves the character
                        // there. Swapping these calls would move the character to the previous
                        // frame's point.
                        DetectKeys();
                        FindFloorAndRotation();
                        MoveCharacter();
                    }
                }
            }
            //Déplacements IA
            if (!isOnDrag && PlayerManager.pmscript.howManyIAPlayers > 0 && currentPlayerClass && currentPlayerClass.isIA
                && currentPlayerClass.isMoving)
            {
                // On AI turns, MoveCharacter only copies the AI player's position into the
                // character and lerps the rig. It reads neither swipes nor the path.
                if (PlayerPrefs.GetInt("isTutorial") == 0 || (PlayerPrefs.GetInt("isTutorial") == 1 && !cameraTravelling && tutoShopDone))
                {
                    MoveCharacter();
                }
            }
            // Tutorial travelling. FindFloorAndRotation advances pathPosition by 0.01 per second
            // on its own, and this runs even while a drag is held. Tweens are stopped so nothing
            // else moves the camera.
            if (PlayerPrefs.GetInt("isTutorial") == 1 && cameraTravelling)
            {
                if (iTween.tweens.Count > 0)
                {
                    iTween.Stop();
                }
                FindFloorAndRotation();
                MoveCharacter();
            }

            //MOVE CAMERA WITH PLAYER MOVEMENT
            if (Mathf.Abs(transform.parent.position.x - (character.position.x + offset.x)) > 0.5f)
            {
                // Follows only past a 0.5-unit dead zone, and only x is compared. With character x
                // 10 and offset.x -12 the target is -2, so a rig at -1.6 stays put and a rig at
                // -2.7 moves. AI players are skipped unless several fingers touch, because
                // MoveCharacter already moves the rig for them.
                if (EasyTouch.GetTouchCount() > 1 || (!currentPlayerClass.isIA))
                {
                    MoveCamera();
                }
            }
        }

        //Limite camera 
        if (cameraPanoramas.activeSelf && !isOnDrag)
        {

            // Outside a drag, the panorama camera's local z is held between -0.1 and 0. A z of
            // 0.05 is set to 0 and a z of -0.3 to -0.1; values from -0.1 to 0 are left as they
            // are.
            vPos = cameraPanoramas.transform.localPosition;


            if (vPos.z < 0 && vPos.z > -0.1f)
            {
                if (vPos.z > 0)
                {
                    vPos.z = 0;
                    cameraPanoramas.transform.localPosition = vPos;
                }
                else if (vPos.z < -0.1f)
                {
                    vPos.z = -0.1f;
                    cameraPanoramas.transform.localPosition = vPos;
                }
            }
            else if (vPos.z > 0)
            {
                vPos.z = 0;
                cameraPanoramas.transform.localPosition = vPos;
            }
            else if (vPos.z < -0.1f)
            {
                vPos.z = -0.1f;
                cameraPanoramas.transform.localPosition = vPos;
            }
        }
    }

    #region Listeners
    //GESTION TOUCHES

    private void OnEnable()
    {
        // Handlers are added on enable and removed on both disable and destroy. Removing a
        // delegate that is not subscribed does nothing in C#, so the second removal after a
        // disable is harmless.
        EasyTouch.On_SimpleTap += On_SimpleTap;
        EasyTouch.On_Pinch += On_Pinch;
        EasyTouch.On_PinchEnd += On_PinchEnd;
        EasyTouch.On_DragStart += On_DragStart;
        EasyTouch.On_Drag += On_Drag;
        EasyTouch.On_DragEnd += On_DragEnd;
    }

    private void OnDisable()
    {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
        EasyTouch.On_Pinch -= On_Pinch;
        EasyTouch.On_PinchEnd -= On_PinchEnd;
        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_Drag -= On_Drag;
        EasyTouch.On_DragEnd -= On_DragEnd;
    }

    private void OnDestroy()
    {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
        EasyTouch.On_Pinch -= On_Pinch;
        EasyTouch.On_PinchEnd -= On_PinchEnd;
        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_Drag -= On_Drag;
        EasyTouch.On_DragEnd -= On_DragEnd;
    }
    #endregion Listeners


    #region TAP
    /// <summary>
    /// Routes a tap by the tag or name of the picked object, with each region testing for itself.
    /// The station region is the longest. A first tap on a station previews it, and a tap on the
    /// already selected station confirms it and moves the current player.
    /// </summary>
    public void On_SimpleTap(Gesture gesture)
    {

        // A tap that picks nothing does nothing at all, including no preview reset.
        if (gesture.pickedObject)
        {
            #region Station
            // A station tap during an AI player's turn falls through to the reset branch below
            // instead of selecting.
            if (gesture.pickedObject.CompareTag("Station") && !UIManager.uim.currentPlayer.GetComponent<PlayerClass>().isIA)
            {
                // Ignored while a scripted move, cinematic or station visit runs, or when the tap
                // lands on UI.
                if (!isScripted
                    && !isOnCinematic
                    && !isInStationEffect
                    && !gesture.isOverGui)
                {

                    StationClass stationScript = gesture.pickedObject.GetComponent<StationClass>();
                    PlayerClass currentPlayer = UIManager.uim.currentPlayer.GetComponent<PlayerClass>();

                    if (!stationScript)
                    {
                        // When the collider belongs to a child, the StationClass is looked up two
                        // parents above the picked object.
                        stationScript = gesture.pickedObject.transform.parent.parent.GetComponent<StationClass>();
                    }

                    // Selection is two-step. With isSelected false, this tap previews the station;
                    // the else branch further down treats a tap on an already selected station as
                    // the confirmation.
                    if (stationScript.isSelected == false)
                    {
                        // Particles appear 0.25 above the station's sphere collider centre in
                        // world space. A station at (10, 0, 5) with an unrotated, unscaled
                        // collider centre of (0, 1, 0) gives (10, 1.25, 5).
                        Vector3 particlesPos = stationScript.gameObject.transform.TransformPoint(stationScript.gameObject.GetComponent<SphereCollider>().center) + new Vector3(0, 0.25f, 0);

                        Instantiate(stationScript.touchParticlesEffect, particlesPos, taptapCloudsEffect.transform.rotation);

                        //Ne passe pas par la dans le cas du restaurant
                        if (PlayerPrefs.GetInt("isTutorial") == 0 || (PlayerPrefs.GetInt("isTutorial") == 1 && tutoShopDone))
                            MoveCameraToStation(stationScript.gameObject);

                        //TUTORIAL:  Zone Descriptive des stations 
                        if (PlayerPrefs.GetInt("isTutorial") == 1)
                        {
                            //Activation panel descriptif des stations
                            if (tutoCollectionDone)
                            {
                                // Every station description box is hidden first, then at most one
                                // is shown for the tapped station, so boxes from an earlier tap
                                // never stay on screen.
                                UIManager.uim.guideIntro_Panel.GetComponent<Animator>().SetTrigger("Show");

                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Shop").gameObject.SetActive(false);
                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Rencontre").gameObject.SetActive(false);
                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Riziere").gameObject.SetActive(false);
                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Montagne").gameObject.SetActive(false);
                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Mer").gameObject.SetActive(false);
                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Ferme").gameObject.SetActive(false);
                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_SourceChaude").gameObject.SetActive(false);
                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Temple").gameObject.SetActive(false);
                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Relais").gameObject.SetActive(false);

                                //Player choisit une station plein
                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_StationFull").gameObject.SetActive(false);

                                //Si l'objectif est d'entrer dans une boutique pour la première fois => dialogue pour entrer dans la boutique
                                if (stationScript.type == StationClass.Stations.Echoppe)
                                {
                                    UIManager.uim.guideFirstInn_Panel.SetActive(true);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Shop").gameObject.SetActive(true);
                                }

                                else if (stationScript.type == StationClass.Stations.Rencontre)
                                {
                                    UIManager.uim.guideFirstInn_Panel.SetActive(true);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Rencontre").gameObject.SetActive(true);
                                }

                                else if (stationScript.type == StationClass.Stations.Panorama && stationScript.nom == "Panorama Riziere")
                                {
                                    // Panorama stations share one type and are told apart only by
                                    // the exact nom string. A panorama whose nom matches none of
                                    // the three shows no box.
                                    UIManager.uim.guideFirstInn_Panel.SetActive(true);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Riziere").gameObject.SetActive(true);
                                }

                                else if (stationScript.type == StationClass.Stations.Panorama && stationScript.nom == "Panorama Montagne")
                                {
                                    UIManager.uim.guideFirstInn_Panel.SetActive(true);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Montagne").gameObject.SetActive(true);
                                }

                                else if (stationScript.type == StationClass.Stations.Panorama && stationScript.nom == "Panorama Mer")
                                {
                                    UIManager.uim.guideFirstInn_Panel.SetActive(true);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Mer").gameObject.SetActive(true);
                                }

                                else if (stationScript.type == StationClass.Stations.Ferme)
                                {
                                    UIManager.uim.guideFirstInn_Panel.SetActive(true);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Ferme").gameObject.SetActive(true);
                                }

                                else if (stationScript.type == StationClass.Stations.SourceChaude)
                                {
                                    UIManager.uim.guideFirstInn_Panel.SetActive(true);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_SourceChaude").gameObject.SetActive(true);
                                }

                                else if (stationScript.type == StationClass.Stations.Temple)
                                {
                                    UIManager.uim.guideFirstInn_Panel.SetActive(true);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Temple").gameObject.SetActive(true);
                                }

                                else if (stationScript.type == StationClass.Stations.Relais)
                                {
                                    UIManager.uim.guideFirstInn_Panel.SetActive(true);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Relais").gameObject.SetActive(true);
                                }
                            }

                            // Before the shop step is done, station id 1 is the one the tutorial
                            // wants. Tapping it shows ValidateShop; any other id shows EnterShop2
                            // and replays the guide intro.
                            if (!tutoShopDone)
                            {
                                //TYPE DE DIALOGUE A L'ACTIVATION D'UNE STATION POUR ENTRER DANS LA SHOP
                                if (stationScript.id != 1)
                                {
                                    UIManager.uim.guideFirstInn_Panel.SetActive(true);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EnterShop2").gameObject.SetActive(true);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EnterShop").gameObject.SetActive(false);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_ValidateShop").gameObject.SetActive(false);
                                    UIManager.uim.guideIntro_Panel.GetComponent<Animator>().SetTrigger("Show");
                                }
                                else
                                {
                                    UIManager.uim.guideFirstInn_Panel.SetActive(true);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EnterShop2").gameObject.SetActive(false);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EnterShop").gameObject.SetActive(false);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_ValidateShop").gameObject.SetActive(true);
                                }
                            }
                        }

                        // Clears the selection and help box of every other station, so at most the
                        // tapped one can remain selected.
                        for (int i = 0; i < PlateauManager.pm.stations.Count; i++)
                        {
                            if (PlateauManager.pm.stations[i] != stationScript.gameObject)
                            {
                                PlateauManager.pm.stations[i].GetComponent<StationClass>().isSelected = false;
                                if (PlateauManager.pm.stations[i].GetComponent<StationClass>().helpbox)
                                {
                                    PlateauManager.pm.stations[i].GetComponent<StationClass>().helpbox.SetActive(false);
                                }
                            }
                        }


                        // Offline, anyone may select. Online, only the local player may: either
                        // its network id equals the current player's id, or the current player is
                        // neutral and its online_id equals the local id. && binds tighter than ||
                        // in that third clause.
                        if (!GameManager.gm.onlineGame || GameManager.gm.yourPlayerIdOnNetwork == currentPlayer.id || currentPlayer.isNeutre && currentPlayer.online_id == GameManager.gm.yourPlayerIdOnNetwork)
                        {
                            //EMPECHER LE JOUEUR DE SELECTIONNER UN LIEU OU IL RESTE
                            if (!currentPlayer.isIA && currentPlayer.stationActuelle != stationScript.gameObject && currentPlayer.stationActuelle.GetComponent<StationClass>().id < stationScript.id)
                                //Sélection d'une nouvelle station
                                if (!currentPlayer.isIA)
                                {
                                    // Reached only past the forward-only test above: a station is
                                    // previewed only if its id is higher than that of the player's
                                    // current station. From id 7, a tap on id 9 previews and a tap
                                    // on id 5 does nothing more. The station is marked selected
                                    // only while occupants.Count is below emplacements, so a full
                                    // station gets a cursor but its next tap previews it again
                                    // instead of confirming.
                                    for (int i = 0; i < PlateauManager.pm.stations.Count; i++)
                                    {
                                        if (PlateauManager.pm.stations[i] == stationScript.gameObject && stationScript.occupants.Count < stationScript.emplacements)
                                            stationScript.isSelected = true;
                                    }
                                    //Si le curseur existe deja ET le trail existe deja
                                    if (ObjectsPoolScript.op.curseur && dottedTrail)
                                    {
                                        // A previous preview is cleared by parking the cursor at
                                        // (-1000, -1000, 0) and destroying the old trail before
                                        // the new one is built.
                                        ObjectsPoolScript.op.curseur.transform.position = new Vector3(-1000f, -1000f, 0);
                                        Destroy(dottedTrail);
                                    }

                                    ObjectsPoolScript.op.curseur.GetComponent<CurseurDetectionScript>().SetCurseur();
                                    ObjectsPoolScript.op.curseur.transform.FindChild("IconSprite").GetComponent<SpriteRenderer>().sprite = stationScript.iconMap;

                                    //Si station est pleine && que c'est un temple ou un restaurant
                                    //Si player n'a pas assez de pièces, on ne peut pas aller au Temple/Restaurant
                                    if (stationScript.occupants.Count == stationScript.emplacements
                                        || ((stationScript.type == StationClass.Stations.Temple && currentPlayer.piece == 0 && !currentPlayer.isNeutre)
                                            || (stationScript.type == StationClass.Stations.Echoppe && currentPlayer.piece == 0 && !currentPlayer.isNeutre)
                                            || ((stationScript.type == StationClass.Stations.Panorama
                                                    && ((stationScript.nom == "Panorama Riziere" && currentPlayer.niveauPanoramaRiziere == 3)
                                                        || (stationScript.nom == "Panorama Montagne" && currentPlayer.niveauPanoramaMontagne == 4)
                                                        || (stationScript.nom == "Panorama Mer" && currentPlayer.niveauPanoramaMer == 5)))
                                                    && !currentPlayer.isNeutre)))
                                    {
                                        // Refused preview: the station is full, or a non-neutral
                                        // player has 0 piece for a Temple or Echoppe, or a
                                        // non-neutral player's niveauPanorama value equals 3, 4 or
                                        // 5 for Riziere, Montagne or Mer. Only the sound and the
                                        // close sprite change. Whether a second tap moves the
                                        // player still depends on isSelected and
                                        // DeplacerJoueurSurStation.
                                        GameManager.gm.audioManager.transform.FindChild("Sfx/Select_Station").GetComponent<AudioButtonSoundsScript>().soundSelection = AudioButtonSoundsScript.ButtonSounds.NOPE;
                                        GameManager.gm.audioManager.transform.FindChild("Sfx/Select_Station").GetComponent<AudioButtonSoundsScript>().SetButtonSound();
                                        ObjectsPoolScript.op.curseur.transform.FindChild("CloseSprite").gameObject.SetActive(true);

                                        // In the tutorial, a full station also swaps the guide to
                                        // the StationFull box; other refusals just hide that box.
                                        if (PlayerPrefs.GetInt("isTutorial") == 1)
                                        {
                                            if (stationScript.occupants.Count == stationScript.emplacements)
                                            {
                                                UIManager.uim.guideFirstInn_Panel.SetActive(true);
                                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_StationFull").gameObject.SetActive(true);
                                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_SelectStation").gameObject.SetActive(false);
                                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_ValidateShop").gameObject.SetActive(false);
                                            }
                                            else
                                            {
                                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_StationFull").gameObject.SetActive(false);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        GameManager.gm.audioManager.transform.FindChild("Sfx/Select_Station").GetComponent<AudioButtonSoundsScript>().soundSelection = AudioButtonSoundsScript.ButtonSounds.OK;
                                        GameManager.gm.audioManager.transform.FindChild("Sfx/Select_Station").GetComponent<AudioButtonSoundsScript>().SetButtonSound();
                                        ObjectsPoolScript.op.curseur.transform.FindChild("CloseSprite").gameObject.SetActive(false);
                                    }

                                    // The cursor is moved onto the station after the refusal
                                    // check, so a refused station is still marked, with the close
                                    // sprite showing.
                                    ObjectsPoolScript.op.curseur.transform.position = stationScript.gameObject.transform.position;

                                    //DOTTED TRAIL
                                    dottedTrail = Instantiate(dottedTrail_Prefab, UIManager.uim.currentPlayer.transform.position, dottedTrail_Prefab.transform.rotation) as GameObject;
                                    // The trail starts at the current player and its NavMeshAgent
                                    // is sent to the station, so it walks the navmesh route toward
                                    // that station.
                                    dottedTrail.GetComponent<NavMeshAgent>().SetDestination(stationScript.gameObject.transform.position);

                                    //Activation du helpBox
                                    if (PlayerPrefs.GetInt("isTutorial") == 0)
                                    {
                                        // Help boxes open only outside the tutorial, which relies
                                        // on its dialogue boxes instead.
                                        if (stationScript.helpbox)
                                        {
                                            stationScript.helpbox.SetActive(true);
                                        }
                                    }
                                }
                        }
                    }
                    else
                    {
                        // Confirmation branch. During the tutorial before the shop step, only
                        // station id 1 can be entered; any other selected station resets the
                        // preview and shows EnterShop2 again.
                        if (!tutoShopDone && PlayerPrefs.GetInt("isTutorial") == 1)
                        {
                            if (stationScript.id == 1)
                            {
                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_ValidateShop").gameObject.SetActive(false);
                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EnterShop").gameObject.SetActive(false);
                                UIManager.uim.guideFirstInn_Panel.SetActive(false);
                                // Selection is cleared before the move, so a later tap on this
                                // station starts a new preview.
                                stationScript.isSelected = false;

                                // Nothing moves until every player has a character, and only while
                                // the current player is human. The visit effects below run only
                                // when DeplacerJoueurSurStation returns true.
                                if (PlayerManager.pmscript.AllPlayersHaveCharacter() && !UIManager.uim.currentPlayer.GetComponent<PlayerClass>().isIA)
                                {
                                    //S'il le peut, Effectue le Déplacement du Player
                                    if (PlayerManager.pmscript.DeplacerJoueurSurStation(stationScript.gameObject) == true)
                                    {
                                        // Locks further station taps until the coroutine that runs
                                        // the visit clears the flag.
                                        isInStationEffect = true;

                                        if (GameManager.gm.onlineGame)
                                        {
                                            // Online, isNewTurn is set, then the move is sent to
                                            // the other clients by station id through a Photon
                                            // RPC.
                                            PlayerManager.pmscript.isNewTurn = true;

                                            PlayerManager.pmscript.photonView.RPC("DeplacerJoueurSurStation_Online", PhotonTargets.Others, stationScript.id);
                                        }

                                        //On reset le curseur
                                        if (ObjectsPoolScript.op.curseur && dottedTrail)
                                        {
                                            // Runs only when a preview exists.
                                            // SetOutlineColorBatiment is called before the cursor
                                            // is parked and the trail destroyed.
                                            PlateauManager.pm.SetOutlineColorBatiment();

                                            ObjectsPoolScript.op.curseur.transform.position = new Vector3(-1000f, -1000f, 0);
                                            Destroy(dottedTrail);
                                        }

                                        //On désactive le helpbox
                                        if (stationScript.helpbox)
                                        {
                                            stationScript.helpbox.SetActive(false);
                                        }

                                        //Effectue le Zoom Si Station n'est pas un Relais (Ar unsung heroe) et players humains
                                        if (stationScript.type != StationClass.Stations.Relais && !currentPlayer.isNeutre)
                                        {
                                            // Relay stations and neutral players get no close-up.
                                            // Other stations pan to their Batiment child, and only
                                            // Ferme and SourceChaude also run the three-second
                                            // zoom coroutine, which ends the visit itself.
                                            MoveCameraToBatiment(stationScript.gameObject.transform.FindChild("Batiment").gameObject);

                                            if (stationScript.type == StationClass.Stations.Ferme || stationScript.type == StationClass.Stations.SourceChaude)
                                            {
                                                StartCoroutine(ZoomCameraToBatimentCoroutine());
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Another station was confirmed before the shop step. EnterShop2
                                // is shown, and the preview and every selection are cleared unless
                                // the tap was on a help box.
                                UIManager.uim.guideFirstInn_Panel.SetActive(true);
                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EnterShop2").gameObject.SetActive(true);
                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EnterShop").gameObject.SetActive(false);
                                //On reset le curseur
                                if (!gesture.pickedObject.CompareTag("Helpbox") && ObjectsPoolScript.op.curseur && dottedTrail)
                                {
                                    ObjectsPoolScript.op.curseur.transform.position = new Vector3(-1000f, -1000f, 0);
                                    Destroy(dottedTrail);

                                    for (int i = 0; i < PlateauManager.pm.stations.Count; i++)
                                    {
                                        PlateauManager.pm.stations[i].GetComponent<StationClass>().isSelected = false;
                                        if (PlateauManager.pm.stations[i].GetComponent<StationClass>().helpbox)
                                        {
                                            PlateauManager.pm.stations[i].GetComponent<StationClass>().helpbox.SetActive(false);
                                        }
                                    }
                                }
                            }
                            
                           
                        }
                        else
                        {
                            // Regular confirmation, used outside the tutorial or after its shop
                            // step. It matches the tutorial branch above and adds the first-visit
                            // help panels.
                            stationScript.isSelected = false;

                            if (PlayerManager.pmscript.AllPlayersHaveCharacter() && !UIManager.uim.currentPlayer.GetComponent<PlayerClass>().isIA)
                            {
                                //S'il le peut, Effectue le Déplacement du Player
                                if (PlayerManager.pmscript.DeplacerJoueurSurStation(stationScript.gameObject) == true)
                                {
                                    isInStationEffect = true;

                                    if (GameManager.gm.onlineGame)
                                    {
                                        PlayerManager.pmscript.isNewTurn = true;

                                        PlayerManager.pmscript.photonView.RPC("DeplacerJoueurSurStation_Online", PhotonTargets.Others, stationScript.id);
                                    }

                                    //On reset le curseur
                                    if (ObjectsPoolScript.op.curseur && dottedTrail)
                                    {
                                        PlateauManager.pm.SetOutlineColorBatiment();

                                        ObjectsPoolScript.op.curseur.transform.position = new Vector3(-1000f, -1000f, 0);
                                        Destroy(dottedTrail);
                                    }

                                    //On désactive le helpBox
                                    if (stationScript.helpbox)
                                    {
                                        stationScript.helpbox.SetActive(false);
                                    }

                                    //Effectue le Zoom Si Station n'est pas un Relais (Ar unsung heroe) et players humains
                                    if (stationScript.type != StationClass.Stations.Relais && !currentPlayer.isNeutre)
                                    {
                                        MoveCameraToBatiment(stationScript.gameObject.transform.FindChild("Batiment").gameObject);

                                        if (stationScript.type == StationClass.Stations.Ferme || stationScript.type == StationClass.Stations.SourceChaude)
                                        {
                                            StartCoroutine(ZoomCameraToBatimentCoroutine());
                                        }
                                    }

                                    //TUTORIAL: Désactiver le panel descriptif des stations lorsque joueur entre dans la station
                                    if (PlayerPrefs.GetInt("isTutorial") == 1)
                                    {
                                        // Entering a station in the tutorial hides the intro
                                        // guide, every description and dialogue box and all help
                                        // panels. It then shows the help panel for this station
                                        // type, but only the first time that type is entered.
                                        UIManager.uim.guideIntro_Panel.GetComponent<Animator>().SetTrigger("Hide");

                                        if (tutoCollectionDone)
                                        {
                                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Shop").gameObject.SetActive(false);
                                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Rencontre").gameObject.SetActive(false);
                                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Riziere").gameObject.SetActive(false);
                                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Montagne").gameObject.SetActive(false);
                                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Mer").gameObject.SetActive(false);
                                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Ferme").gameObject.SetActive(false);
                                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_SourceChaude").gameObject.SetActive(false);
                                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Temple").gameObject.SetActive(false);
                                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Relais").gameObject.SetActive(false);
                                        }

                                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_SelectStation").gameObject.SetActive(false);
                                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_ValidateShop").gameObject.SetActive(false);
                                        UIManager.uim.guideFirstInn_Panel.SetActive(false);

                                        UIManager.uim.helpTuto_Temple.SetActive(false);
                                        UIManager.uim.helpTuto_SourceChaude.SetActive(false);
                                        UIManager.uim.helpTuto_Ferme.SetActive(false);
                                        UIManager.uim.helpTuto_Rencontre.SetActive(false);
                                        UIManager.uim.helpTuto_Relais.SetActive(false);
                                        UIManager.uim.helpTuto_Riziere.SetActive(false);
                                        UIManager.uim.helpTuto_Montagne.SetActive(false);
                                        UIManager.uim.helpTuto_Mer.SetActive(false);

                                        // Only the first matching type can show a panel. A second
                                        // Temple visit finds firstTimeTemple true and leaves every
                                        // help panel hidden.
                                        if (stationScript.type == StationClass.Stations.Temple && firstTimeTemple == false)
                                        {
                                            firstTimeTemple = true;
                                            UIManager.uim.helpTuto_Temple.SetActive(true);
                                        }
                                        else if (stationScript.type == StationClass.Stations.SourceChaude && firstTimeSourceChaude == false)
                                        {
                                            firstTimeSourceChaude = true;
                                            UIManager.uim.helpTuto_SourceChaude.SetActive(true);
                                        }
                                        else if (stationScript.type == StationClass.Stations.Ferme && firstTimeFerme == false)
                                        {
                                            firstTimeFerme = true;
                                            UIManager.uim.helpTuto_Ferme.SetActive(true);
                                        }
                                        else if (stationScript.type == StationClass.Stations.Rencontre && firstTimeRencontre == false)
                                        {
                                            firstTimeRencontre = true;
                                            UIManager.uim.helpTuto_Rencontre.SetActive(true);
                                        }
                                        else if (stationScript.type == StationClass.Stations.Relais && firstTimeRelais == false)
                                        {
                                            firstTimeRelais = true;
                                            UIManager.uim.helpTuto_Relais.SetActive(true);
                                        }
                                        else if (stationScript.type == StationClass.Stations.Panorama && stationScript.nom == "Panorama Riziere" && firstTimeRiziere == false)
                                        {
                                            firstTimeRiziere = true;
                                            UIManager.uim.helpTuto_Riziere.SetActive(true);
                                        }
                                        else if (stationScript.type == StationClass.Stations.Panorama && stationScript.nom == "Panorama Montagne" && firstTimeMontagne == false)
                                        {
                                            firstTimeMontagne = true;
                                            UIManager.uim.helpTuto_Montagne.SetActive(true);
                                        }
                                        else if (stationScript.type == StationClass.Stations.Panorama && stationScript.nom == "Panorama Mer" && firstTimeMer == false)
                                        {
                                            firstTimeMer = true;
                                            UIManager.uim.helpTuto_Mer.SetActive(true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else //Reset position si on a cliqué loin (si le curseur est actif)
            if (!gesture.pickedObject.CompareTag("Helpbox"))
            {
                // A tap on anything else that is not a help box, with a preview active and not
                // over UI, cancels the preview: the cursor is parked, the trail destroyed, and all
                // selections and help boxes cleared.
                if (ObjectsPoolScript.op.curseur && dottedTrail && !gesture.isOverGui)
                {
                    ObjectsPoolScript.op.curseur.transform.position = new Vector3(-1000f, -1000f, 0);
                    Destroy(dottedTrail);

                    for (int i = 0; i < PlateauManager.pm.stations.Count; i++)
                    {
                        PlateauManager.pm.stations[i].GetComponent<StationClass>().isSelected = false;
                        if (PlateauManager.pm.stations[i].GetComponent<StationClass>().helpbox)
                        {
                            PlateauManager.pm.stations[i].GetComponent<StationClass>().helpbox.SetActive(false);
                        }
                    }
                    // Still in the shop step, a cancelled preview brings back the EnterShop box
                    // and the guide intro.
                    if (PlayerPrefs.GetInt("isTutorial") == 1 && !tutoShopDone)
                    {
                        UIManager.uim.guideFirstInn_Panel.SetActive(true);
                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EnterShop2").gameObject.SetActive(false);
                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EnterShop").gameObject.SetActive(true);
                        UIManager.uim.guideIntro_Panel.GetComponent<Animator>().SetTrigger("Show");
                    }
                }

                //TUTORIAL
                if (PlayerPrefs.GetInt("isTutorial") == 1 && !gesture.isOverGui && tutoCollectionDone)
                {
                    // After the collection step, tapping elsewhere also hides every station
                    // description box and the StationFull box, even when no preview was active.
                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Shop").gameObject.SetActive(false);
                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Rencontre").gameObject.SetActive(false);
                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Riziere").gameObject.SetActive(false);
                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Montagne").gameObject.SetActive(false);
                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Mer").gameObject.SetActive(false);
                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Ferme").gameObject.SetActive(false);
                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_SourceChaude").gameObject.SetActive(false);
                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Temple").gameObject.SetActive(false);
                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Relais").gameObject.SetActive(false);
                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_StationFull").gameObject.SetActive(false);
                }
            }
            #endregion Station

            #region Panel Helpbox
            // Help boxes open their popup through the HelpBoxScript on their parent, and only
            // outside the tutorial.
            if (gesture.pickedObject.CompareTag("Helpbox") && PlayerPrefs.GetInt("isTutorial") == 0)
            {
                gesture.pickedObject.transform.parent.GetComponent<HelpBoxScript>().ShowPopUp();
            }
            #endregion Helpbox

            #region Item : Pièce
            // Each tagged block below tests its own tag, so a tap runs only the block for the
            // picked object's tag, plus the name checks for Etablis and TableRepas.
            if (gesture.pickedObject.CompareTag("Item"))
            {
                gesture.pickedObject.GetComponent<ItemPrefabScript>().PickIt();
            }
            #endregion Item: Pièces

            #region Carte Recompense
            if (gesture.pickedObject.CompareTag("Item_Recompense"))
            {
                gesture.pickedObject.SetActive(false);
            }
            #endregion Carte de Recompense

            #region Carte Souvenir Mes Cartes Echoppe
            if (gesture.pickedObject.CompareTag("Item_CarteSouvenir"))
            {
                UIManager.uim.AddEchoppeItemToCollection();
            }
            #endregion Carte Echoppe

            #region Carte Souvenir Prefab
            if (gesture.pickedObject.CompareTag("Item_Souvenir") && !gesture.isOverGui)
            {
                UIManager.uim.SelectEchoppeItem(gesture.pickedObject);
            }
            else if (gesture.pickedObject.name == "Etablis")
            {
                UIManager.uim.SetItemsAnimatorsEtablit();
            }
            #endregion Carte Souvenir

            #region Item : Coin : touch it
            // Tapping a coin does the same as throwing it with an upward swipe. It flies to the
            // temple, the current player's temple coins rise by one, and the temple ranking is
            // recomputed and shown.
            if (!gesture.isOverGui && gesture.pickedObject.CompareTag("Item_Coin"))
            {
                StartCoroutine(UIManager.uim.LaunchPieceToTemple(gesture.pickedObject));

                //AddCoinToTemple
                PlayerClass currentPlayer = UIManager.uim.currentPlayer.GetComponent<PlayerClass>();
                //In playerManager
                PlayerManager.pmscript.AddCoinsToTemple(currentPlayer, 1);

                //UIManager
                List<GameObject> classementTemple = PlayerManager.pmscript.ClassementTemple();
                UIManager.uim.SetTempleScore(classementTemple);

                gesture.pickedObject.GetComponent<RandomSoundScript>().PlaySound();
            }
            #endregion Item_Coin
            #region IsometricObjectsRelais

            // A meal spot counts its direct children. With at least one child it is selected as a
            // meal; with none, the cook's text returns to the localized welcome and the point
            // counter is hidden.
            if (gesture.pickedObject.CompareTag("PositionRepasRelais") && !gesture.isOverGui)
            {
                int i = 0;

                foreach (Transform child in gesture.pickedObject.transform)
                {
                    if (child)
                        i++;
                }
                if (i > 0)
                {
                    UIManager.uim.SelectRepasRelais(gesture.pickedObject);
                }
                else
                {
                    UIManager.uim.CleanRepasTable();
                    cameraRelais.transform.FindChild("Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.CuistotWelcome");

                    UIManager.uim.sceneRelais.transform.FindChild("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/PointCounter").gameObject.SetActive(false);
                }


            }
            else if (gesture.pickedObject.name == "TableRepas" && !gesture.isOverGui)
            {
                // Tapping the table itself resets it the same way as tapping an empty meal spot.
                UIManager.uim.CleanRepasTable();
                cameraRelais.transform.FindChild("Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.CuistotWelcome");

                UIManager.uim.sceneRelais.transform.FindChild("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/PointCounter").gameObject.SetActive(false);
            }
            #endregion IsometricObjectsRelais
            #region Foret
            if (gesture.pickedObject.CompareTag("Foret") && !gesture.isOverGui)
            {
                // The impact point comes from a ray cast by Camera.main through
                // Input.mousePosition, not from the gesture, and only colliders within 100 units
                // count. With no hit, only the sound plays.
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit target;
                if (Physics.Raycast(ray, out target, 100))
                {
                    Instantiate(forestImpactEffect, target.point + new Vector3(0, 0, 0), forestImpactEffect.transform.rotation);
                }

                gesture.pickedObject.GetComponent<RandomSoundScript>().PlaySound();
            }
            #endregion Foret

            #region Continent
            if (gesture.pickedObject.CompareTag("Continent") && !gesture.isOverGui)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit target;
                if (Physics.Raycast(ray, out target, 100))
                {
                    Instantiate(groundImpactEffect, target.point, groundImpactEffect.transform.rotation);
                }

                // Continent sounds come from the parent's RandomSoundScript; forest and ocean use
                // the picked object's own.
                gesture.pickedObject.transform.parent.GetComponent<RandomSoundScript>().PlaySound();
            }
            #endregion Continent
            #region Ocean
            if (gesture.pickedObject.CompareTag("Ocean") && !gesture.isOverGui)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit target;
                if (Physics.Raycast(ray, out target, 100))
                {
                    Instantiate(waterImpactEffect, target.point + new Vector3(0, 0.25f, 0), waterImpactEffect.transform.rotation);
                }

                gesture.pickedObject.GetComponent<RandomSoundScript>().PlaySound();
            }
            #endregion Ocean
        }
    }
    #endregion TapTap

    #region TAP IsometricObjects Map

    /// <summary>
    /// Map version of the station tap. It resolves the map object to a board station, then runs the
    /// same preview and confirm steps as the station branch of On_SimpleTap, so changes to one
    /// usually belong in the other. It differs in two ways: deselecting leaves other help boxes
    /// alone, and replacing an old preview hides them all.
    /// </summary>
    public void SimpleTapOnStationMap(GameObject station)
    {
        //Si player pas IA
        if (!isScripted
                    && !isOnCinematic && !isInStationEffect && !UIManager.uim.currentPlayer.GetComponent<PlayerClass>().isIA)
        {
            GameObject Station = null;
            //Relais_Start_Point to Relais_Start_Point
            if (station.name != "Relais_Start_Point" && station.name != "Relais_End_Point")
            {
                // The station is found by the map object's name minus its last six characters, so
                // 'AbcdefGHIJKL' looks up 'Abcdef'. A name shorter than six characters makes
                // Substring throw. A name with no matching object leaves Station null.
                Station = GameObject.Find(station.name.Substring(0, (station.name.Length - 6)));
            }

            else if (!GameManager.gm.isAidoToTokyo)
            {

                // Relay points map to fixed entries of PlateauManager.pm.stations by journey:
                // indices 0, 14, 27, 41 and 54 bound journeys 1 to 4, so journey 2 runs from 14 to
                // 27. An idJourney outside 1 to 4 leaves Station null, and the GetComponent call
                // below then throws.
                switch (PlayerManager.pmscript.idJourney)
                {
                    case 1:
                        if (station.name == "Relais_Start_Point")
                        {
                            Station = PlateauManager.pm.stations[0];
                        }
                        else if (station.name == "Relais_End_Point")
                        {
                            Station = PlateauManager.pm.stations[14];
                        }
                        break;
                    case 2:
                        if (station.name == "Relais_Start_Point")
                        {
                            Station = PlateauManager.pm.stations[14];
                        }
                        else if (station.name == "Relais_End_Point")
                        {
                            Station = PlateauManager.pm.stations[27];
                        }
                        break;
                    case 3:
                        if (station.name == "Relais_Start_Point")
                        {
                            Station = PlateauManager.pm.stations[27];
                        }
                        else if (station.name == "Relais_End_Point")
                        {
                            Station = PlateauManager.pm.stations[41];
                        }
                        break;
                    case 4:
                        if (station.name == "Relais_Start_Point")
                        {
                            Station = PlateauManager.pm.stations[41];
                        }
                        else if (station.name == "Relais_End_Point")
                        {
                            Station = PlateauManager.pm.stations[54];
                        }
                        break;
                }
            }
            else
            {
                // With isAidoToTokyo, journey n takes the start and end pair that journey 5 − n
                // uses above, so journey 1 starts at 41 and ends at 54.
                switch (PlayerManager.pmscript.idJourney)
                {
                    case 1:
                        if (station.name == "Relais_End_Point")
                        {
                            Station = PlateauManager.pm.stations[54];
                        }
                        else if (station.name == "Relais_Start_Point")
                        {
                            Station = PlateauManager.pm.stations[41];
                        }
                        break;
                    case 2:
                        if (station.name == "Relais_End_Point")
                        {
                            Station = PlateauManager.pm.stations[41];
                        }
                        else if (station.name == "Relais_Start_Point")
                        {
                            Station = PlateauManager.pm.stations[27];
                        }
                        break;
                    case 3:
                        if (station.name == "Relais_End_Point")
                        {
                            Station = PlateauManager.pm.stations[27];
                        }
                        else if (station.name == "Relais_Start_Point")
                        {
                            Station = PlateauManager.pm.stations[14];
                        }
                        break;
                    case 4:
                        if (station.name == "Relais_End_Point")
                        {
                            Station = PlateauManager.pm.stations[14];
                        }
                        else if (station.name == "Relais_Start_Point")
                        {
                            Station = PlateauManager.pm.stations[0];
                        }
                        break;
                }
            }

            StationClass stationScript = Station.GetComponent<StationClass>();
            PlayerClass currentPlayer = UIManager.uim.currentPlayer.GetComponent<PlayerClass>();

            // Same two-step flow as On_SimpleTap: false previews, true confirms.
            if (stationScript.isSelected == false)
            {
                Vector3 particlesPos = Station.transform.TransformPoint(Station.GetComponent<SphereCollider>().center) + new Vector3(0, 0.25f, 0);

                Instantiate(stationScript.touchParticlesEffect, particlesPos, taptapCloudsEffect.transform.rotation);

                //Ne passe pas par la dans le cas du restaurant
                if (PlayerPrefs.GetInt("isTutorial") == 0 || (PlayerPrefs.GetInt("isTutorial") == 1 && tutoShopDone))
                    MoveCameraToStation(Station);

                //TUTORIAL:  Zone Descriptive des stations 
                if (PlayerPrefs.GetInt("isTutorial") == 1)
                {
                    //Activation panel descriptif des stations
                    if (tutoCollectionDone)
                    {
                        UIManager.uim.guideIntro_Panel.GetComponent<Animator>().SetTrigger("Show");

                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Shop").gameObject.SetActive(false);
                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Rencontre").gameObject.SetActive(false);
                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Riziere").gameObject.SetActive(false);
                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Montagne").gameObject.SetActive(false);
                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Mer").gameObject.SetActive(false);
                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Ferme").gameObject.SetActive(false);
                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_SourceChaude").gameObject.SetActive(false);
                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Temple").gameObject.SetActive(false);
                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Relais").gameObject.SetActive(false);

                        //Player choisit une station plein
                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_StationFull").gameObject.SetActive(false);

                        //Si l'objectif est d'entrer dans une boutique pour la première fois => dialogue pour entrer dans la boutique
                        if (stationScript.type == StationClass.Stations.Echoppe)
                        {
                            UIManager.uim.guideFirstInn_Panel.SetActive(true);
                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Shop").gameObject.SetActive(true);
                        }

                        else if (stationScript.type == StationClass.Stations.Rencontre)
                        {
                            UIManager.uim.guideFirstInn_Panel.SetActive(true);
                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Rencontre").gameObject.SetActive(true);
                        }

                        else if (stationScript.type == StationClass.Stations.Panorama && stationScript.nom == "Panorama Riziere")
                        {
                            UIManager.uim.guideFirstInn_Panel.SetActive(true);
                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Riziere").gameObject.SetActive(true);
                        }

                        else if (stationScript.type == StationClass.Stations.Panorama && stationScript.nom == "Panorama Montagne")
                        {
                            UIManager.uim.guideFirstInn_Panel.SetActive(true);
                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Montagne").gameObject.SetActive(true);
                        }

                        else if (stationScript.type == StationClass.Stations.Panorama && stationScript.nom == "Panorama Mer")
                        {
                            UIManager.uim.guideFirstInn_Panel.SetActive(true);
                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Mer").gameObject.SetActive(true);
                        }

                        else if (stationScript.type == StationClass.Stations.Ferme)
                        {
                            UIManager.uim.guideFirstInn_Panel.SetActive(true);
                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Ferme").gameObject.SetActive(true);
                        }

                        else if (stationScript.type == StationClass.Stations.SourceChaude)
                        {
                            UIManager.uim.guideFirstInn_Panel.SetActive(true);
                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_SourceChaude").gameObject.SetActive(true);
                        }

                        else if (stationScript.type == StationClass.Stations.Temple)
                        {
                            UIManager.uim.guideFirstInn_Panel.SetActive(true);
                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Temple").gameObject.SetActive(true);
                        }

                        else if (stationScript.type == StationClass.Stations.Relais)
                        {
                            UIManager.uim.guideFirstInn_Panel.SetActive(true);
                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Relais").gameObject.SetActive(true);
                        }
                    }

                    if (!tutoShopDone)
                    {
                        //TYPE DE DIALOGUE A L'ACTIVATION D'UNE STATION POUR ENTRER DANS LA SHOP
                        if (stationScript.id != 1)
                        {
                            UIManager.uim.guideFirstInn_Panel.SetActive(true);
                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EnterShop2").gameObject.SetActive(true);
                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EnterShop").gameObject.SetActive(false);
                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_ValidateShop").gameObject.SetActive(false);
                            UIManager.uim.guideIntro_Panel.GetComponent<Animator>().SetTrigger("Show");
                        }
                        else
                        {
                            UIManager.uim.guideFirstInn_Panel.SetActive(true);
                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EnterShop2").gameObject.SetActive(false);
                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EnterShop").gameObject.SetActive(false);
                            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_ValidateShop").gameObject.SetActive(true);
                        }
                    }
                }

                // Unlike the board tap, this loop clears only isSelected and leaves other help
                // boxes showing.
                for (int i = 0; i < PlateauManager.pm.stations.Count; i++)
                {
                    if (PlateauManager.pm.stations[i] != stationScript.gameObject)
                    {
                        PlateauManager.pm.stations[i].GetComponent<StationClass>().isSelected = false;
                    }
                }


                // Same ownership rule as the board tap. Offline anyone may act; online only the
                // local player on its own turn, or for a neutral current player whose online_id is
                // the local id.
                if (!GameManager.gm.onlineGame || GameManager.gm.yourPlayerIdOnNetwork == currentPlayer.id || currentPlayer.isNeutre && currentPlayer.online_id == GameManager.gm.yourPlayerIdOnNetwork)
                {
                    //EMPECHER LE JOUEUR DE SELECTIONNER UN LIEU OU IL RESTE
                    if (!currentPlayer.isIA && currentPlayer.stationActuelle != stationScript.gameObject && currentPlayer.stationActuelle.GetComponent<StationClass>().id < stationScript.id)
                        //Sélection d'une nouvelle station
                        if (!currentPlayer.isIA)
                        {
                            for (int i = 0; i < PlateauManager.pm.stations.Count; i++)
                            {
                                if (PlateauManager.pm.stations[i] == stationScript.gameObject && stationScript.occupants.Count < stationScript.emplacements)
                                    stationScript.isSelected = true;
                            }

                            //Si le curseur existe deja ET le trail existe deja
                            if (ObjectsPoolScript.op.curseur && dottedTrail)
                            {
                                ObjectsPoolScript.op.curseur.transform.position = new Vector3(-1000f, -1000f, 0);
                                Destroy(dottedTrail);

                                // When an old preview is replaced, every station's help box is
                                // hidden before the new preview may open one.
                                for (int i = 0; i < PlateauManager.pm.stations.Count; i++)
                                {
                                    if (PlateauManager.pm.stations[i].GetComponent<StationClass>().helpbox)
                                    {
                                        PlateauManager.pm.stations[i].GetComponent<StationClass>().helpbox.SetActive(false);
                                    }
                                }
                            }
                            ObjectsPoolScript.op.curseur.GetComponent<CurseurDetectionScript>().SetCurseur();
                            ObjectsPoolScript.op.curseur.transform.FindChild("IconSprite").GetComponent<SpriteRenderer>().sprite = stationScript.iconMap;

                            //Si station est pleine && que c'est un temple ou un restaurant
                            //Si player n'a pas assez de pièces, on ne peut pas aller au Temple/Restaurant
                            if (stationScript.occupants.Count == stationScript.emplacements
                                || ((stationScript.type == StationClass.Stations.Temple && currentPlayer.piece == 0 && !currentPlayer.isNeutre)
                                    || (stationScript.type == StationClass.Stations.Echoppe && currentPlayer.piece == 0 && !currentPlayer.isNeutre)
                                    || ((stationScript.type == StationClass.Stations.Panorama
                                            && ((stationScript.nom == "Panorama Riziere" && currentPlayer.niveauPanoramaRiziere == 3)
                                                || (stationScript.nom == "Panorama Montagne" && currentPlayer.niveauPanoramaMontagne == 4)
                                                || (stationScript.nom == "Panorama Mer" && currentPlayer.niveauPanoramaMer == 5)))
                                            && !currentPlayer.isNeutre)))
                            {
                                GameManager.gm.audioManager.transform.FindChild("Sfx/Select_Station").GetComponent<AudioButtonSoundsScript>().soundSelection = AudioButtonSoundsScript.ButtonSounds.NOPE;
                                GameManager.gm.audioManager.transform.FindChild("Sfx/Select_Station").GetComponent<AudioButtonSoundsScript>().SetButtonSound();
                                ObjectsPoolScript.op.curseur.transform.FindChild("CloseSprite").gameObject.SetActive(true);

                                if (PlayerPrefs.GetInt("isTutorial") == 1)
                                {
                                    if (stationScript.occupants.Count == stationScript.emplacements)
                                    {
                                        UIManager.uim.guideFirstInn_Panel.SetActive(true);
                                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_StationFull").gameObject.SetActive(true);
                                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_SelectStation").gameObject.SetActive(false);
                                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_ValidateShop").gameObject.SetActive(false);
                                    }
                                    else
                                    {
                                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_StationFull").gameObject.SetActive(false);
                                    }
                                }
                            }
                            else
                            {
                                GameManager.gm.audioManager.transform.FindChild("Sfx/Select_Station").GetComponent<AudioButtonSoundsScript>().soundSelection = AudioButtonSoundsScript.ButtonSounds.OK;
                                GameManager.gm.audioManager.transform.FindChild("Sfx/Select_Station").GetComponent<AudioButtonSoundsScript>().SetButtonSound();
                                ObjectsPoolScript.op.curseur.transform.FindChild("CloseSprite").gameObject.SetActive(false);
                            }

                            ObjectsPoolScript.op.curseur.transform.position = stationScript.gameObject.transform.position;

                            //DOTTED TRAIL
                            dottedTrail = Instantiate(dottedTrail_Prefab, UIManager.uim.currentPlayer.transform.position, dottedTrail_Prefab.transform.rotation) as GameObject;
                            dottedTrail.GetComponent<NavMeshAgent>().SetDestination(stationScript.gameObject.transform.position);

                            //Activation du helpBox
                            if (PlayerPrefs.GetInt("isTutorial") == 0)
                            {
                                if (stationScript.helpbox)
                                {
                                    stationScript.helpbox.SetActive(true);
                                }
                            }
                        }
                }
            }
            else
            {
                // Confirmation mirrors the board version, including the tutorial restriction to
                // station id 1. Here, though, a tap on another station clears the preview without
                // the help-box tag check.
                if (!tutoShopDone && PlayerPrefs.GetInt("isTutorial") == 1)
                {
                    if (stationScript.id == 1)
                    {
                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_ValidateShop").gameObject.SetActive(false);
                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EnterShop").gameObject.SetActive(false);
                        UIManager.uim.guideFirstInn_Panel.SetActive(false);
                        stationScript.isSelected = false;

                        if (PlayerManager.pmscript.AllPlayersHaveCharacter() && !UIManager.uim.currentPlayer.GetComponent<PlayerClass>().isIA)
                        {
                            //S'il le peut, Effectue le Déplacement du Player
                            if (PlayerManager.pmscript.DeplacerJoueurSurStation(stationScript.gameObject) == true)
                            {
                                isInStationEffect = true;

                                if (GameManager.gm.onlineGame)
                                {
                                    PlayerManager.pmscript.isNewTurn = true;

                                    PlayerManager.pmscript.photonView.RPC("DeplacerJoueurSurStation_Online", PhotonTargets.Others, stationScript.id);
                                }

                                //On reset le curseur
                                if (ObjectsPoolScript.op.curseur && dottedTrail)
                                {
                                    PlateauManager.pm.SetOutlineColorBatiment();

                                    ObjectsPoolScript.op.curseur.transform.position = new Vector3(-1000f, -1000f, 0);
                                    Destroy(dottedTrail);
                                }

                                //On désactive le helpbox
                                if (stationScript.helpbox)
                                {
                                    stationScript.helpbox.SetActive(false);
                                }

                                //Effectue le Zoom Si Station n'est pas un Relais (Ar unsung heroe) et players humains
                                if (stationScript.type != StationClass.Stations.Relais && !currentPlayer.isNeutre)
                                {
                                    MoveCameraToBatiment(stationScript.gameObject.transform.FindChild("Batiment").gameObject);

                                    if (stationScript.type == StationClass.Stations.Ferme || stationScript.type == StationClass.Stations.SourceChaude)
                                    {
                                        StartCoroutine(ZoomCameraToBatimentCoroutine());
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        UIManager.uim.guideFirstInn_Panel.SetActive(true);
                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EnterShop2").gameObject.SetActive(true);
                        UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EnterShop").gameObject.SetActive(false);
                        //On reset le curseur
                        if (ObjectsPoolScript.op.curseur && dottedTrail)
                        {
                            ObjectsPoolScript.op.curseur.transform.position = new Vector3(-1000f, -1000f, 0);
                            Destroy(dottedTrail);

                            for (int i = 0; i < PlateauManager.pm.stations.Count; i++)
                            {
                                PlateauManager.pm.stations[i].GetComponent<StationClass>().isSelected = false;
                                if (PlateauManager.pm.stations[i].GetComponent<StationClass>().helpbox)
                                {
                                    PlateauManager.pm.stations[i].GetComponent<StationClass>().helpbox.SetActive(false);
                                }
                            }
                        }
                    }
                }
                else
                {
                    stationScript.isSelected = false;

                    if (PlayerManager.pmscript.AllPlayersHaveCharacter() && !UIManager.uim.currentPlayer.GetComponent<PlayerClass>().isIA)
                    {
                        //S'il le peut, Effectue le Déplacement du Player
                        if (PlayerManager.pmscript.DeplacerJoueurSurStation(stationScript.gameObject) == true)
                        {
                            isInStationEffect = true;

                            if (GameManager.gm.onlineGame)
                            {
                                PlayerManager.pmscript.isNewTurn = true;

                                PlayerManager.pmscript.photonView.RPC("DeplacerJoueurSurStation_Online", PhotonTargets.Others, stationScript.id);
                            }

                            //On reset le curseur
                            if (ObjectsPoolScript.op.curseur && dottedTrail)
                            {
                                PlateauManager.pm.SetOutlineColorBatiment();

                                ObjectsPoolScript.op.curseur.transform.position = new Vector3(-1000f, -1000f, 0);
                                Destroy(dottedTrail);
                            }

                            //On désactive le helpBox
                            if (stationScript.helpbox)
                            {
                                stationScript.helpbox.SetActive(false);
                            }

                            //Effectue le Zoom Si Station n'est pas un Relais (Ar unsung heroe) et players humains
                            if (stationScript.type != StationClass.Stations.Relais && !currentPlayer.isNeutre)
                            {
                                MoveCameraToBatiment(stationScript.gameObject.transform.FindChild("Batiment").gameObject);

                                if (stationScript.type == StationClass.Stations.Ferme || stationScript.type == StationClass.Stations.SourceChaude)
                                {
                                    StartCoroutine(ZoomCameraToBatimentCoroutine());
                                }
                            }

                            //TUTORIAL: Désactiver le panel descriptif des stations lorsque joueur entre dans la station
                            if (PlayerPrefs.GetInt("isTutorial") == 1)
                            {
                                UIManager.uim.guideIntro_Panel.GetComponent<Animator>().SetTrigger("Hide");

                                if (tutoCollectionDone)
                                {
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Shop").gameObject.SetActive(false);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Rencontre").gameObject.SetActive(false);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Riziere").gameObject.SetActive(false);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Montagne").gameObject.SetActive(false);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Mer").gameObject.SetActive(false);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Ferme").gameObject.SetActive(false);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_SourceChaude").gameObject.SetActive(false);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Temple").gameObject.SetActive(false);
                                    UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_Relais").gameObject.SetActive(false);
                                }

                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_SelectStation").gameObject.SetActive(false);
                                UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_ValidateShop").gameObject.SetActive(false);
                                UIManager.uim.guideFirstInn_Panel.SetActive(false);

                                UIManager.uim.helpTuto_Temple.SetActive(false);
                                UIManager.uim.helpTuto_SourceChaude.SetActive(false);
                                UIManager.uim.helpTuto_Ferme.SetActive(false);
                                UIManager.uim.helpTuto_Rencontre.SetActive(false);
                                UIManager.uim.helpTuto_Relais.SetActive(false);
                                UIManager.uim.helpTuto_Riziere.SetActive(false);
                                UIManager.uim.helpTuto_Montagne.SetActive(false);
                                UIManager.uim.helpTuto_Mer.SetActive(false);

                                if (stationScript.type == StationClass.Stations.Temple && firstTimeTemple == false)
                                {
                                    firstTimeTemple = true;
                                    UIManager.uim.helpTuto_Temple.SetActive(true);
                                }
                                else if (stationScript.type == StationClass.Stations.SourceChaude && firstTimeSourceChaude == false)
                                {
                                    firstTimeSourceChaude = true;
                                    UIManager.uim.helpTuto_SourceChaude.SetActive(true);
                                }
                                else if (stationScript.type == StationClass.Stations.Ferme && firstTimeFerme == false)
                                {
                                    firstTimeFerme = true;
                                    UIManager.uim.helpTuto_Ferme.SetActive(true);
                                }
                                else if (stationScript.type == StationClass.Stations.Rencontre && firstTimeRencontre == false)
                                {
                                    firstTimeRencontre = true;
                                    UIManager.uim.helpTuto_Rencontre.SetActive(true);
                                }
                                else if (stationScript.type == StationClass.Stations.Relais && firstTimeRelais == false)
                                {
                                    firstTimeRelais = true;
                                    UIManager.uim.helpTuto_Relais.SetActive(true);
                                }
                                else if (stationScript.type == StationClass.Stations.Panorama && stationScript.nom == "Panorama Riziere" && firstTimeRiziere == false)
                                {
                                    firstTimeRiziere = true;
                                    UIManager.uim.helpTuto_Riziere.SetActive(true);
                                }
                                else if (stationScript.type == StationClass.Stations.Panorama && stationScript.nom == "Panorama Montagne" && firstTimeMontagne == false)
                                {
                                    firstTimeMontagne = true;
                                    UIManager.uim.helpTuto_Montagne.SetActive(true);
                                }
                                else if (stationScript.type == StationClass.Stations.Panorama && stationScript.nom == "Panorama Mer" && firstTimeMer == false)
                                {
                                    firstTimeMer = true;
                                    UIManager.uim.helpTuto_Mer.SetActive(true);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion TapTap

    #region Pinch
    /// <summary>
    /// Zooms by moving along local forward on each pinch frame, with at most two touches and only
    /// while this camera is on. Inside the open range the move is free and is snapped if it crosses
    /// a bound. At or past a bound, only a pinch heading back inward moves the camera; anything
    /// else snaps it to that bound.
    /// </summary>
    public void On_Pinch(Gesture gesture)
    {

        if ((gesture.touchCount <= 2) && this.camera.enabled)
        {
            isOnPinch = true;

            //Cas 1 : toujours entre zoomMin et Max
            if (transform.localPosition.z < zoomMax && transform.localPosition.z > zoomMin)
            {
                // Step = speedZoom × deltaPinch × deltaTime. With speedZoom 5, deltaPinch 10 and
                // deltaTime 0.02, the camera moves 1 unit along its forward axis, in a direction
                // set by the sign of deltaPinch.
                transform.Translate(Vector3.forward * speedZoom * gesture.deltaPinch * Time.deltaTime, Space.Self);

                // Snapping also sets a fixed local y for each bound (-6.18 at zoomMax, 3.56 at
                // zoomMin), so y jumps there wherever the translation left it.
                if (transform.localPosition.z >= zoomMax)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, -6.18f, zoomMax);
                }
                if (transform.localPosition.z <= zoomMin)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, 3.56f, zoomMin);
                }
            }
            //Cas 2 : en dehors de zoom (<min ou >max), et présence pinch dans le bon sens
            //Vers zoomMin == pinch en vers moi == deltaPinch >0
            //Vers zoomMax == pinch en eloignement == deltaPinch<0
            else
            {
                //zoomMax
                if (transform.localPosition.z >= zoomMax)
                {
                    // At or above zoomMax, only a negative deltaPinch may move the camera; a
                    // positive one pins it to zoomMax.
                    if (gesture.deltaPinch < 0)
                    {
                        transform.Translate(Vector3.forward * speedZoom * gesture.deltaPinch * Time.deltaTime, Space.Self);

                        if (transform.localPosition.z >= zoomMax)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x, -6.18f, zoomMax);
                        }
                        if (transform.localPosition.z <= zoomMin)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x, 3.56f, zoomMin);
                        }

                    }
                    else
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, -6.18f, zoomMax);
                    }

                }

                //zoomMin
                if (transform.localPosition.z <= zoomMin)
                {
                    // At or below zoomMin, only a positive deltaPinch may move it. The zoomMax
                    // block above may already have moved it here in the same frame.
                    if (gesture.deltaPinch > 0)
                    {
                        transform.Translate(Vector3.forward * speedZoom * gesture.deltaPinch * Time.deltaTime, Space.Self);

                        if (transform.localPosition.z >= zoomMax)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x, -6.18f, zoomMax);
                        }
                        if (transform.localPosition.z <= zoomMin)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x, 3.56f, zoomMin);
                        }
                    }
                    else
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, 3.56f, zoomMin);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pinch end snaps a camera at or past either bound back onto it, with that bound's fixed y,
    /// then ends the pinch state.
    /// </summary>
    public void On_PinchEnd(Gesture gesture)
    {
        //Snap position
        if (transform.localPosition.z >= zoomMax)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, -6.18f, zoomMax);
        }
        if (transform.localPosition.z <= zoomMin)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, 3.56f, zoomMin);
        }

        isOnPinch = false;
    }
    #endregion Pinch

    #region Drag
    /// <summary>
    /// Starts a board drag only for a human current player, off UI, with this camera or the temple
    /// camera active.
    /// </summary>
    public void On_DragStart(Gesture gesture)
    {
        if ((this.camera.enabled || cameraTemple.activeSelf)
            && UIManager.uim.currentPlayer && (!UIManager.uim.currentPlayer.GetComponent<PlayerClass>().isIA) && !gesture.isOverGui)
        {
            // Stopping LerpCamera by name cancels the delayed reset started by the last drag end,
            // so it cannot clear isOnDrag in the middle of this drag. This works only because
            // StartCoroutine was also given the string name.
            this.StopCoroutine("LerpCamera");

            //Launch Is On Drag For Almost All Platforms
            isOnDrag = true;
            startDragPosition = gesture.position;
            // speed restarts at 0, so the walk waits until On_Drag sees real finger movement.
            speed = 0f;

            // A coin under the finger is remembered so that an upward swipe can throw it.
            if (gesture.pickedObject && gesture.pickedObject.CompareTag("Item_Coin"))
            {
                coinToSwipe = gesture.pickedObject;
            }
        }
        else
        {
            // A drag that is not a board drag, such as one over UI or during an AI turn, turns the
            // gyro off.
            Input.gyro.enabled = false;
        }
    }

    /// <summary>
    /// Two independent parts. Board swipes set speed and a walking direction for DetectKeys; while
    /// the panorama camera is active, the drag also slides that camera sideways.
    /// </summary>
    public void On_Drag(Gesture gesture)
    {
        if (this.camera.enabled || cameraTemple.activeSelf)
        {
            if (UIManager.uim.currentPlayer && (!UIManager.uim.currentPlayer.GetComponent<PlayerClass>().isIA) && !gesture.isOverGui)
            {

                //Calcul Vitesse : Approximatif : mettres uniquement si déplacement souhaité
                if (Mathf.Abs(gesture.deltaPosition.x) > 1f || Mathf.Abs(gesture.deltaPosition.y) > 1f)
                {
                    // Speed grows with distance from the drag start. speedStart 0.01 and a finger
                    // 500 pixels away give 0.01 + 500 × 0.0002 = 0.11 path units per second.
                    speed = speedStart + Vector2.Distance(startDragPosition, gesture.position) * 0.0002f;
                }
                else
                {
                    speed = 0;
                }

                // Directions are mirrored. Left, DownLeft, UpLeft and Down map to Right; Right,
                // DownRight, UpRight and Up map to Left. The exception is Up, UpLeft and UpRight,
                // which throw a held coin instead.
                switch (gesture.swipe)
                {
                    case EasyTouch.SwipeDirection.Left:
                        directionSwipe = EasyTouch.SwipeDirection.Right;
                        break;
                    case EasyTouch.SwipeDirection.DownLeft:
                        directionSwipe = EasyTouch.SwipeDirection.Right;
                        break;
                    case EasyTouch.SwipeDirection.UpLeft:
                        // The throw disables the picked object's sphere collider so it cannot be
                        // picked again, adds one temple coin for the current player and refreshes
                        // the ranking. Clearing coinToSwipe keeps one drag from throwing twice.
                        if (coinToSwipe && coinToSwipe.CompareTag("Item_Coin"))
                        {
                            gesture.pickedObject.GetComponent<SphereCollider>().enabled = false;
                            StartCoroutine(UIManager.uim.LaunchPieceToTemple(gesture.pickedObject));

                            //AddCoinToTemple
                            PlayerClass currentPlayer = UIManager.uim.currentPlayer.GetComponent<PlayerClass>();
                            //In playerManager
                            PlayerManager.pmscript.AddCoinsToTemple(currentPlayer, 1);

                            //UIManager
                            List<GameObject> classementTemple = PlayerManager.pmscript.ClassementTemple();
                            UIManager.uim.SetTempleScore(classementTemple);

                            coinToSwipe = null;
                        }
                        else
                        {
                            directionSwipe = EasyTouch.SwipeDirection.Right;
                        }

                        break;

                    case EasyTouch.SwipeDirection.Up:
                        if (coinToSwipe && coinToSwipe.CompareTag("Item_Coin"))
                        {

                            gesture.pickedObject.GetComponent<SphereCollider>().enabled = false;
                            StartCoroutine(UIManager.uim.LaunchPieceToTemple(gesture.pickedObject));

                            //AddCoinToTemple
                            PlayerClass currentPlayer = UIManager.uim.currentPlayer.GetComponent<PlayerClass>();
                            //In playerManager
                            PlayerManager.pmscript.AddCoinsToTemple(currentPlayer, 1);

                            //UIManager
                            List<GameObject> classementTemple = PlayerManager.pmscript.ClassementTemple();
                            UIManager.uim.SetTempleScore(classementTemple);

                            coinToSwipe = null;
                        }
                        else
                        {
                            directionSwipe = EasyTouch.SwipeDirection.Left;
                        }


                        break;

                    case EasyTouch.SwipeDirection.Right:
                        directionSwipe = EasyTouch.SwipeDirection.Left;
                        break;
                    case EasyTouch.SwipeDirection.DownRight:
                        directionSwipe = EasyTouch.SwipeDirection.Left;
                        break;
                    case EasyTouch.SwipeDirection.UpRight:
                        if (coinToSwipe && coinToSwipe.CompareTag("Item_Coin"))
                        {

                            gesture.pickedObject.GetComponent<SphereCollider>().enabled = false;
                            StartCoroutine(UIManager.uim.LaunchPieceToTemple(gesture.pickedObject));

                            //AddCoinToTemple
                            PlayerClass currentPlayer = UIManager.uim.currentPlayer.GetComponent<PlayerClass>();
                            //In playerManager
                            PlayerManager.pmscript.AddCoinsToTemple(currentPlayer, 1);

                            //UIManager
                            List<GameObject> classementTemple = PlayerManager.pmscript.ClassementTemple();
                            UIManager.uim.SetTempleScore(classementTemple);

                            coinToSwipe = null;
                        }
                        else
                        {
                            directionSwipe = EasyTouch.SwipeDirection.Left;
                        }

                        break;

                    case EasyTouch.SwipeDirection.Down:
                        directionSwipe = EasyTouch.SwipeDirection.Right;
                        break;

                }

            }
        }

        //CABINET
        if (cameraPanoramas.activeSelf)
        {
            // Panorama drags use the same mirrored direction map and move the camera on local x by
            // deltaPosition.x × 0.01 × deltaTime, so a 20-pixel step at deltaTime 0.016 moves it
            // 0.0032 units. The gyro is turned off on every such frame.
            Input.gyro.enabled = false;
            switch (gesture.swipe)
            {
                case EasyTouch.SwipeDirection.Left:
                    directionSwipe = EasyTouch.SwipeDirection.Right;
                    break;
                case EasyTouch.SwipeDirection.DownLeft:
                    directionSwipe = EasyTouch.SwipeDirection.Right;
                    break;
                case EasyTouch.SwipeDirection.UpLeft:
                    directionSwipe = EasyTouch.SwipeDirection.Right;
                    break;
                case EasyTouch.SwipeDirection.Down:
                    directionSwipe = EasyTouch.SwipeDirection.Right;
                    break;

                //Going left
                case EasyTouch.SwipeDirection.Right:
                    directionSwipe = EasyTouch.SwipeDirection.Left;
                    break;
                case EasyTouch.SwipeDirection.DownRight:
                    directionSwipe = EasyTouch.SwipeDirection.Left;
                    break;
                case EasyTouch.SwipeDirection.UpRight:
                    directionSwipe = EasyTouch.SwipeDirection.Left;
                    break;

                case EasyTouch.SwipeDirection.Up:
                    directionSwipe = EasyTouch.SwipeDirection.Left;
                    break;


            }

            cameraPanoramas.transform.localPosition += new Vector3(gesture.deltaPosition.x * 0.01f, 0, 0) * Time.deltaTime;
        }
    }

    #region DragEnd
    /// <summary>
    /// On release, the walk keeps going for gesture.deltaTime seconds; then LerpCamera clears the
    /// direction and isOnDrag. The coroutine is started by name so that On_DragStart can stop it.
    /// </summary>
    public void On_DragEnd(Gesture gesture)
    {
        if (this.camera.enabled || cameraTemple.activeSelf)
        {
            //Launch Lerp For Player Movement
            StartCoroutine("LerpCamera", gesture.deltaTime);
        }

        // Cleared on every drag end, even when the camera is off.
        coinToSwipe = null;
    }
    #endregion DragEnd
    #endregion Drag

    //LERPING PLAYER MOVEMENT
    IEnumerator LerpCamera(float time)
    {
        yield return new WaitForSeconds(time);
        directionSwipe = EasyTouch.SwipeDirection.None;
        isOnDrag = false;
    }

    /// <summary>
    /// Average world position of the given objects: (0, 0, 0) and (4, 2, 6) give (2, 1, 3). An
    /// empty list returns Vector3.zero instead of dividing by zero.
    /// </summary>
    Vector3 GetMeanVector(List<GameObject> positions)
    {
        if (positions.Count == 0)
        {
            return Vector3.zero;
        }
        float x = 0f;
        float y = 0f;
        float z = 0f;
        foreach (GameObject pos in positions)
        {
            x += pos.transform.position.x;
            y += pos.transform.position.y;
            z += pos.transform.position.z;
        }
        return new Vector3(x / positions.Count, y / positions.Count, z / positions.Count);
    }

    /// <summary>
    /// Clamps the camera's local z into [zoomMin, zoomMax] and sets both joystick axes to
    /// speedTranslationMax × (1 + z / zoomMin). With speedTranslationMax 10, zoomMin -20 and z -10
    /// that gives 15, and at z = zoomMin it gives 20. zoomMin must not be 0.
    /// </summary>
    private void SetJoystickSpeedWithZoom()
    {
        float zoomValue = transform.localPosition.z;
        if (zoomValue < zoomMin)
        {
            zoomValue = zoomMin;
        }
        if (zoomValue > zoomMax)
        {
            zoomValue = zoomMax;
        }

        float speedWithZoom = speedTranslationMax + (speedTranslationMax * zoomValue / zoomMin);

        //Joystick
        ETCInput.SetAxisSensitivity("Horizontal", speedWithZoom);
        ETCInput.SetAxisSensitivity("Vertical", speedWithZoom);
    }

    /// <summary>
    /// Places the rig at once, without the lerp, at the character plus offset. DetectKeys and
    /// FindFloorAndRotation run first so pathPosition and floorPosition match the current swipe
    /// state, but the character itself moves only in the isAidoToTokyo case.
    /// </summary>
    public void InitializeCamera()
    {
        if (GameManager.gm.isAidoToTokyo)
        {
            character.transform.position = new Vector3(366.77f, 0, 14.95f);

        }


        DetectKeys();
        FindFloorAndRotation();
        transform.parent.position = new Vector3(character.position.x + offset.x, transform.parent.transform.position.y + offset.y, character.position.z + offset.z);
    }

    #region Moves
    /// <summary>
    /// Moves pathPosition by speed × deltaTime in the swiped direction, keeping it between 0 and
    /// just under 1; with isAidoToTokyo the directions are swapped. The upper limit matters because
    /// FindFloorAndRotation wraps at 1, which would jump the character to the path start.
    /// </summary>
    private void DetectKeys() //Retour en arriere
    {
        //CLAVIER

        if (!GameManager.gm.isAidoToTokyo)
        {
            // Worked example with speed 0.5 and deltaTime 0.04: from 0.97 the value becomes 0.99
            // and stays there. The next Right frame finds it not below 0.98 and sets 0.98. Only a
            // step that reaches 1 or more is pulled straight back to 0.98.
            if (directionSwipe == EasyTouch.SwipeDirection.Right)
            {
                if (pathPosition < 0.98f)
                {
                    pathPosition += Time.deltaTime * speed;
                    if (pathPosition >= 1f)
                    {
                        pathPosition = 0.98f;
                    }
                }
                else
                {
                    pathPosition = 0.98f;
                }
            }
            if (directionSwipe == EasyTouch.SwipeDirection.Left)
            {
                if (pathPosition > 0f)
                {
                    pathPosition -= Time.deltaTime * speed;
                    if (pathPosition <= 0f)
                    {
                        pathPosition = 0f;
                    }
                }
                else
                {
                    pathPosition = 0f;
                }
            }
        }
        else
        {
            if (directionSwipe == EasyTouch.SwipeDirection.Left)
            {
                if (pathPosition < 0.98f)
                {
                    pathPosition += Time.deltaTime * speed;
                    if (pathPosition >= 1f)
                    {
                        pathPosition = 0.98f;
                    }
                }
                else
                {
                    pathPosition = 0.98f;
                }
            }
            if (directionSwipe == EasyTouch.SwipeDirection.Right)
            {
                if (pathPosition > 0f)
                {
                    pathPosition -= Time.deltaTime * speed;
                    if (pathPosition <= 0f)
                    {
                        pathPosition = 0f;
                    }
                }
                else
                {
                    pathPosition = 0f;
                }
            }
        }
    }

    /// <summary>
    /// Turns pathPosition into a floor point. It samples the active path at pathPosition modulo 1
    /// (1.02 becomes 0.02), then casts a ray straight down for up to rayLength (5) units from that
    /// point. In the tutorial each call also adds 0.01 × deltaTime, so called every frame it covers
    /// the whole path in 100 seconds.
    /// </summary>
    private void FindFloorAndRotation()
    {
        if (PlayerPrefs.GetInt("isTutorial") == 0)
            pathPercent = pathPosition % 1f;
        else
        {
            pathPosition += 0.01f * Time.deltaTime;
            pathPercent = pathPosition % 1f;
        }
        if (!GameManager.gm.isAidoToTokyo)
        {
            coordinateOnPath = iTween.PointOnPath(controlPath, pathPercent);
        }
        else
        {
            coordinateOnPath = iTween.PointOnPath(controlPathAlternative, pathPercent);
        }

        if (Physics.Raycast(coordinateOnPath, new Vector3(0f, -1f, 0f), out hit, rayLength)) //out == redéfinir la valeur de ray
        {
            floorPosition = hit.point;
        }
    }

    /// <summary>
    /// For AI players, the character copies the player's position and the rig follows at once. For
    /// humans, the character takes the floor's x and z but keeps its own height unless the floor is
    /// higher: at y 2, a floor at 1.5 leaves it at 2 and a floor at 3 lifts it to 3.
    /// </summary>
    private void MoveCharacter()
    {

        //Pour Players IA en déplacement
        if (UIManager.uim.currentPlayer.GetComponent<PlayerClass>().isIA)
        {
            character.position = UIManager.uim.currentPlayer.transform.position;
            MoveCamera();
        }
        else
        {
            //Rapprocher le playeur du coordinateOnPath
            character.position = new Vector3(floorPosition.x, character.position.y, floorPosition.z);
            if (character.position.y < floorPosition.y)
            {
                character.position = new Vector3(floorPosition.x, floorPosition.y, floorPosition.z);
            }
        }

    }
    #endregion Moves

    /// <summary>
    /// isCenterCamera is raised only when no scripted move runs.
    /// </summary>
    public void SetIsCenterCamera()
    {
        if (!isScripted)
        {
            isCenterCamera = true;
        }
        else
        {
            isCenterCamera = false;
        }
    }

    #region Cameras_Scripted
    /// <summary>
    /// A lerp factor of 4 × deltaTime moves the rig a share of the remaining distance each frame
    /// (8% at deltaTime 0.02), so it slows as it nears the target. The target height is the rig's
    /// own y plus offset.y.
    /// </summary>
    private void MoveCamera()
    {

        transform.parent.position = Vector3.Lerp(transform.parent.position, new Vector3(character.position.x + offset.x, transform.parent.transform.position.y + offset.y, character.position.z + offset.z), 4 * Time.deltaTime);
    }

    /// <summary>
    /// Tweens the rig to the same target as MoveCamera in 0.8 s with ease-out, then clears
    /// isScripted through EndScriptedCamera.
    /// </summary>
    private void MoveCameraWithInterface()
    {
        iTween.MoveTo(transform.parent.gameObject, iTween.Hash("position", new Vector3(character.position.x + offset.x, transform.parent.transform.position.y + offset.y, character.position.z + offset.z), "easeType", "easeOutQuad", "time", 0.8f, "oncompletetarget", gameObject, "oncomplete", "EndScriptedCamera"));
    }

    /// <summary>
    /// With at least one player, marks the camera scripted and tweens the rig over 2 s to x = mean
    /// player x − 12 and world z −5, leaving y alone. The tween is named CenterCamera, and
    /// EndScriptedCamera ends the scripted state.
    /// </summary>
    public void CenterCamera()
    {
        if (PlayerManager.pmscript.players.Count > 0)
        {
            isCenterCamera = false;
            isScripted = true;

            // The count check above means the list passed here holds at least one player.
            Vector3 meanPosition = GetMeanVector(PlayerManager.pmscript.players);

            //On bouge la caméra pour centrer les joueurs
            iTween.MoveTo(transform.parent.gameObject,
                iTween.Hash(
                    "name", "CenterCamera",
                    "x", meanPosition.x - 12f,
                    "z", -5,
                    "time", 2f,
                    "oncompletetarget", gameObject,
                    "oncomplete", "EndScriptedCamera"));
        }
    }

    /// <summary>
    /// Moves only the follow target, to the player's x and z. The rig catches up through the x
    /// dead-zone check in Update, which runs only while the camera is active and not scripted.
    /// </summary>
    public void CenterCameraOnPlayer(GameObject player)
    {
        if (PlayerManager.pmscript.players.Count > 0)
        {
            Vector3 playerPosition = player.transform.position;

            character.position = new Vector3(playerPosition.x, character.position.y, playerPosition.z);

        }
    }

    /// <summary>
    /// Jumps the follow target to the station and resets pathPosition from its id so the next swipe
    /// continues from there; id 11 gives 11 / 55 = 0.2.
    /// </summary>
    public void MoveCameraToStation(GameObject station)
    {
        Vector3 stationPosition = station.transform.position;

        //Position sur le Path CameraPath (nb stations * 5 (pr les cases) -1 (pr l'élément en +)
        pathPosition = station.GetComponent<StationClass>().id / 55f;
        //Nouvelle position de la caméra
        character.position = new Vector3(stationPosition.x, character.position.y, stationPosition.z);
    }

    /// <summary>
    /// Moves only the follow target, keeping its height; the camera reaches it through Update.
    /// </summary>
    public void MoveCameraToBatiment(GameObject batiment)
    {
        Vector3 batimentPosition = batiment.transform.position;

        //Nouvelle position de la caméra
        character.position = new Vector3(batimentPosition.x, character.position.y, batimentPosition.z);
    }
    #endregion Cameras_Scripted

    /// <summary>
    /// Tweens this camera's local position over 1 s with iTween.ValueTo, whose values
    /// ZoomAutoOnUpdateCallBack writes back. The station named 'Panorama Montagne' goes to local z
    /// 0 and every other station to zoomMax. Both end with a callback that clears isScripted,
    /// although ZoomAuto itself does not set it.
    /// </summary>
    public void ZoomAuto()
    {
        //Pour les panoramas, on ne dézoom pas
        if (UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().nom == "Panorama Montagne")
        {
            iTween.ValueTo(gameObject, iTween.Hash(
             "from", transform.localPosition,
             "to", new Vector3(transform.localPosition.x, -6.21f, 0),
             "time", 1f,
             "easetype", "easeInOutQuad",
             "onupdate", "ZoomAutoOnUpdateCallBack",
             "oncompletetarget", gameObject, "oncomplete", "EndScriptedCamera"));
        }
        else
        {
            iTween.ValueTo(gameObject, iTween.Hash(
              "from", transform.localPosition,
              "to", new Vector3(transform.localPosition.x, -6.21f, zoomMax),
              "time", 1f,
              "easetype", "easeInOutQuad",
              "onupdate", "ZoomAutoOnUpdateCallBack",
              "oncompletetarget", gameObject, "oncomplete", "FinishZoom"));
        }
    }
    /// <summary>
    /// Runs a Ferme or SourceChaude visit in order: zoom in and start the station audio, wait 3 s,
    /// switch back to the general ambience, zoom out and close the action panel. Online, the other
    /// clients are then told the turn ended, and station taps are allowed again.
    /// </summary>
    public IEnumerator ZoomCameraToBatimentCoroutine()
    {
        //Zoom Auto, puis attendre pendant 3s puis Dézoom
        ZoomAuto();
        UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().LaunchStartAudio();
        // The three-second wait is the whole visit; nothing here cuts it short.
        yield return new WaitForSeconds(3f);
        GameManager.gm.MuteAudioStationAmbiance();
        GameManager.gm.StartAmbianceGeneraleSound();
        BackToNormalZoom();
        UIManager.uim.CloseActionPanel();

        if (GameManager.gm.onlineGame)
            GameManager.gm.photonView.RPC("SendFinDeTourToPlayers", PhotonTargets.Others);

        isInStationEffect = false;
    }

    /// <summary>
    /// Sets isScripted before tweening back to zoomMin with y 3.56 over 1 s, so swipes stay blocked
    /// until EndScriptedCamera runs at the end.
    /// </summary>
    public void BackToNormalZoom()
    {
        isScripted = true;
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", transform.localPosition,
            "to", new Vector3(transform.localPosition.x, 3.56f, zoomMin),
            "time", 1f,
            "easetype", "easeInOutQuad",
            "onupdate", "ZoomAutoOnUpdateCallBack",
            "oncompletetarget", gameObject, "oncomplete", "EndScriptedCamera"));

    }

    /// <summary>
    /// Only for journeys up to 4. FinishMoveToPath clears isScripted, then BackToNormalZoom sets it
    /// again, so the camera stays scripted during the one-second zoom-out. The game launch waits 2
    /// s.
    /// </summary>
    public void MoveToPathJourney(int nb)
    {
        if (PlayerManager.pmscript.idJourney <= 4)
        {
            if (PlayerPrefs.GetInt("isTutorial") == 0)
                PlateauManager.pm.ColorAllJourneyWithoutTime();

            FinishMoveToPath();
            BackToNormalZoom();
            StartCoroutine(GameManager.gm.WaitUntillaunchGame(2f));
        }
    }

    /// <summary>
    /// Starts the 24-second journey colouring; cameraTravelling is not changed here.
    /// </summary>
    public void LaunchTutoTravelling()
    {
        StartCoroutine(PlateauManager.pm.SetColorsJourneyWithTime(24f));
    }

    public void StopTutoTravelling()
    {
        cameraTravelling = false;
    }


    #region ANIMATION PAN
    //ANIMS PAN JOEURS
    public void TransitionCameraWhite()
    {
        // Looks the layer up by name on every call and stores its animator in anim, which the
        // caller later uses to end the fade.
        anim = GameObject.Find("Transition_Layer").GetComponent<Animator>();
        anim.SetBool("isTransition", true);
    }

    public void TransitionCameraBlack()
    {
        anim = GameObject.Find("Black_Background").GetComponent<Animator>();
        anim.SetBool("isTransition", true);
    }

    /// <summary>
    /// Acts on whichever encounter character is active. With Annaibito, the leave button is hidden,
    /// a sound picked by the card name plays (Mer 0, Montagne 1, Riziere 2) and the panorama opens
    /// after 1.5 s. With Miko, or with neither, the leave button is shown. With neither, the
    /// Famille sprite is also set from the last card in the player's collection when that
    /// collection is not empty.
    /// </summary>
    public void LaunchPanRencontre(GameObject g)
    {
        GameObject An = sceneRencontre.transform.FindChild("set_up_rencontres GFX/Annaibito").gameObject;
        GameObject Miko = sceneRencontre.transform.FindChild("set_up_rencontres GFX/Miko").gameObject;

        //Man
        if (An && An.activeSelf)
        {
            sceneRencontre.transform.FindChild("CanvasSceneRencontre/ButtonLeaveStation_PanelNEW").gameObject.SetActive(false);
            Transform effetsRencontre = An.transform.FindChild("EffetRencontre");

            switch (g.name)
            {
                case "Mer":
                    effetsRencontre.GetComponent<AudioSource>().PlayOneShot(effetsRencontre.GetComponent<RandomSoundScript>().sounds[0]);
                    break;
                case "Montagne":
                    effetsRencontre.GetComponent<AudioSource>().PlayOneShot(effetsRencontre.GetComponent<RandomSoundScript>().sounds[1]);
                    break;
                case "Riziere":
                    effetsRencontre.GetComponent<AudioSource>().PlayOneShot(effetsRencontre.GetComponent<RandomSoundScript>().sounds[2]);
                    break;
            }

            StartCoroutine(LaunchPanFromRencontre(g));
            sceneRencontre.transform.FindChild("set_up_rencontres GFX/Canvas/Dialogue_Panel/CloseDialogueMaleSound").GetComponent<RandomSoundScript>().PlaySound();
        }
        //Woman
        else if (Miko && Miko.activeSelf)
        {
            sceneRencontre.transform.FindChild("CanvasSceneRencontre/ButtonLeaveStation_PanelNEW").gameObject.SetActive(true);
            sceneRencontre.transform.FindChild("set_up_rencontres GFX/Canvas/Dialogue_Panel/CloseDialogueFemaleSound").GetComponent<RandomSoundScript>().PlaySound();
        }
        //NewImage
        else
        {
            sceneRencontre.transform.FindChild("CanvasSceneRencontre/ButtonLeaveStation_PanelNEW").gameObject.SetActive(true);
            sceneRencontre.transform.FindChild("set_up_rencontres GFX/Canvas/Dialogue_Panel/CloseDialogueMaleSound").GetComponent<RandomSoundScript>().PlaySound();
            if (UIManager.uim.currentPlayer.GetComponent<PlayerClass>().collection.Count > 0)
                sceneRencontre.transform.FindChild("set_up_rencontres GFX/Shokunin/EffetRencontre/Coin1/Famille_Sprite").GetComponent<SpriteRenderer>().sprite = UIManager.uim.currentPlayer.GetComponent<PlayerClass>().collection[UIManager.uim.currentPlayer.GetComponent<PlayerClass>().collection.Count - 1].familleSprite;
        }
    }


    /// <summary>
    /// After 1.5 s, reads the player's level for the named panorama (0 for any other name), opens
    /// the panorama scene behind a white fade and plays its animation without rewards.
    /// </summary>
    IEnumerator LaunchPanFromRencontre(GameObject gb)
    {
        yield return new WaitForSeconds(1.5f);

        int indice = 0;
        switch (gb.name)
        {
            case "Mer":
                indice = UIManager.uim.currentPlayer.GetComponent<PlayerClass>().niveauPanoramaMer;
                break;
            case "Montagne":
                indice = UIManager.uim.currentPlayer.GetComponent<PlayerClass>().niveauPanoramaMontagne;
                break;
            case "Riziere":
                indice = UIManager.uim.currentPlayer.GetComponent<PlayerClass>().niveauPanoramaRiziere;
                break;
        }

        // The panorama scene is activated before the fade, so it is in place when the panorama
        // camera turns on.
        ShowSceneStations("Panoramas");

        TransitionCameraWhite();
        yield return new WaitForSeconds(0.5f);
        ShowCanvasCameraPanoramas();
        ActivateCamera(cameraPanoramas);
        anim.SetBool("isTransition", false);

        if (scenePanoramas.transform.FindChild("Panoramas"))
            scenePanoramas.transform.FindChild("Panoramas").GetComponent<PanoramaViewScript>().LaunchAnimationWithoutRewards(gb.name, indice);
    }

    /// <summary>
    /// Station visit to a panorama, in order: zoom in and start the station audio, wait 0.8 s, fade
    /// to white for 0.5 s, restart the turn timer, hide the minimap, swap from this camera to the
    /// panorama camera, and play the animation for the given name and level.
    /// </summary>
    public IEnumerator LaunchCameraPanoramaTransition(string name, int indice)
    {
        ShowSceneStations("Panoramas");
        ZoomAuto();
        UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().LaunchStartAudio();
        yield return new WaitForSeconds(0.8f);

        TransitionCameraWhite();
        yield return new WaitForSeconds(0.5f);

        TimerScript.tm.SetTurnTimer(GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
        HideMiniMap();
        ShowCanvasCameraPanoramas();
        DeactivateCamera(gameObject);
        ActivateCamera(cameraPanoramas);
        anim.SetBool("isTransition", false);

        // LaunchAnimation is used here; the encounter and collection routes use
        // LaunchAnimationWithoutRewards.
        scenePanoramas.transform.FindChild("Panoramas").GetComponent<PanoramaViewScript>().LaunchAnimation(name, indice);
    }

    //Panoramas à partir de la Collection
    public void LaunchPan(Transform bouton)
    {
        // Opens a panorama from the collection menu. The count in the button's sibling text maps
        // 1, 3, 6, 10 and 15 to tiers 1 to 5; any other count, including text that does not parse,
        // gives 0. The panel name picks the panorama type, then the collection closes and the
        // camera transition starts.
        GameObject currentPlayerInMenu = null;
        int total;
        int.TryParse(bouton.parent.FindChild("Icon/Image/Text").GetComponent<Text>().text, out total);

        int nbPalier = 0;
        if (total == 1)
        {
            nbPalier = 1;
        }
        else if (total == 3)
        {
            nbPalier = 2;
        }
        else if (total == 6)
        {
            nbPalier = 3;
        }
        else if (total == 10)
        {
            nbPalier = 4;
        }
        else if (total == 15)
        {
            nbPalier = 5;
        }

        if (!GameManager.gm.onlineGame && PlayerManager.pmscript.howManyIAPlayers == 0)
        {
            for (int i = 0; i < PlayerManager.pmscript.howManyPlayers; i++)
            {
                if (GameObject.Find("Player" + (i + 1) + "_Infos").GetComponent<PlayerInfosScript>().isOpen == true)
                {
                    currentPlayerInMenu = PlayerManager.pmscript.players[i];
                }
            }
        }

        else if (!GameManager.gm.onlineGame && PlayerManager.pmscript.howManyIAPlayers > 0)
        {
            foreach (GameObject player in PlayerManager.pmscript.players)
            {
                if (!player.GetComponent<PlayerClass>().isIA)
                {
                    currentPlayerInMenu = player;
                }
            }
        }

        else if (GameManager.gm.onlineGame)
        {
            foreach (GameObject player in PlayerManager.pmscript.players)
            {
                if (player.GetComponent<PlayerClass>().id == GameManager.gm.yourPlayerIdOnNetwork)
                {
                    currentPlayerInMenu = player;
                }
            }
        }

        string panoramaType = string.Empty;

        switch (bouton.parent.name)
        {
            case "Riziere_Panel": panoramaType = "Riziere"; break;
            case "Montagne_Panel": panoramaType = "Montagne"; break;
            case "Mer_Panel": panoramaType = "Mer"; break;
        }

        UIManager.uim.CloseCollectionPanel();
        StartCoroutine(LaunchCameraPanoramaFromCollection(panoramaType, nbPalier));

    }

    /// <summary>
    /// Collection variant with no zoom, station audio, turn timer or rewards.
    /// isPanoramaFromCollection is raised first so that HidePanorama knows where to return.
    /// </summary>
    public IEnumerator LaunchCameraPanoramaFromCollection(string name, int indice)
    {
        isPanoramaFromCollection = true;

        ShowSceneStations("Panoramas");

        TransitionCameraWhite();
        yield return new WaitForSeconds(0.5f);

        HideMiniMap();
        ShowCanvasCameraPanoramas();
        DeactivateCamera(gameObject);
        ActivateCamera(cameraPanoramas);
        anim.SetBool("isTransition", false);

        scenePanoramas.transform.FindChild("Panoramas").GetComponent<PanoramaViewScript>().LaunchAnimationWithoutRewards(name, indice);
    }

    /// <summary>
    /// Return to the board. The white fade runs 0.7 s before the station audio stops and the
    /// cameras and canvases swap. After a further 1.2 s, the action panel closes for Panorama
    /// stations only, the zoom returns to normal and station taps are allowed again.
    /// </summary>
    public IEnumerator LaunchCameraMainTransition()
    {
        anim = GameObject.Find("Transition_Layer").GetComponent<Animator>();
        anim.SetBool("isTransition", true);

        yield return new WaitForSeconds(0.7f);

        UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().StopAudioStation();

        ShowCanvasMainCamera();
        HideCanvasCameraPanoramas();
        DeactivateCamera(cameraPanoramas);
        ActivateCamera(gameObject);
        GameManager.gm.StartAmbianceGeneraleSound();
        anim.SetBool("isTransition", false);

        yield return new WaitForSeconds(1.2f);

        if ((UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().type == StationClass.Stations.Panorama))
            UIManager.uim.CloseActionPanel();

        // BackToNormalZoom marks the camera scripted for its 1 s tween, so swipes resume only
        // after it ends.
        BackToNormalZoom();
        isInStationEffect = false;
    }


    /// <summary>
    /// Shop visit. The shop camera is enabled before the main camera is disabled, and the shopping
    /// list is emptied. The Black_Background collider enabled here is disabled again by
    /// HideEchoppe.
    /// </summary>
    public IEnumerator LaunchEchoppeTransition(List<CardClass> cards)
    {
        ShowSceneStations("Echoppe");
        GameObject.Find("Black_Background").GetComponent<MeshCollider>().enabled = true;

        //Set les 3 éléments du shelf en lien avec les 3 cartes du pool
        for (int i = 0; i < 3; i++)
        {
            // Spot Souvenir(i + 1) gets cards[i], so cards must hold at least three entries or the
            // indexer throws.
            GameObject.Find("SceneEchoppe/Etablit/Souvenir" + (i + 1)).GetComponent<ItemSouvenirEchoppeScript>().SetSpotItem(cards[i]);
        }

        ZoomAuto();
        UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().LaunchStartAudio();
        yield return new WaitForSeconds(0.8f);

        TransitionCameraWhite();
        yield return new WaitForSeconds(0.5f);
        anim.SetBool("isTransition", false);
        TimerScript.tm.SetTurnTimer(GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
        ActivateCamera(cameraEchoppe);
        DeactivateCamera(gameObject);
        HideMiniMap();
        anim = GameObject.Find("SceneEchoppe").gameObject.GetComponent<Animator>();
        anim.SetBool("isShow", true);
        //Echoppe Panel Infos
        Transform echoppepanel = UIManager.uim.portraitJoueur_Panel.transform.FindChild("EchoppeInfos_Panel");
        echoppepanel.gameObject.SetActive(true);

        UIManager.uim.CalculFamilyCollectionWhenEchoppe();
        //Remettre la panier à 0
        GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().shoppingList.Clear();
        GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().shoppingList.TrimExcess();



        // In the tutorial before the shop step, swaps the EnterShop box for the InsideShop box.
        if (PlayerPrefs.GetInt("isTutorial") == 1 && !tutoShopDone)
        {
            UIManager.uim.guideFirstInn_Panel.SetActive(true);
            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EnterShop").gameObject.SetActive(false);
            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_InsideShop").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Temple visit with the usual zoom, 0.8 s wait and 0.5 s white fade. Then the temple camera,
    /// canvas and chest animation come up and the temple menu is filled.
    /// </summary>
    public IEnumerator LaunchTempleTransition()
    {
        ShowSceneStations("Temple");
        HideMiniMap();
        ZoomAuto();
        UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().LaunchStartAudio();
        yield return new WaitForSeconds(0.8f);

        TransitionCameraWhite();
        yield return new WaitForSeconds(0.5f);

        TimerScript.tm.SetTurnTimer(GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
        // anim still holds the white transition layer set by TransitionCameraWhite, so this ends
        // the fade; anim is reassigned to the chest right after.
        anim.SetBool("isTransition", false);
        DeactivateCamera(gameObject);
        ActivateCamera(cameraTemple);

        ShowCanvasCameraTemple();
        anim = cameraTemple.transform.FindChild("Coffre").gameObject.GetComponent<Animator>();
        anim.SetBool("isShow", true);
        UIManager.uim.SetTempleMenu();
    }

    /// <summary>
    /// Relay visit with the same timing as the temple, ending with the table animation.
    /// </summary>
    public IEnumerator LaunchRelaisTransition()
    {
        ShowSceneStations("Relais");
        HideMiniMap();
        ZoomAuto();
        UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().LaunchStartAudio();
        yield return new WaitForSeconds(0.8f);

        TransitionCameraWhite();
        yield return new WaitForSeconds(0.5f);

        TimerScript.tm.SetTurnTimer(GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
        anim.SetBool("isTransition", false);
        DeactivateCamera(gameObject);
        ActivateCamera(cameraRelais);
        ShowCanvasCameraRelais();
        anim = cameraRelais.transform.FindChild("Table").gameObject.GetComponent<Animator>();
        anim.SetBool("isShow", true);
    }

    /// <summary>
    /// Encounter visit. Unlike the other visits, the scene is activated only after the fade,
    /// together with the menu filled from cards.
    /// </summary>
    public IEnumerator LaunchRencontreTransition(List<CardClass> cards)
    {
        HideMiniMap();
        ZoomAuto();
        UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().LaunchStartAudio();
        yield return new WaitForSeconds(0.8f);

        TransitionCameraWhite();
        yield return new WaitForSeconds(0.5f);

        TimerScript.tm.SetTurnTimer(GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
        anim.SetBool("isTransition", false);
        ShowSceneStations("Rencontre");
        UIManager.uim.SetRencontreMenu(cards);
        DeactivateCamera(gameObject);
        ActivateCamera(cameraRencontre);
        ShowCanvasCameraRencontre();
    }

    //Return From Pan Collection
    public IEnumerator LaunchReturnFromPanCollectionInStation()
    {
        // Leaves a panorama opened from the collection during a station visit. After the 0.7 s
        // fade, only the panorama camera and canvases go away, so the station camera still enabled
        // underneath shows again.
        anim = GameObject.Find("Transition_Layer").GetComponent<Animator>();
        anim.SetBool("isTransition", true);

        yield return new WaitForSeconds(0.7f);

        HideCanvasCameraPanoramas();
        DeactivateCamera(cameraPanoramas);
        anim.SetBool("isTransition", false);
    }

    /// <summary>
    /// Closes a panorama view. A station panorama returns to the board, and also closes the
    /// encounter scene when the current station is named Rencontre. A collection panorama returns
    /// to the station camera when a human is mid-visit at a non-panorama station, and to the board
    /// otherwise.
    /// </summary>
    public void HidePanorama(GameObject bouton)
    {
        // The LeaveStation trigger goes to the third ancestor of bouton. With a null bouton no
        // trigger is sent, but the rest still runs.
        if (bouton) bouton.transform.parent.parent.parent.GetComponent<Animator>().SetTrigger("LeaveStation");
        if (!isPanoramaFromCollection)
        {
            if (UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().nom != "Rencontre")
            {
                ShowMiniMap();
                //Retourne au MainCamera
                StartCoroutine(LaunchCameraMainTransition());
                if (GameManager.gm.onlineGame)
                {
                    //Envoyer FinDeTour aux players MAIS
                    //Reset timer quand le FindeTour est envoyé aux joueurs (avant ils le recoivent et resetaient leurs timers)
                    TimerScript.tm.ResetTurnTimer();
                    // Online, the turn timer is reset before the end-of-turn RPC goes to the
                    // master client.
                    GameManager.gm.photonView.RPC("SendFinDeTourToPlayers", PhotonTargets.MasterClient);
                }
            }
            else
            {
                StartCoroutine(LaunchCameraMainTransition());
                StartCoroutine(HideRencontre());
                if (GameManager.gm.onlineGame)
                {
                    //Envoyer FinDeTour aux players MAIS
                    //Reset timer quand le FindeTour est envoyé aux joueurs (avant ils le recoivent et resetaient leurs timers)
                    TimerScript.tm.ResetTurnTimer();
                    GameManager.gm.photonView.RPC("SendFinDeTourToPlayers", PhotonTargets.MasterClient);
                }
            }
        }
        else
        {
            // The flag is cleared before returning, so a later station panorama takes the first
            // path.
            isPanoramaFromCollection = false;
            if (isInStationEffect)
            {
                if (!UIManager.uim.currentPlayer.GetComponent<PlayerClass>().isIA && (UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().type != StationClass.Stations.Panorama))
                {
                    StartCoroutine(LaunchReturnFromPanCollectionInStation());

                }
                else
                {
                    ShowMiniMap();
                    //Retourne au MainCamera
                    StartCoroutine(LaunchCameraMainTransition());
                    if (GameManager.gm.onlineGame)
                    {
                        //Envoyer FinDeTour aux players MAIS
                        //Reset timer quand le FindeTour est envoyé aux joueurs (avant ils le recoivent et resetaient leurs timers)
                        TimerScript.tm.ResetTurnTimer();
                        GameManager.gm.photonView.RPC("SendFinDeTourToPlayers", PhotonTargets.MasterClient);
                    }
                }
            }
            else
            {
                // Opened from the collection outside a visit: back to the board, with no end of
                // turn.
                ShowMiniMap();
                //Retourne au MainCamera
                StartCoroutine(LaunchCameraMainTransition());
            }
        }
    }

    /// <summary>
    /// Leaves the shop. It marks the tutorial shop step done, hides the shop UI and starts the main
    /// transition. After 1.7 s it also swaps the cameras itself, disables the Black_Background
    /// collider, clears isScripted and hides all station scenes.
    /// </summary>
    public IEnumerator HideEchoppe()
    {
        //TUTORIAL done
        tutoShopDone = true;
        GameObject.Find("Etablis/Carte_Souvenir").GetComponent<Animator>().SetBool("isAppeared", false);
        anim = GameObject.Find("Black_Background").GetComponent<Animator>();
        anim.SetBool("isTransition", false);
        Transform echoppepanel = UIManager.uim.portraitJoueur_Panel.transform.FindChild("EchoppeInfos_Panel");
        echoppepanel.gameObject.SetActive(false);

        ShowMiniMap();
        //Retourne au MainCamera
        StartCoroutine(LaunchCameraMainTransition());
        GameManager.gm.MuteAudioStationAmbiance();
        // By 1.7 s, the main transition has done its 0.7 s swap but not yet finished its 1.2 s
        // second wait, so the canvases and cameras are set again here in between.
        yield return new WaitForSeconds(1.7f);

        ShowCanvasMainCamera();
        DeactivateCamera(cameraEchoppe);
        ActivateCamera(gameObject);
        GameManager.gm.StartAmbianceGeneraleSound();
        GameObject.Find("Black_Background").GetComponent<MeshCollider>().enabled = false;
        // Clearing isScripted here lets board swipes resume after the shop without waiting for a
        // tween callback.
        isScripted = false;
        HideSceneStations();

        // In the tutorial, if the collection step is not done yet, the EndShop box appears instead
        // of masking the action panel.
        if (PlayerPrefs.GetInt("isTutorial") == 0)
            UIManager.uim.MaskActionPanel();
        else if (!tutoCollectionDone)
        {
            UIManager.uim.guideFirstInn_Panel.SetActive(true);
            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EndShop").gameObject.SetActive(true);
        }
        else
            UIManager.uim.MaskActionPanel();

        isInStationEffect = false;
    }

    /// <summary>
    /// Leaves the temple: fade, swap cameras and canvases, wait, zoom out, set
    /// UIManager.uim.indexCoin to 0 and close the action panel.
    /// </summary>
    public IEnumerator HideTemple()
    {

        anim = GameObject.Find("Black_Background").GetComponent<Animator>();
        anim.SetBool("isTransition", false);

        ShowMiniMap();
        TransitionCameraWhite();
        GameManager.gm.MuteAudioStationAmbiance();
        yield return new WaitForSeconds(0.8f);

        HideCanvasCameraTemple();
        ShowCanvasMainCamera();
        DeactivateCamera(cameraTemple);
        ActivateCamera(gameObject);
        GameManager.gm.StartAmbianceGeneraleSound();

        // TransitionCameraWhite reassigned anim after the first call, so this second isTransition
        // false acts on the white layer.
        anim.SetBool("isTransition", false);
        yield return new WaitForSeconds(0.8f);

        BackToNormalZoom();
        UIManager.uim.indexCoin = 0;
        UIManager.uim.CloseActionPanel();

        isInStationEffect = false;
    }

    /// <summary>
    /// Leaves the relay. After the swap, outside the tutorial the action panel closes offline,
    /// while online UIManager.uim.IfGameOver is called instead. In the tutorial, the first exit
    /// sets tutoRelaisDone and shows EndTuto; later exits close the panel.
    /// </summary>
    public IEnumerator HideRelais()
    {
        anim = GameObject.Find("Black_Background").GetComponent<Animator>();
        anim.SetBool("isTransition", false);
        anim = cameraRelais.transform.FindChild("Table").gameObject.GetComponent<Animator>();
        anim.SetBool("isShow", false);

        TransitionCameraWhite();
        ShowMiniMap();
        GameManager.gm.MuteAudioStationAmbiance();
        yield return new WaitForSeconds(0.8f);
        // anim was reassigned by TransitionCameraWhite, so this ends the white fade, not the table
        // animation.
        anim.SetBool("isTransition", false);

        HideCanvasCameraRelais();
        ShowCanvasMainCamera();
        DeactivateCamera(cameraRelais);
        ActivateCamera(gameObject);
        GameManager.gm.StartAmbianceGeneraleSound();
        yield return new WaitForSeconds(0.8f);

        if (PlayerPrefs.GetInt("isTutorial") == 0)
        {
            if (!GameManager.gm.onlineGame)
                UIManager.uim.CloseActionPanel();
            else
                UIManager.uim.IfGameOver();
        }
        else if (!tutoRelaisDone)
        {
            tutoRelaisDone = true;
            UIManager.uim.guideFirstInn_Panel.SetActive(true);
            UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_EndTuto").gameObject.SetActive(true);
        }
        else
            UIManager.uim.CloseActionPanel();

        BackToNormalZoom();

        isInStationEffect = false;
    }

    /// <summary>
    /// Leaves the encounter. It starts the main transition and clears the shown card, then after
    /// 1.7 s restores the dialogue bubble and swaps back to the main camera.
    /// </summary>
    public IEnumerator HideRencontre() //Désactivation du panel Rencontre (vient de la méthode HidePan) et retour à la MainCamera
    {
        anim = GameObject.Find("Black_Background").GetComponent<Animator>();
        anim.SetBool("isTransition", false);

        ShowMiniMap();
        //Retourne au MainCamera
        StartCoroutine(LaunchCameraMainTransition());

        //SUPPRIMER LES IMAGES
        Transform cardtoset = sceneRencontre.transform.FindChild("set_up_rencontres GFX/Annaibito/EffetRencontre/Coin1/Mer") ??
                sceneRencontre.transform.FindChild("set_up_rencontres GFX/Annaibito/EffetRencontre/Coin1/Montagne") ??
                sceneRencontre.transform.FindChild("set_up_rencontres GFX/Annaibito/EffetRencontre/Coin1/Riziere");

        // The ?? chain takes the first of the three named cards found under Coin1. Renaming it to
        // 'New Sprite' keeps later searches from finding it, and its grandparent, the
        // EffetRencontre object, is hidden.
        if (cardtoset)
        {
            cardtoset.name = "New Sprite";
            cardtoset.parent.parent.gameObject.SetActive(false);
        }

        GameManager.gm.MuteAudioStationAmbiance();
        yield return new WaitForSeconds(1.7f);
        // The dialogue bubble is turned back on so the next encounter starts with it visible.
        sceneRencontre.transform.FindChild("set_up_rencontres GFX/Canvas/Dialogue_Panel/BulleDialogue_Image").gameObject.SetActive(true);
        HideCanvasCameraRencontre();
        ShowCanvasMainCamera();
        DeactivateCamera(cameraRencontre);
        ActivateCamera(gameObject);
        GameManager.gm.StartAmbianceGeneraleSound();
        UIManager.uim.CloseActionPanel();
        isInStationEffect = false;
    }
    #endregion ANIMATION PAN


    //AFFICHAGE CAMERA
    public void ShowSceneStations(string stationName)
    {
        // Activates the scene for the given name. Relay, shop and temple also enable their
        // character's ShuffleFXAmbScript before starting its sound loop, and the shop fills its
        // item animators. Unknown names change nothing; HideSceneStations undoes all of this.
        switch (stationName)
        {
            case "Relais":
                sceneRelais.SetActive(true);
                sceneRelais.transform.FindChild("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.CuistotWelcome");
                sceneRelais.transform.FindChild("CameraMenuRelais/Table/Personnage_Rencontre/Personnage_Cuistot/Cuistot SkeletonRenderer").GetComponent<ShuffleFXAmbScript>().enabled = true;
                StartCoroutine(sceneRelais.transform.FindChild("CameraMenuRelais/Table/Personnage_Rencontre/Personnage_Cuistot/Cuistot SkeletonRenderer").GetComponent<ShuffleFXAmbScript>().LaunchSounds());
                break;

            case "Rencontre":
                sceneRencontre.SetActive(true);
                //On désactive le Commencer pour rester sur la même page pour switcher entre les 3 persos en 4k de l'histoire
                sceneRencontre.transform.FindChild("CanvasSceneRencontre/ButtonLeaveStation_PanelNEW").gameObject.SetActive(false);

                break;
            case "Echoppe":
                sceneShop.SetActive(true);
                sceneShop.transform.FindChild("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.MarchandWelcome");
                sceneShop.transform.FindChild("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer").GetComponent<ShuffleFXAmbScript>().enabled = true;
                StartCoroutine(sceneShop.transform.FindChild("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer").GetComponent<ShuffleFXAmbScript>().LaunchSounds());
                UIManager.uim.SetItemsAnimators();
                break;
            case "Temple":
                sceneTemple.SetActive(true);
                sceneTemple.transform.FindChild("CameraMenuTemple/Coffre/Rencontre_Miko/Miko SkeletonRenderer").GetComponent<ShuffleFXAmbScript>().enabled = true;
                StartCoroutine(sceneTemple.transform.FindChild("CameraMenuTemple/Coffre/Rencontre_Miko/Miko SkeletonRenderer").GetComponent<ShuffleFXAmbScript>().LaunchSounds());
                break;
            case "Panoramas":
                scenePanoramas.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Besides enabling every main canvas, this deactivates all station scenes, so each caller
    /// returning to the board gets them hidden.
    /// </summary>
    public void ShowCanvasMainCamera()
    {
        for (int i = 0; i < canvasMainCamera.Length; i++)
        {
            canvasMainCamera[i].GetComponent<Canvas>().enabled = true;
        }
        HideSceneStations();
    }

    /// <summary>
    /// Enables each panorama canvas and sets its leave button's isShow to false.
    /// </summary>
    public void ShowCanvasCameraPanoramas()
    {
        for (int i = 0; i < canvasCameraPanoramas.Length; i++)
        {
            canvasCameraPanoramas[i].GetComponent<Canvas>().enabled = true;
            //Panel a toujours son animator actif même si le canvas est inactif ==> jouer sur l'animation
            if (canvasCameraPanoramas[i].transform.FindChild("ButtonLeaveStation_Panel"))
                canvasCameraPanoramas[i].transform.FindChild("ButtonLeaveStation_Panel").GetComponent<Animator>().SetBool("isShow", false);
        }
    }

    public void ShowCanvasCameraTemple()
    {
        for (int i = 0; i < canvasCameraTemple.Length; i++)
        {
            canvasCameraTemple[i].GetComponent<Canvas>().enabled = true;
        }
    }

    public void ShowCanvasCameraRelais()
    {
        for (int i = 0; i < canvasCameraRelais.Length; i++)
        {
            canvasCameraRelais[i].GetComponent<Canvas>().enabled = true;
        }
    }

    public void ShowCanvasCameraRencontre()
    {
        for (int i = 0; i < canvasCameraRencontre.Length; i++)
        {
            canvasCameraRencontre[i].GetComponent<Canvas>().enabled = true;
        }
    }

    /// <summary>
    /// The minimap is shown and hidden only through its animator's isShow flag.
    /// </summary>
    public void HideMiniMap()
    {
        UIManager.uim.map_Panel.GetComponent<Animator>().SetBool("isShow", false);
    }

    public void ShowMiniMap()
    {
        UIManager.uim.map_Panel.GetComponent<Animator>().SetBool("isShow", true);
    }

    //CACHER CAMERA
    public void HideSceneStations()
    {
        // Each character's sounds are stopped and its script disabled before the scenes themselves
        // are deactivated, so no ambient loop keeps running. All five scenes go off, whichever was
        // active.
        sceneRelais.transform.FindChild("CameraMenuRelais/Table/Personnage_Rencontre/Personnage_Cuistot/Cuistot SkeletonRenderer").GetComponent<ShuffleFXAmbScript>().StopSounds();
        sceneRelais.transform.FindChild("CameraMenuRelais/Table/Personnage_Rencontre/Personnage_Cuistot/Cuistot SkeletonRenderer").GetComponent<ShuffleFXAmbScript>().enabled = false;
        sceneShop.transform.FindChild("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer").GetComponent<ShuffleFXAmbScript>().StopSounds();
        sceneShop.transform.FindChild("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer").GetComponent<ShuffleFXAmbScript>().enabled = false;
        sceneTemple.transform.FindChild("CameraMenuTemple/Coffre/Rencontre_Miko/Miko SkeletonRenderer").GetComponent<ShuffleFXAmbScript>().StopSounds();
        sceneTemple.transform.FindChild("CameraMenuTemple/Coffre/Rencontre_Miko/Miko SkeletonRenderer").GetComponent<ShuffleFXAmbScript>().enabled = false;

        sceneRelais.SetActive(false);
        sceneRencontre.SetActive(false);
        sceneShop.SetActive(false);
        sceneTemple.SetActive(false);
        scenePanoramas.SetActive(false);
    }

    public void HideCanvasMainCamera()
    {
        for (int i = 0; i < canvasMainCamera.Length; i++)
        {
            canvasMainCamera[i].GetComponent<Canvas>().enabled = false;
        }
    }

    public void HideCanvasCameraPanoramas()
    {
        for (int i = 0; i < canvasCameraPanoramas.Length; i++)
        {
            canvasCameraPanoramas[i].GetComponent<Canvas>().enabled = false;
        }
    }

    public void HideCanvasCameraTemple()
    {
        for (int i = 0; i < canvasCameraTemple.Length; i++)
        {
            canvasCameraTemple[i].GetComponent<Canvas>().enabled = false;
        }
    }

    public void HideCanvasCameraRelais()
    {
        for (int i = 0; i < canvasCameraRelais.Length; i++)
        {
            canvasCameraRelais[i].GetComponent<Canvas>().enabled = false;
        }
    }

    public void HideCanvasCameraRencontre()
    {
        for (int i = 0; i < canvasCameraRencontre.Length; i++)
        {
            canvasCameraRencontre[i].GetComponent<Canvas>().enabled = false;
        }
    }

    /// <summary>
    /// Toggles only the Camera component and leaves the GameObject active; the object must have a
    /// Camera.
    /// </summary>
    public void ActivateCamera(GameObject cam)
    {
        cam.GetComponent<Camera>().enabled = true;
    }

    public void DeactivateCamera(GameObject cam)
    {
        cam.GetComponent<Camera>().enabled = false;
    }

    //CENTER CAMERA
    private void SaveOriginPoint()
    {
        // Rig position that BackToOriginPoint later returns to.
        originPoint = transform.parent.position;
    }
    /// <summary>
    /// Tweens the rig back over 4 s and calls StartIAGame by name when done.
    /// </summary>
    private void BackToOriginPoint()
    {
        iTween.MoveTo(transform.parent.gameObject, iTween.Hash("name", "BackToOrigin", "position", originPoint, "delay", 0f, "time", 4f, "oncompletetarget", gameObject, "oncomplete", "StartIAGame"));
    }
    /// <summary>
    /// Ends the cinematic and starts play. If any AI player exists, and the first player is AI or
    /// is neutral while WhoIsFirstTwoPlayers returns an AI, that player's IAScript starts moving.
    /// </summary>
    public void StartIAGame()
    {
        EndCinematicCamera();

        if (PlayerManager.pmscript.howManyIAPlayers > 0)
        {
            GameObject firstPlayer = PlayerManager.pmscript.WhoIsFirst();

            if (firstPlayer.GetComponent<PlayerClass>().isIA || (firstPlayer.GetComponent<PlayerClass>().isNeutre && PlayerManager.pmscript.WhoIsFirstTwoPlayers().GetComponent<PlayerClass>().isIA))
            {
                firstPlayer.GetComponent<IAScript>().SeDeplacer();
            }

            // Online, the local player starts the turn timer when it is the current player; the
            // branch without AI players applies the same rule.
            if (GameManager.gm.onlineGame && GameManager.gm.yourPlayerIdOnNetwork == UIManager.uim.currentPlayer.GetComponent<PlayerClass>().id)
            {
                TimerScript.tm.SetTurnTimer(GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
            }
        }

        else if (GameManager.gm.onlineGame && GameManager.gm.yourPlayerIdOnNetwork == UIManager.uim.currentPlayer.GetComponent<PlayerClass>().id)
        {
            TimerScript.tm.SetTurnTimer(GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
        }
    }

    //CAMERA AUTO
    private void ZoomAutoOnUpdateCallBack(Vector3 newValue)
    {
        // iTween.ValueTo passes the interpolated Vector3 here each frame by method name. Renaming
        // this method stops the zoom tweens from moving the camera.
        transform.localPosition = newValue;
    }

    /// <summary>
    /// Tweens the local position to zoomMax with y -6.18 over 2 s. The empty oncomplete means
    /// isScripted is not touched.
    /// </summary>
    public void ZoomMax()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x, -6.18f, zoomMax), "islocal", true, "delay", 0f, "time", 2f, "oncompletetarget", gameObject, "oncomplete", ""));
    }

    /// <summary>
    /// Same as ZoomMax, but to zoomMin with y 3.56.
    /// </summary>
    public void ZoomMin()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x, 3.56f, zoomMin), "islocal", true, "delay", 0f, "time", 2f, "oncompletetarget", gameObject, "oncomplete", ""));
    }


    //FINISH COMPLETE
    public void FinishMoveToPath()
    {
        // Ends the gap between journeys and clears isScripted.
        isBetweenJourney = false;
        EndScriptedCamera();
    }

    /// <summary>
    /// Called only by name, as an iTween oncomplete message. This method and EndScriptedCamera both
    /// just clear isScripted, and renaming either one leaves the camera scripted for good after
    /// those tweens.
    /// </summary>
    private void FinishZoom()
    {
        isScripted = false;
    }
    private void EndScriptedCamera()
    {
        isScripted = false;
    }
    /// <summary>
    /// Called from StartIAGame; clears the flag that blocks Update and station taps.
    /// </summary>
    private void EndCinematicCamera()
    {
        isOnCinematic = false;
    }
}
