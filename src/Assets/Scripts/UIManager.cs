/*
 * Holds the scene references of the UIManager singleton and drives start-up, traveler selection
 * and the end of each action. Start picks a flow: online it connects through Photon and then joins
 * or creates a room depending on the isJoining preference; offline it starts either the tutorial
 * or a normal game. Selection re-enters ShowVoyageurPanel_New after each human pick, then
 * ShowVoyageurIAPanel_New for computer players. Each re-entry removes the characters held in
 * saveCharacter from GameManager.gm.voyageurs, and once no such player lacks a character the next
 * stage begins. MaskActionPanel closes an action and hands on the turn or advances the journey; at
 * game over it runs the same scoring as IfGameOver.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using Facebook.Unity;

public partial class UIManager : MonoBehaviour {

	/// <summary>
	/// Single instance, set in Awake; other scripts reach this manager through it. A second
	/// UIManager would overwrite it with whichever Awake runs last.
	/// </summary>
	public static UIManager uim;
	public GameObject canvas_UI;
	public GameObject playerinfos_UI, playerinfosconnected_UI;
	public GameObject playerwaitingroom_Panel, currentPlayer, currentPlayerVoyageurSelection, startgame_Panel;
	public GameObject characterIA_Panel, characterPouvoir_Panel, playerinfos_Panel, collection_Panel, achievements_Panel;
	public GameObject classement_Panel, coinPrefab_Minus, coinPrefab_Plus, victoryPointPrefab, annaibito_Panel;
	public GameObject map_Panel;
	public GameObject menu_Panel;
    public GameObject disconnect_Panel;
    public GameObject kick_Panel;
    public GameObject masterClientQuit_Panel;

	public GameObject indicateurJournee_Panel;

	public GameObject introduction_Panel;

	//intro guide tuto
	public GameObject guideIntro_Panel, guideSpriteZenEmon, guideSpriteSasayakko, guideTravelersChoice_Panel, guideTravelerZenEmonChoice_Panel, guideTravelerSasayakkoChoice_Panel;
	public GameObject guideBeforeStartGame_Panel, guideFirstInn_Panel;
	//tuto help
	public GameObject helpTuto_Temple, helpTuto_Rencontre, helpTuto_Riziere, helpTuto_Montagne, helpTuto_Mer, helpTuto_Relais, helpTuto_SourceChaude, helpTuto_Ferme, helpTuto_Shop;

	public bool firstTutoPartFinished = false;


	public GameObject askName_Panel;


	//scenes
	public GameObject sceneChoixPersonnage;
	public GameObject sceneRencontre;
	public GameObject sceneShop;
	public GameObject sceneRelais;
	public GameObject sceneTemple;
	public GameObject sceneCollector;
	public GameObject sceneGourmet;
	public GameObject sceneChatterbox;
	public GameObject sceneBather;
	public GameObject sceneTempleDonation;
	public GameObject sceneFinal;

	//feedback
	public GameObject selectionCardSymbol;
	public GameObject yourTurn_feedback, youChoose_feedback;
	public GameObject portraitJoueur_Panel;
	public GameObject quitApplicationPanel;

	//save toggle en attente
	public CardClass saveRepasToggle;
	/// <summary>
	/// HideInInspector applies only to saveEchoppeToggle, not to the lists declared after it.
	/// </summary>
	[HideInInspector]
	public List<CardClass> saveEchoppeToggle;
	public List<CardClass> saveRencontreToggle;
	/// <summary>
	/// Characters offered in the current selection round. On re-entry to a selection panel they are
	/// removed from GameManager.gm.voyageurs and the list is cleared, so characters already offered
	/// leave the pool.
	/// </summary>
	public List<CharacterClass> saveCharacter;
	private GameObject mesh;
	public CharacterClass characterClassSetVoyageurPanel;
	public Transform choixTransform;
	public CardClass cardClassSetCharacterPanel;
	private int idpositionsaved;
	private GameObject pinfos;
	//Plateau
	public GameObject med;
	//Object coin ou victoire
	public GameObject stationPoint, stationStartPoint;
    public GameObject sp;
	public PlayerClass playerClass;
	//gestion coin  
	public int indexCoin;
	/// <summary>
	/// Temple coins looked up again by LaunchPieceToTemple on each throw.
	/// </summary>
	public GameObject coinLaunched2, coinLaunched3;
    public GameObject moneybox;
	public int howManyNotification;

	/// <summary>
	/// Unity runs Awake before any Start, so uim is already set when other scripts use it in their
	/// Start methods.
	/// </summary>
	void Awake(){
		uim = this;

	}

	/// <summary>
	/// Relies on GameManager.gm already existing.
	/// </summary>
	void Start () {
		if (GameManager.gm.onlineGame) {
            PhotonNetwork.ConnectUsingSettings ("v0.1");

			//ici tester si joueur est host ou pas (creation ou joining)
			//s'il veut join la partie
			if(PlayerPrefs.GetInt("isJoining")== 1){
				startgame_Panel.SetActive (true);
				GameManager.gm.JoinWaitingRoom();
				startgame_Panel.transform.FindChild ("JoiningRoom_Panel").gameObject.SetActive (true);
			}else{
				//creation d'une nouvelle partie online (create new room)
                startgame_Panel.SetActive(true);
				// Both online branches activate startgame_Panel; they differ only in the
				// GameManager call and in which sub-panel is shown.
				GameManager.gm.CreateNewGameTest();
				startgame_Panel.transform.FindChild ("WaitingRoom_Panel").gameObject.SetActive (true);
            }

		} else {
            // Without the isTutorial key, or with any value other than 1, a normal game starts.
            if (PlayerPrefs.HasKey("isTutorial") && PlayerPrefs.GetInt("isTutorial") == 1)
            {
                GameManager.gm.StartTutorialGame();
            }
            else
            {
                GameManager.gm.StartGame();
            }

		}
	}

	public void ShowActionPanel(){
	}

	/// <summary>
	/// Queues four localized intro sentences under the localized speaker name, passes them to
	/// DialogueManager together with the name LaunchTravelerChoice, then shows the bubble.
	/// </summary>
	public void ShowIntroductionPanel(){
		introduction_Panel.SetActive (true);
		List<string> sentences = new List<string> ();
		sentences.Add(LanguageManager.Instance.GetTextValue ("SmartLocalization.Introduction.SaruIntroPart1"));
		sentences.Add(LanguageManager.Instance.GetTextValue ("SmartLocalization.Introduction.SaruIntroPart2"));
		sentences.Add(LanguageManager.Instance.GetTextValue ("SmartLocalization.Introduction.SaruIntroPart3"));
		sentences.Add(LanguageManager.Instance.GetTextValue ("SmartLocalization.Introduction.SaruIntroPart4"));
		DialogueManager.dm.SetDialogueBulle(LanguageManager.Instance.GetTextValue("SmartLocalization.Introduction.Saru"), 0, sentences, "LaunchTravelerChoice");
		DialogueManager.dm.ShowDialogueBulle();
	}
		
	/// <summary>
	/// Has two modes, chosen by whether the selection scene is active. The first call hides the
	/// main UI and camera, opens the scene and offers travelers, online through GameManager and
	/// offline through SetVoyageurPanel_New. Later calls, made after a pick, drop the offered
	/// characters from the pool and look for a human player without a character. If one remains, a
	/// new pair is offered. If none does, selection moves on to computer players, or, when there
	/// are none, the waiting room shows every player's traveler.
	/// </summary>
	public void ShowVoyageurPanel_New(){
		if (sceneChoixPersonnage.activeSelf == false)
			{
			//si l'on vient de l'accueil, on cache tous les elements manager et la camera
			canvas_UI.SetActive (false);
			GameObject.Find ("Main Camera").GetComponent<Camera> ().enabled = false;
			//on affiche la scene choix du personnage
			sceneChoixPersonnage.SetActive (true);
			//hide part of the scene which we won't see at this point
			sceneChoixPersonnage.transform.FindChild ("fond/SelectionWorldCanvas/Bulle_Panel New").gameObject.SetActive (false);
			Animator animTransitionInstance = sceneChoixPersonnage.transform.FindChild ("CanvasSceneChoixPersonnage/TransitionChoixPersonnage_Layer").GetComponent<Animator> ();
			animTransitionInstance.SetBool ("isTransition", true);
			if (GameManager.gm.onlineGame) GameManager.gm.ProposerVoyageursOnline (); else SetVoyageurPanel_New ();
			}
		else {
            foreach(CharacterClass ch in saveCharacter)
            {
                GameManager.gm.voyageurs.Remove(ch);
            }
            saveCharacter.Clear();
            saveCharacter.TrimExcess();

			GameObject currentplayer = null;
			// The loop keeps overwriting currentplayer, so the last human without a character, in
			// players order, is the one served next.
			foreach (GameObject p in PlayerManager.pmscript.players) {
				if (p.GetComponent<PlayerClass> ().isIA == false) {
					if (p.GetComponent<PlayerClass> ().personnage == null) {
						currentplayer = p;
					}
				}
			}
			if (currentplayer == null) {
				RefreshPlayersInfos ();
				if (PlayerManager.pmscript.howManyIAPlayers > 0) {
					ShowVoyageurIAPanel_New ();
				} else {
					// Reached only when every human has a character and howManyIAPlayers is 0; the
					// loop below reads personnage for every entry in players.
					Transform waitingRoom = sceneChoixPersonnage.transform.FindChild ("WaitingChoix");

					//unactive buttons gauche droite
					Transform choiceLeft = sceneChoixPersonnage.transform.FindChild ("ChoixGauche");
					Transform choiceRight = sceneChoixPersonnage.transform.FindChild ("ChoixDroite");
					Transform choiceIARight = sceneChoixPersonnage.transform.FindChild ("ChoixIA");
					choiceLeft.gameObject.SetActive (false);
					choiceRight.gameObject.SetActive (false);
					choiceIARight.gameObject.SetActive (false);

					Transform selectionDroite = sceneChoixPersonnage.transform.FindChild ("fond/SelectionWorldCanvas/SelectionDroite");
					Transform selectionGauche = sceneChoixPersonnage.transform.FindChild ("fond/SelectionWorldCanvas/SelectionGauche");
					Transform powerDroite = sceneChoixPersonnage.transform.FindChild ("fond/SelectionWorldCanvas/SelectionPouvoirDroite");
					Transform powerGauche = sceneChoixPersonnage.transform.FindChild ("fond/SelectionWorldCanvas/SelectionPouvoirGauche");
					Transform selectionIA = sceneChoixPersonnage.transform.FindChild ("fond/SelectionWorldCanvas/SelectionIA");
					selectionDroite.gameObject.SetActive (false);
					selectionGauche.gameObject.SetActive (false);
					powerDroite.gameObject.SetActive (false);
					powerGauche.gameObject.SetActive (false);
					selectionIA.gameObject.SetActive (false);
					waitingRoom.gameObject.SetActive (true);

					if (PlayerPrefs.GetInt ("isTutorial") == 1) { //on a fait tuto
						guideBeforeStartGame_Panel.SetActive (true);
					}
					waitingRoom.FindChild ("WaitingWorldCanvas/Waiting_Text").GetComponent<Text> ().text = LanguageManager.Instance.GetTextValue("SmartLocalization.SceneChoixPersonnage.AllTravelers");
					waitingRoom.FindChild ("WaitingWorldCanvas/Waiting_Text2").gameObject.SetActive (false);

					// With four players, both rows shift 0.77 along x.
					if (PlayerManager.pmscript.howManyPlayers == 4) {
						waitingRoom.FindChild ("Personnage_Meshs").localPosition = new Vector3 (0.77f, 0f, 0f);
						waitingRoom.FindChild ("Personnage_Images").localPosition = new Vector3 (0.77f, 0f, 0f);
					}
					// Player i fills Personnage_Image(i+1) and Personnage_Mesh(i+1), so the scene
					// needs one such pair per player.
					for (int i = 0; i < PlayerManager.pmscript.players.Count; i++) {
						PlayerClass tempPlayerClass = PlayerManager.pmscript.players [i].GetComponent<PlayerClass> ();
						waitingRoom.FindChild ("Personnage_Images/Personnage_Image" + (i + 1)).GetComponent<SpriteRenderer> ().sprite = tempPlayerClass.personnage.image;
						GameObject meshJoueur = (GameObject)Instantiate (tempPlayerClass.personnage.prefab, transform.position, transform.rotation);
						meshJoueur.transform.SetParent (waitingRoom.FindChild ("Personnage_Meshs/Personnage_Mesh" + (i + 1)));
						meshJoueur.name = "MeshJoueur";
						meshJoueur.transform.localPosition = Vector3.zero;
						// Multiplying by the 150° yaw turns the mesh relative to the rotation it
						// was spawned with (this manager's rotation), not to an absolute angle.
						meshJoueur.transform.rotation *= Quaternion.Euler (0f, 150f, 0f);
						waitingRoom.FindChild ("Personnage_Meshs/Personnage_Mesh" + (i + 1) +"/shadow").gameObject.SetActive (true);
						waitingRoom.FindChild ("Personnage_Meshs/Personnage_Mesh" + (i + 1) +"/shadow/Canvas").gameObject.SetActive (true);
						waitingRoom.FindChild ("Personnage_Meshs/Personnage_Mesh" + (i + 1) +"/shadow/Canvas/PlayerName_Text").GetComponent<Text>().text = tempPlayerClass.personnage.nom.ToString();
					}
				}
			} else {
				SetVoyageurPanel_New ();
			}
		}
	}

    /// <summary>
    /// Computer-player counterpart of ShowVoyageurPanel_New. When the scene is off, it opens the
    /// scene and offers travelers. On re-entry it drops the offered characters and looks for a
    /// computer player without one. Once none is left it launches the game: it sets gameLaunched,
    /// swaps back to the main UI, sets the medallions, activates the camera, prepares the journey's
    /// stations, moves along that path, marks who plays first, shows the map and writes the day
    /// counter.
    /// </summary>
    public void ShowVoyageurIAPanel_New()
    {
        if (sceneChoixPersonnage.activeSelf == false)
        {
            
			canvas_UI.SetActive (false);
            GameObject.Find("Main Camera").GetComponent<Camera>().enabled = false;
            
			sceneChoixPersonnage.SetActive(true);

            Animator animTransitionInstance = sceneChoixPersonnage.transform.FindChild("CanvasSceneChoixPersonnage/TransitionChoixPersonnage_Layer").GetComponent<Animator>();
            animTransitionInstance.SetBool("isTransition", true);

            SetVoyageurIAPanel_New();
        }
        else
        {

            foreach (CharacterClass ch in saveCharacter)
            {
                GameManager.gm.voyageurs.Remove(ch);
            }
            saveCharacter.Clear();
            saveCharacter.TrimExcess();

            GameObject currentplayer = null;
            foreach (GameObject p in PlayerManager.pmscript.players)
            {
                if (p.GetComponent<PlayerClass>().isIA == true)
                {
                    if (p.GetComponent<PlayerClass>().personnage == null)
                    {
                        currentplayer = p;
                    }
                }
            }
            if (currentplayer == null)
            {
				RefreshPlayersInfos ();
				GameManager.gm.gameLaunched = true;
				sceneChoixPersonnage.SetActive (false);
				canvas_UI.SetActive (true);

				foreach (GameObject p in PlayerManager.pmscript.players) {
					// Player info objects are found by the player object's name plus _Infos; a
					// player with no active match is skipped.
					GameObject playerinfo = GameObject.Find (p.name + "_Infos");

					if (playerinfo) {					
						playerinfo.transform.FindChild ("Medaillon").GetComponent<Image> ().sprite = p.GetComponent<PlayerClass> ().personnage.portrait;
					}

				}

				CameraNewControlsScript.ccs.ActivateCamera (GameObject.Find ("Main Camera"));

				PlateauManager.pm.SetStationsJourney ();
				CameraNewControlsScript.ccs.MoveToPathJourney (PlayerManager.pmscript.idJourney);

				GameObject willStart = PlayerManager.pmscript.WhoIsFirst ();
				PlayerManager.pmscript.IndicateWhoIsFirst (willStart, false);

				map_Panel.GetComponent<Animator> ().SetBool ("isShow", true);

				// Shows the day as idJourney out of four; idJourney 2 gives 2/4 with a leading
				// space.
				portraitJoueur_Panel.transform.FindChild ("DayJourney_Image/Text").GetComponent<Text> ().text = " " + PlayerManager.pmscript.idJourney + "/4";
            }
            else
            {
				SetVoyageurIAPanel_New ();
            }
        }
    }

	/// <summary>
	/// Called when an action panel closes. While the game runs, it resets toggles, may replay the
	/// current station's pop animation, picks the next player and, with computer players, starts
	/// their move. It then either advances the journey at a full inn or moves the camera to the
	/// current station. After game over it resets toggles and runs the end-of-game steps instead.
	/// </summary>
	public void MaskActionPanel(){

		if(GameManager.gm.isGameOver == false){

			ResetToggles();
			// Both alternatives need howManyIAPlayers to be 0: either offline with a current
			// player, or any mode with a non-neutral current player.
			if((GameManager.gm.onlineGame == false && currentPlayer && PlayerManager.pmscript.howManyIAPlayers == 0) 
				|| (currentPlayer && currentPlayer.GetComponent<PlayerClass>().isNeutre == false && PlayerManager.pmscript.howManyIAPlayers == 0)){

				if (currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().isPopped == true) {
					currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().LaunchAnimPopStation ();
				}
			}

			if (PlayerManager.pmscript.players.Count > 0 && currentPlayer) {
				StationClass station = currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ();

				// The next player is picked here only when a human's turn ends. Online, all
				// clients get SendSetTimer and ShowTurnToFirstPlayer with the next player's id,
				// and the other clients also get RefreshFirstPlayerForAll.
				if (currentPlayer.GetComponent<PlayerClass> ().isIA == false) {
					GameObject nexted = PlayerManager.pmscript.WhoIsFirst ();
					PlayerManager.pmscript.IndicateWhoIsFirst (nexted, false);
					if (GameManager.gm.onlineGame) {
						GameManager.gm.photonView.RPC ("SendSetTimer",PhotonTargets.All);
						GameManager.gm.photonView.RPC("RefreshFirstPlayerForAll", PhotonTargets.Others);
						PlayerManager.pmscript.photonView.RPC("ShowTurnToFirstPlayer", PhotonTargets.All, nexted.GetComponent<PlayerClass>().id);

					}

					// A computer move starts only when no cinematic is playing. The second branch
					// below makes a neutral next player move through its own IAScript.
					if (PlayerManager.pmscript.howManyIAPlayers > 0) {
						if (nexted.GetComponent<PlayerClass> ().isIA == true && CameraNewControlsScript.ccs.isOnCinematic == false){
							nexted.GetComponent<IAScript> ().SeDeplacer ();
						} else if (nexted.GetComponent<PlayerClass> ().isNeutre == true && PlayerManager.pmscript.WhoIsFirstTwoPlayers().GetComponent<PlayerClass>().isIA == true && CameraNewControlsScript.ccs.isOnCinematic == false){ //si c'est le champ jaune et next player est l'ia
							nexted.GetComponent<IAScript> ().SeDeplacer ();
						}

					}
				}
			}

			if (currentPlayer) {
				StationClass station = currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ();
				// A full inn (occupants equal emplacements) after the first journey prepares the
				// next journey's stations and moves the camera along its path; with computer
				// players this happens only when a human's turn ends. Otherwise, with no computer
				// players, the camera returns to the current player's station.
				if (station.type == StationClass.Stations.Relais && station.occupants.Count == station.emplacements) {
					if (PlayerManager.pmscript.idJourney > 1) {
						if (PlayerManager.pmscript.howManyIAPlayers == 0) {
							PlateauManager.pm.SetStationsJourney ();
							CameraNewControlsScript.ccs.MoveToPathJourney (PlayerManager.pmscript.idJourney);
						} else {
							if (currentPlayer.GetComponent<PlayerClass> ().isIA == false) {
								PlateauManager.pm.SetStationsJourney ();
								CameraNewControlsScript.ccs.MoveToPathJourney (PlayerManager.pmscript.idJourney);
							}
						}
					}
				} else if (PlayerManager.pmscript.howManyIAPlayers == 0){
						
					CameraNewControlsScript.ccs.MoveCameraToStation (currentPlayer.GetComponent<PlayerClass>().stationActuelle);
				}
			}

		} else {

			ResetToggles();
			if(GameManager.gm.onlineGame == false){
				// The end-of-game order is temple result, then accomplishments, then final
				// ranking. The Google Play traveler achievement is updated only offline and only
				// with computer players.
				PlayerManager.pmscript.ResultatTemple ();
				PlayerManager.pmscript.DistributionDesAccomplissements();
				if (GameManager.gm.onlineGame == false && PlayerManager.pmscript.howManyIAPlayers > 0) {
					GooglePlayFonctionnalitesScript.gpf.UpdateTravelerAchievement ();
				}
				PlayerManager.pmscript.ClassementFinal ();
			}

			// Online, the same three steps run, the other clients are told the game is over, and
			// only this client's own player score is sent.
			if (GameManager.gm.onlineGame == true) {
				PlayerManager.pmscript.ResultatTemple ();
				PlayerManager.pmscript.DistributionDesAccomplissements();
				PlayerManager.pmscript.ClassementFinal ();

				GameManager.gm.photonView.RPC ("SendFinDuGameToPlayers", PhotonTargets.Others);
				// yourScore stays 0 if no player's id matches yourPlayerIdOnNetwork, and that 0 is
				// still sent.
				int yourScore = 0;
				foreach(GameObject go in PlayerManager.pmscript.players){
					if (go.GetComponent<PlayerClass> ().id == (GameManager.gm.yourPlayerIdOnNetwork)) {
						yourScore = go.GetComponent<PlayerClass> ().pointDeVictoire;
						GooglePlayFonctionnalitesScript.gpf.UpdateAventurierAchievement ();
					}

				}

				DatabaseServerAPI.api.GetAndSendScoreToDB (yourScore);
			}
		}
	}

	/// <summary>
	/// Runs the same end-of-game steps as MaskActionPanel's game-over branch, only when isGameOver
	/// is true, and without any turn handling.
	/// </summary>
	public void IfGameOver(){
		if(GameManager.gm.isGameOver == true){
			ResetToggles();
			if(GameManager.gm.onlineGame == false){
				PlayerManager.pmscript.ResultatTemple ();
				PlayerManager.pmscript.DistributionDesAccomplissements();
				if (GameManager.gm.onlineGame == false && PlayerManager.pmscript.howManyIAPlayers > 0) {
					GooglePlayFonctionnalitesScript.gpf.UpdateTravelerAchievement ();
				}
				PlayerManager.pmscript.ClassementFinal ();
			}

			if (GameManager.gm.onlineGame == true) {
				PlayerManager.pmscript.ResultatTemple ();
				PlayerManager.pmscript.DistributionDesAccomplissements();
				PlayerManager.pmscript.ClassementFinal ();

				GameManager.gm.photonView.RPC ("SendFinDuGameToPlayers", PhotonTargets.Others);
				int yourScore = 0;
				foreach(GameObject go in PlayerManager.pmscript.players){
					if (go.GetComponent<PlayerClass> ().id == (GameManager.gm.yourPlayerIdOnNetwork)) {
						yourScore = go.GetComponent<PlayerClass> ().pointDeVictoire;
						GooglePlayFonctionnalitesScript.gpf.UpdateAventurierAchievement ();
					}

				}

				DatabaseServerAPI.api.GetAndSendScoreToDB (yourScore);
			}

		}
	}

	public void ShowCollectionPanel(){
		collection_Panel.SetActive (true);
	}

	/// <summary>
	/// g is a Text three levels below a Slider and shows that slider's value. For the slider named
	/// Joueur_Slider, a value above 1 hides the sibling JoueurIA_Slider: 2 hides it and 1 shows it.
	/// </summary>
	public void SetSliderValue(GameObject g){
		g.GetComponent<Text> ().text = g.transform.parent.parent.parent.GetComponent<Slider> ().value.ToString ();
		if (g.transform.parent.parent.parent.name == "Joueur_Slider") {
			if (g.transform.parent.parent.parent.GetComponent<Slider> ().value > 1) {
				g.transform.parent.parent.parent.parent.FindChild ("JoueurIA_Slider").gameObject.SetActive (false);
			} else {
				g.transform.parent.parent.parent.parent.FindChild ("JoueurIA_Slider").gameObject.SetActive (true);
			}
		}
	}






	/// <summary>
	/// Offers the two characters named by charac1 and charac2 on the left and right choice panels.
	/// Each name is matched against nom.ToString() over allvoyageurs, and the last match is kept; a
	/// name with no match leaves the class null, so both names must match a traveler. Both
	/// characters go into memoryCharactersToSelect and into saveCharacter, so the next entry to
	/// ShowVoyageurPanel_New removes them from the pool.
	/// </summary>
	public void SetVoyageurPanel_Online(string charac1, string charac2)//这里传来的是character.nom的string 所以还需要用nom获取对象
	{
		// set voyageur choice gauche
        CharacterClass voyageurGaucheClass = null;
		for (int i = 0; i < GameManager.gm.allvoyageurs.Count; i++)
		{
			if (GameManager.gm.allvoyageurs[i].nom.ToString() == charac1)
			{
				voyageurGaucheClass = GameManager.gm.allvoyageurs [i];
			}
		}
		saveCharacter.Add(voyageurGaucheClass);

		GameManager.gm.memoryCharactersToSelect.Add (voyageurGaucheClass);

		Transform selectionDroite = sceneChoixPersonnage.transform.FindChild ("fond/SelectionWorldCanvas/SelectionDroite");
		Transform selectionGauche = sceneChoixPersonnage.transform.FindChild ("fond/SelectionWorldCanvas/SelectionGauche");
		Transform powerDroite = sceneChoixPersonnage.transform.FindChild ("fond/SelectionWorldCanvas/SelectionPouvoirDroite");
		Transform powerGauche = sceneChoixPersonnage.transform.FindChild ("fond/SelectionWorldCanvas/SelectionPouvoirGauche");
		Transform selectionIA = sceneChoixPersonnage.transform.FindChild ("fond/SelectionWorldCanvas/SelectionIA");
		selectionDroite.gameObject.SetActive (true);
		selectionGauche.gameObject.SetActive (true);
		powerDroite.gameObject.SetActive (true);
		powerGauche.gameObject.SetActive (true);
		selectionIA.gameObject.SetActive (false);
		Transform choiceLeft = sceneChoixPersonnage.transform.FindChild ("ChoixGauche");
		choiceLeft.gameObject.SetActive (true);

		// Any earlier left mesh is destroyed before the new one takes the MeshChoix1 name. Destroy
		// completes at the end of the frame, so the old object still exists briefly under the same
		// name.
		GameObject meshChoix1 = GameObject.Find ("MeshChoix1");
		if (meshChoix1) {
			Destroy (meshChoix1);
		}
		GameObject meshModel = (GameObject)Instantiate (voyageurGaucheClass.prefab, transform.position, transform.rotation);
		meshModel.transform.SetParent (choiceLeft.FindChild ("Personnage_Mesh"));
		meshModel.name = "MeshChoix1";
		meshModel.transform.localPosition = Vector3.zero;
		// Yaw of 140° relative to the spawn rotation; the right choice uses the same turn.
		meshModel.transform.rotation *= Quaternion.Euler (0f, 140f, 0f);

		choiceLeft.FindChild ("Personnage_Image").GetComponent<SpriteRenderer> ().sprite = voyageurGaucheClass.image;
		choiceLeft.FindChild ("Pouvoir_Image").GetComponent<SpriteRenderer> ().sprite = voyageurGaucheClass.pouvoirIcon;
		choiceLeft.FindChild ("FondChoix/Coins_L/WorldCanvasCoin/Coin_Text").GetComponent<Text> ().text = "" + voyageurGaucheClass.pieces;
		choiceLeft.FindChild ("WorldCanvas/Personnage_Text").GetComponent<Text> ().text = "" + voyageurGaucheClass.nom;
		choiceLeft.FindChild ("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text> ().text = LanguageManager.Instance.GetTextValue (voyageurGaucheClass.pouvoirDescription);
		// The power text is filled but hidden while the power icon is shown, so the panel starts
		// on the icon.
		choiceLeft.FindChild ("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text> ().enabled = false;
		choiceLeft.FindChild ("Pouvoir_Image").GetComponent<SpriteRenderer> ().enabled = true;
		//------------- choix voyageur gauche

		// set voyageur choie droite
        CharacterClass voyageurDroiteClass = null;
        for (int i = 0; i < GameManager.gm.allvoyageurs.Count; i++)
        {
            if (GameManager.gm.allvoyageurs[i].nom.ToString() == charac2)
            {
                voyageurDroiteClass = GameManager.gm.allvoyageurs [i];
            }
        }
		saveCharacter.Add(voyageurDroiteClass);
		GameManager.gm.memoryCharactersToSelect.Add (voyageurDroiteClass);

		Transform choiceRight = sceneChoixPersonnage.transform.FindChild ("ChoixDroite");
		choiceRight.gameObject.SetActive (true);
		GameObject meshChoix2 = GameObject.Find ("MeshChoix2");
		if (meshChoix2) {
			Destroy (meshChoix2);
		}
		GameObject meshModel2 = (GameObject)Instantiate (voyageurDroiteClass.prefab, transform.position, transform.rotation);
		meshModel2.transform.SetParent (choiceRight.FindChild ("Personnage_Mesh").transform);
		meshModel2.name = "MeshChoix2";
		meshModel2.transform.localPosition = Vector3.zero;
		meshModel2.transform.rotation *= Quaternion.Euler (0f, 140f, 0f);

		choiceRight.FindChild ("Personnage_Image").GetComponent<SpriteRenderer>().sprite = voyageurDroiteClass.image;
		choiceRight.FindChild ("Pouvoir_Image").GetComponent<SpriteRenderer>().sprite = voyageurDroiteClass.pouvoirIcon;
		choiceRight.FindChild ("FondChoix/Coins_R/WorldCanvasCoin/Coin_Text").GetComponent<Text>().text = "" + voyageurDroiteClass.pieces;
		choiceRight.FindChild ("WorldCanvas/Personnage_Text").GetComponent<Text>().text = "" + voyageurDroiteClass.nom;
		choiceRight.FindChild ("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue (voyageurDroiteClass.pouvoirDescription);
		choiceRight.FindChild ("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text> ().enabled = false;
		choiceRight.FindChild ("Pouvoir_Image").GetComponent<SpriteRenderer> ().enabled = true;
		//-------------choix voyageur ensuite
    }

}
