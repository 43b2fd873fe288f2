// The game scene: managers, the road of 55 places, the travellers, the decks and the UI that the
// scripts reach through their fields (the rest they find by name and gets made blank on demand).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// One colour per player: BuildPlayers gives Player i the entry at i - 1, so Player1 takes the
    /// first colour and Player5 the last. The array must keep at least five entries, because that
    /// loop always runs to 5.
    /// </summary>
    static readonly Color[] couleurs = { new Color(0.8f, 0.1f, 0.1f, 1), new Color(0.1f, 0.3f, 0.8f, 1), new Color(0.1f, 0.6f, 0.2f, 1), new Color(0.9f, 0.8f, 0.1f, 1), new Color(0.5f, 0.2f, 0.6f, 1) };

    /// <summary>
    /// The order of steps matters. The board comes first, because RoadPath and BuildPlayers index
    /// the stations list. The decks come next, because GameManager's lists copy them and
    /// BuildInnAndEncounter reads decks["Repas"]. UIManager and the camera are made before the
    /// place builders, which hang their objects off those two.
    /// </summary>
    static void BuildGame()
    {
        // Scenes of the places, shared by UIManager and the camera
        GameObject sceneStations = Blank("sceneStations");
        // The five place scenes are made once and then handed to both UIManager and the camera
        // script, so both work on the same objects.
        GameObject sceneShop = Blank("SceneShop", null, false);
        GameObject sceneTemple = Blank("SceneTemple", null, false);
        GameObject sceneRelais = Blank("SceneRelais", null, false);
        GameObject sceneRencontre = Blank("SceneRencontre", null, false);
        GameObject scenePanoramas = Blank("ScenePanoramas", null, false);

        // This must stay before RoadPath and BuildPlayers, which read the stations it fills. It
        // can also create map_Panel through MapPoints for the double-slot markers.
        BuildPlateau();
        BuildDecksAndTravellers();

        GameObject ui = Root("UIManager", typeof(UIManager));
        UIManager uim = ui.GetComponent<UIManager>();
        uim.sceneShop = sceneShop;
        uim.sceneTemple = sceneTemple;
        uim.sceneRelais = sceneRelais;
        uim.sceneRencontre = sceneRencontre;
        uim.sceneChoixPersonnage = Blank("SceneChoixPersonnage", null, false);
        Blank("WaitingChoix", uim.sceneChoixPersonnage.transform, false);     // shown when all have chosen
        // MapPoints caches its transform, so this is the same map_Panel that BuildPlateau may
        // already have used. Taking the parent of Points_Panel gives the panel itself.
        uim.map_Panel = MapPoints().parent.gameObject;
        Fill(uim, true, "currentPlayer", "currentPlayerVoyageurSelection", "med", "stationPoint", "stationStartPoint", "sp",
            "playerClass", "coinLaunched2", "coinLaunched3", "moneybox", "saveRepasToggle", "characterClassSetVoyageurPanel",
            "cardClassSetCharacterPanel", "choixTransform");
        // These panels are switched on through UIManager fields, so this loop has to stay after
        // the Fill call above.
        foreach (GameObject active in new[] { uim.canvas_UI, uim.playerinfos_UI, uim.playerinfosconnected_UI, uim.map_Panel, uim.portraitJoueur_Panel })
        {
            active.SetActive(true);
        }
        // This adds Solo_Panel under startgame_Panel. BuildNotifications and BuildOnline later
        // look under that panel by name, so this call has to come before them.
        BuildStartPanel(uim.startgame_Panel.transform);
        BuildPlayerInfos(uim.playerinfos_UI.transform);

        GameObject rig = Root("CameraRig");
        GameObject cam = Blank("Main Camera", rig.transform);
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 3.56f, -10f);
        Camera boardCamera = cam.AddComponent<Camera>();
        // The main camera starts disabled, as do the five place cameras below.
        boardCamera.enabled = false;     // the board's camera starts when the board opens
        boardCamera.orthographicSize = 17f;     // a journey on the screen
        CameraNewControlsScript ccs = cam.AddComponent<CameraNewControlsScript>();
        ccs.character = Root("CameraTarget").transform;
        ccs.sceneStations = sceneStations;
        ccs.sceneShop = sceneShop;
        ccs.sceneTemple = sceneTemple;
        ccs.sceneRelais = sceneRelais;
        ccs.sceneRencontre = sceneRencontre;
        ccs.scenePanoramas = scenePanoramas;
        ccs.cameraEchoppe = Path(sceneShop.transform, "CameraEchoppe");
        ccs.cameraTemple = Path(sceneTemple.transform, "CameraMenuTemple");
        ccs.cameraRelais = Path(sceneRelais.transform, "CameraMenuRelais");
        ccs.cameraRencontre = Path(sceneRencontre.transform, "CameraRencontre");
        ccs.cameraPanoramas = Path(scenePanoramas.transform, "CameraPanoramas");
        foreach (GameObject camera in new[] { ccs.cameraEchoppe, ccs.cameraTemple, ccs.cameraRelais, ccs.cameraRencontre, ccs.cameraPanoramas })
        {
            camera.AddComponent<Camera>().enabled = false;
            // Each camera's parent, the place scene it was made under, is moved down to y = -100.
            // This keeps all five place scenes out of the board camera's view.
            camera.transform.parent.position = new Vector3(0, -100f, 0);     // each place's scene out of the board camera's sight
        }
        // The forward path visits the inns in the order of the inns array. The alternative path
        // visits the same stations from the last inn back to the first.
        ccs.controlPath = RoadPath(false);
        ccs.controlPathAlternative = RoadPath(true);
        ccs.speedStart = 0.2f;
        ccs.speedMax = 1f;
        ccs.offset = new Vector3(0, 0, -5f);
        ccs.zoomMin = -10f;
        ccs.zoomMax = 0f;
        ccs.speedZoom = 20f;
        ccs.speedTranslationMax = 1f;
        Fill(ccs, false);
        cam.AddComponent<TutorialScriptingScript>();     // the guide's camera moves: it zooms the object it is on

        GameObject gmObject = Root("GameManager", typeof(GameManager), typeof(PhotonView));
        GameManager gm = gmObject.GetComponent<GameManager>();
        // online is set by the --online argument before the scene loads, so the manager sees the
        // same mode.
        gm.onlineGame = online;
        gm.audioManager = Blank("AudioManager", gmObject.transform);
        foreach (string sfx in new[] { "Sfx/ButtonGeneric", "Sfx/CoinSound", "Sfx/Select_Station", "Ambiance" })
        {
            // The clip takes the text after the last '/': "Sfx/CoinSound" gives "CoinSound".
            // "Ambiance" has no '/', so LastIndexOf returns -1, the start index becomes 0 and the
            // whole name is kept.
            Path(gm.audioManager.transform, sfx).AddComponent<AudioSource>().clip = new AudioClip { name = sfx.Substring(sfx.LastIndexOf('/') + 1) };
        }
        Fill(gm.audioManager.transform.FindChild("Sfx/Select_Station").GetComponent<AudioButtonSoundsScript>(), false);
        // Each deck key here must be a name in CardClass.Categories, since the dictionary only
        // holds those keys; any other key would throw KeyNotFoundException.
        gm.souvenirs.AddRange(decks["Souvenir"]);
        gm.repas.AddRange(decks["Repas"]);
        gm.rencontres.AddRange(decks["Rencontre"]);
        gm.sourcesChaudes.AddRange(decks["SourceChaude"]);
        gm.panoramas.AddRange(decks["Panorama"]);
        gm.accomplissements.AddRange(decks["Accomplissement"]);
        gm.allvoyageurs.AddRange(travellers);

        Root("PlayerManager", typeof(PlayerManager), typeof(PhotonView));

        GameObject timer = Root("TimerScript", typeof(TimerScript));
        Fill(timer.GetComponent<TimerScript>(), false);

        GameObject dialogue = Root("DialogueManager", typeof(DialogueManager));
        // The dialogue bubble sits under the introduction panel.
        dialogue.GetComponent<DialogueManager>().dialogueBulle = Blank("DialogueBulle", uim.introduction_Panel.transform);

        GameObject pool = Root("ObjectsPool", typeof(ObjectsPoolScript));
        ObjectsPoolScript op = pool.GetComponent<ObjectsPoolScript>();
        op.curseur = Blank("Curseur", pool.transform);
        // The cursor is parked at (-1000, -1000), well outside the board, whose stations lie
        // between x = 0 and x = 108.
        op.curseur.transform.position = new Vector3(-1000f, -1000f, 0);
        Fill(op.curseur.AddComponent<CurseurDetectionScript>(), false);
        Fill(op, false);

        Root("GooglePlay", typeof(GooglePlayFonctionnalitesScript));
        Root("DatabaseServer", typeof(DatabaseServerAPI));

        // Players are placed on stations[0], so this call needs BuildPlateau to have run. The
        // builders after it rely on the decks and on UIManager's panels.
        BuildPlayers();
        BuildShopAndTemple(uim);
        BuildInnAndEncounter(uim);
        BuildPanoramas(ccs);
        BuildNotifications(uim);
        BuildVisuals();
        BuildPanels(uim);
        BuildTutorial(uim);
        BuildOnline(uim);
    }

    // The places' own scenes and the board's visuals, each in its file
    static partial void BuildShopAndTemple(UIManager uim);
    static partial void BuildInnAndEncounter(UIManager uim);
    static partial void BuildPanoramas(CameraNewControlsScript ccs);
    static partial void BuildNotifications(UIManager uim);
    static partial void BuildVisuals();
    static partial void BuildPanels(UIManager uim);
    static partial void BuildTutorial(UIManager uim);
    static partial void BuildOnline(UIManager uim);

    #region Board
    /// <summary>
    /// This list is indexed by row order in Data/Stations, not by station id. It is cleared on each
    /// build so that a reload does not stack stations.
    /// </summary>
    static readonly List<GameObject> stations = new List<GameObject>();

    // PlateauManager/Stations/Journee{n}_TokyoAido/Station_{id}, each with its Batiment
    static void BuildPlateau()
    {
        GameObject plateau = Root("PlateauManager", typeof(PlateauManager));
        PlateauManager pm = plateau.GetComponent<PlateauManager>();
        stations.Clear();
        // Each row is read as: id, day number, station type, name, and a "1" flag for a double
        // slot.
        foreach (string[] s in Data("Data/Stations"))
        {
            int id = int.Parse(s[0]);
            Transform journee = Path(plateau.transform, "Stations/Journee" + s[1] + "_TokyoAido").transform;
            GameObject station = new GameObject("Station_" + id);
            station.tag = "Station";
            station.transform.SetParent(journee, false);
            // Stations are laid out along x at twice their id, so station 10 sits at x = 20.
            station.transform.position = new Vector3(id * 2f, 0, 0);
            station.AddComponent<SphereCollider>();
            StationClass sc = station.AddComponent<StationClass>();
            sc.id = id;
            sc.type = Parse<StationClass.Stations>(s[2]);
            sc.nom = s[3];
            // Only the exact text "1" marks a double slot; any other value leaves it single.
            sc.doubleemplacement = s[4] == "1";
            sc.iconMap = SpriteNamed("Icon_" + s[2]);
            sc.touchParticlesEffect = Engine.Prefab("TouchParticles");
            // The help box, shown while the place is selected: a tap on its icon opens or closes the pop-up
            sc.helpbox = Blank("Helpbox", station.transform, false);
            sc.helpbox.AddComponent<HelpBoxScript>();
            sc.helpbox.AddComponent<Animator>();
            GameObject icon = Blank("Icon", sc.helpbox.transform);
            icon.tag = "Helpbox";
            icon.transform.localPosition = new Vector3(0, 1.5f, 0);
            icon.AddComponent<BoxCollider>();
            Blank("Batiment", station.transform);
            stations.Add(station);

            if (sc.doubleemplacement)
            {
                // The second slot is marked on both map directions. For example, day 2 station 10
                // marks Journee2_Panel/Station_10_Point and also
                // Journee3_Aido_Panel/Station_44_Point, where the day becomes 5 - 2 and the id is
                // mirrored as 54 - 10.
                foreach (string panel in new[] { "Journee" + s[1] + "_Panel/Station_" + id, "Journee" + (5 - int.Parse(s[1])) + "_Aido_Panel/Station_" + (54 - id) })
                {
                    Blank("Emplacement2_Point", Path(MapPoints(), panel + "_Point").transform);
                }
            }
        }
        pm.stations.AddRange(stations);
        // Enumerating a Transform yields its children, so days follow the order in which the
        // Journee objects were first created under Stations.
        foreach (Transform journee in plateau.transform.FindChild("Stations"))
        {
            pm.days.Add(journee.gameObject);
        }
        // Start and end are list positions 0 and 54, so the data must give at least 55 station
        // rows. The Aido-to-Tokyo direction swaps the two ends.
        pm.startRelais = stations[0];
        pm.endRelais = stations[54];
        pm.startRelais_AidoTokyo = stations[54];
        pm.endRelais_AidoTokyo = stations[0];
    }

    static Transform mapPoints;

    // UIManager's map_Panel/Points_Panel, made before UIManager fills the map
    static Transform MapPoints()
    {
        // The panel is created on first use and reused afterwards, whichever of BuildPlateau or
        // BuildGame asks first.
        if (mapPoints == null)
        {
            mapPoints = Path(Blank("map_Panel").transform, "Points_Panel").transform;
        }
        return mapPoints;
    }

    // The camera's path along the road: the five inns
    static Transform[] RoadPath(bool reverse)
    {
        // The path has one entry per inn, and each inns value is an index into stations. With
        // reverse, i = 0 takes the last inn.
        Transform[] path = new Transform[inns.Length];
        for (int i = 0; i < inns.Length; i++)
        {
            path[i] = stations[reverse ? inns[inns.Length - 1 - i] : inns[i]].transform;
        }
        return path;
    }
    #endregion

    #region Decks and travellers
    /// <summary>
    /// Decks are keyed by the text of each CardClass.Categories name. Every category gets a list,
    /// even one that no card row fills.
    /// </summary>
    static readonly Dictionary<string, List<CardClass>> decks = new Dictionary<string, List<CardClass>>();
    static readonly List<CharacterClass> travellers = new List<CharacterClass>();

    // The cards and the travellers are prefabs of the project, read from the data files
    static void BuildDecksAndTravellers()
    {
        decks.Clear();
        // The lists are rebuilt before the rows are read, so decks[c[1]] below finds a list for
        // every valid category.
        foreach (string category in System.Enum.GetNames(typeof(CardClass.Categories)))
        {
            decks[category] = new List<CardClass>();
        }
        foreach (string[] c in Data("Data/Cartes"))
        {
            // The prefab name joins id and name, so row 12 with name N gives "Carte_12_N".
            GameObject prefab = Engine.Prefab("Carte_" + c[0] + "_" + c[2]);
            CardClass card = prefab.AddComponent<CardClass>();
            card.id = int.Parse(c[0]);
            card.categorie = Parse<CardClass.Categories>(c[1]);
            card.nom = c[2];
            // A "-" column means none; it gives 0 for cost and victory points and an empty
            // description.
            card.cout = c[3] == "-" ? 0 : int.Parse(c[3]);
            card.pointDeVictoire = c[4] == "-" ? 0 : int.Parse(c[4]);
            // Both the family column and the panorama column set familleSprite. When a row fills
            // both, the panorama sprite wins because it is assigned later.
            if (c[5] != "-") { card.echoppeFamille = Parse<CardClass.Familles>(c[5]); card.familleSprite = SpriteNamed("Famille_" + c[5]); }
            if (c[6] != "-") { card.rencontreNom = Parse<CardClass.Rencontres>(c[6]); card.rencontreGain = SpriteNamed("Gain_" + c[6]); }
            if (c[7] != "-") { card.panorama = Parse<CardClass.Panoramas>(c[7]); card.familleSprite = SpriteNamed("Panorama_" + c[7]); }
            if (c[8] != "-") { card.accomplissement = Parse<CardClass.Accomplissements>(c[8]); }
            card.description = c[9] == "-" ? "" : c[9];
            card.sprite = SpriteNamed("Carte_" + c[2]);
            card.iconCollection = SpriteNamed("Icon_" + c[2]);
            card.prefab = Engine.Prefab(c[2]);
            card.prefabRepasMenuRelais = Engine.Prefab("Repas_" + c[2]);
            // The raw category text must exactly equal one of the enum names, or the dictionary
            // indexer throws.
            decks[c[1]].Add(card);
        }

        travellers.Clear();
        foreach (string[] t in Data("Data/Voyageurs"))
        {
            // Each row is read as: traveller name, which names its prefabs and sprites, its coin
            // count, and its power text.
            CharacterClass character = Engine.Prefab(t[0]).AddComponent<CharacterClass>();
            character.nom = Parse<CharacterClass.CharacterName>(t[0]);
            character.pieces = int.Parse(t[1]);
            character.pouvoirDescription = t[2];
            character.image = SpriteNamed("Image_" + t[0]);
            character.portrait = SpriteNamed("Portrait_" + t[0]);
            character.pouvoirIcon = SpriteNamed("Pouvoir_" + t[0]);
            character.prefab = Engine.Prefab("Mesh_" + t[0]);
            travellers.Add(character);
        }
    }
    #endregion

    #region Players
    // Player1..Player5 stand in the scene; the game keeps those it needs
    static void BuildPlayers()
    {
        // All five players are always built, each starting on the first station. couleurs and the
        // Player1..5 sprites are looked up by this same i.
        for (int i = 1; i <= 5; i++)
        {
            GameObject player = Root("Player" + i, typeof(PlayerClass), typeof(IAScript), typeof(NavMeshAgent), typeof(AudioSource), typeof(ShuffleFXAmbScript));
            player.transform.position = stations[0].transform.position;
            player.GetComponent<NavMeshAgent>().speed = 8f;
            PlayerClass pc = player.GetComponent<PlayerClass>();
            pc.couleur = couleurs[i - 1];
            pc.coinSprite = SpriteNamed("Coin_Player" + i);
            pc.templeSprite = SpriteNamed("Temple_Player" + i);
            Fill(player.GetComponent<IAScript>(), false);
            Fill(player.GetComponent<ShuffleFXAmbScript>(), false);
            Blank("IconJoueur", player.transform);
        }
    }

    // The medallions of the map, Player1_Infos..Player5_Infos
    static void BuildPlayerInfos(Transform parent)
    {
        for (int i = 1; i <= 5; i++)
        {
            GameObject infos = new GameObject("Player" + i + "_Infos", typeof(RectTransform)) { isPlaceholder = true };
            infos.transform.SetParent(parent, false);
            infos.AddComponent<PlayerInfosScript>();
        }
    }

    // The solo start panel: how many travellers, how many AI travellers, which way
    static void BuildStartPanel(Transform startPanel)
    {
        GameObject solo = Blank("Solo_Panel", startPanel, false);
        foreach (string name in new[] { "Joueur_Slider", "JoueurIA_Slider" })
        {
            Slider slider = Blank(name, solo.transform).AddComponent<Slider>();
            slider.minValue = 1;
            // The players slider runs from 1 to 5 and the AI slider from 1 to 4. Both start at 1
            // with handle text "1", so the text matches the value before any change.
            slider.maxValue = name == "Joueur_Slider" ? 5 : 4;
            slider.wholeNumbers = true;
            slider.value = 1;
            GameObject text = Path(slider.transform, "Handle Slide Area/Handle/Text");
            text.GetComponent<Text>().text = "1";
            // text is declared inside the loop, so each slider's listener updates its own handle
            // text and not the last one made.
            slider.onValueChanged.AddListener(delegate { UIManager.uim.SetSliderValue(text); });
        }
        // The direction toggle of the solo panel.
        Blank("Sens_Toggle", solo.transform).AddComponent<Toggle>();
    }
    #endregion
}
