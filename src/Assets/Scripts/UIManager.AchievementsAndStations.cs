/*
 * Fills the end-of-game achievements board, the station scenes (inn meal table, temple chest,
 * encounter character) and the shop family counters from PlayerClass data. Every UI object is
 * found through a fixed hierarchy path string. Ranking lists come from PlayerManager.pmscript, and
 * the entry at index i always writes into the child named Player(i+1), so the scene needs one such
 * child per possible entry. Temple play shares indexCoin, coinLaunched2, coinLaunched3 and
 * moneybox with the rest of the class: SetTempleMenu lays out the coins, each LaunchPieceToTemple
 * run throws one and advances indexCoin, and QuitTemple lets the player leave only once indexCoin
 * is above zero, resetting it to zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using SmartLocalization;

public partial class UIManager : MonoBehaviour {

	/// <summary>
	/// Walks nine rankings (victory points, temple, three panorama levels, encounters, shop, hot
	/// springs, inns); for each shown entry it activates the row and writes a portrait and a score.
	/// It only switches rows on and lights cups and never turns a row off, so rows set by an
	/// earlier call stay visible unless something else hides them. Cups are made opaque only while
	/// GameManager.gm.isGameOver is true.
	/// </summary>
	public void SetLeaderboardAchievement () {
	
		List<GameObject> pointLeaderboard = PlayerManager.pmscript.ClassementPointsDeVictoire ();
		for (int i = 0; i < pointLeaderboard.Count; i++) {

			PlayerClass pc = pointLeaderboard [i].GetComponent<PlayerClass> ();
			// Neutral entries are skipped but i still advances, so their slot is left untouched:
			// with a neutral entry at index 1, Player2_Panel keeps whatever it showed and the
			// entry at index 2 fills Player3_Panel.
			if (!pc.isNeutre) {
				
				achievements_Panel.transform.FindChild ("Background_Image/Top_Panel/Player" + (i + 1) + "_Panel").gameObject.SetActive (true);
				achievements_Panel.transform.FindChild ("Background_Image/Top_Panel/Player" + (i + 1) + "_Panel/Medaillon").GetComponent<Image> ().sprite = pc.personnage.portrait;
				achievements_Panel.transform.FindChild ("Background_Image/Top_Panel/Player" + (i + 1) + "_Panel/Couleur").GetComponent<Image> ().color = pc.couleur;
				achievements_Panel.transform.FindChild ("Background_Image/Top_Panel/Player" + (i + 1) + "_Panel/Pieces/Text").GetComponent<Text> ().text = "" + pc.piece;
				achievements_Panel.transform.FindChild ("Background_Image/Top_Panel/Player" + (i + 1) + "_Panel/Points/Text").GetComponent<Text> ().text = "" + pc.pointDeVictoire;

				// Gives the row the player's id, because the row's position only reflects the
				// ranking index and not which player it shows.
				achievements_Panel.transform.FindChild ("Background_Image/Top_Panel/Player" + (i + 1) + "_Panel").GetComponent<PortraitClassementScript> ().id = pc.id;

			}

		}

		// Runs after the victory-point rows and before any other ranking is requested, so every
		// later ranking is built after it.
		PlayerManager.pmscript.RefreshHowManyCardTypeForPlayers ();

		List<GameObject> templeLeaderboard = PlayerManager.pmscript.ClassementTemple ();
		for (int i = 0; i < templeLeaderboard.Count; i++) {

			// Unlike the other rankings there is no isNeutre test here: any entry with a positive
			// offering gets a row, and an entry with zero offering leaves its slot as it was.
			if (templeLeaderboard [i].GetComponent<PlayerClass> ().offrandeTemple > 0) {

				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Temple_Panel/Player" + (i + 1) + "_Classement_Panel").gameObject.SetActive (true);
				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Temple_Panel/Player" + (i + 1) + "_Classement_Panel/Medaillon").GetComponent<Image> ().sprite = templeLeaderboard [i].GetComponent<PlayerClass> ().personnage.portrait;
				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Temple_Panel/Player" + (i + 1) + "_Classement_Panel/Score/Text").GetComponent<Text> ().text = "" + templeLeaderboard [i].GetComponent<PlayerClass> ().offrandeTemple;

				if (i == 0 && templeLeaderboard [i].GetComponent<PlayerClass> ().offrandeTemple <= 0) {
					achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Temple_Panel/Player" + (i + 1) + "_Classement_Panel/Cup").GetComponent<Image> ().color = new Color (1, 1, 1, 0);
				}

			} 

		}

		List<GameObject> panoRiziereLeaderboard = PlayerManager.pmscript.ClassementRiziere ();
		for (int i = 0; i < panoRiziereLeaderboard.Count; i++) {

			// A row needs a non-neutral player with a level above zero; at level 0 the slot is
			// left untouched.
			if (!panoRiziereLeaderboard[i].GetComponent<PlayerClass>().isNeutre && panoRiziereLeaderboard [i].GetComponent<PlayerClass> ().niveauPanoramaRiziere > 0) {

				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Riziere_Panel/Player" + (i + 1) + "_Classement_Panel").gameObject.SetActive (true);
				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Riziere_Panel/Player" + (i + 1) + "_Classement_Panel/Medaillon").GetComponent<Image> ().sprite = panoRiziereLeaderboard [i].GetComponent<PlayerClass> ().personnage.portrait;
				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Riziere_Panel/Player" + (i + 1) + "_Classement_Panel/Score/Text").GetComponent<Text> ().text = "" + panoRiziereLeaderboard [i].GetComponent<PlayerClass> ().niveauPanoramaRiziere + "";

				// The cup is made fully opaque only for the entry at index 0, only after the game
				// is over, and only when its level is exactly 3; at level 2 the cup keeps whatever
				// colour the scene already gave it. The mountain and sea blocks below use 4 and 5
				// in the same way.
				if (GameManager.gm.isGameOver && panoRiziereLeaderboard [i].GetComponent<PlayerClass> ().niveauPanoramaRiziere == 3 && i == 0) {
					achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Riziere_Panel/Player1_Classement_Panel/Cup").GetComponent<Image> ().color = new Color (1, 1, 1, 1);
				}

			} 

		}

		List<GameObject> panoMontagneLeaderboard = PlayerManager.pmscript.ClassementMontagne ();
		for (int i = 0; i < panoMontagneLeaderboard.Count; i++) {

			if (!panoMontagneLeaderboard[i].GetComponent<PlayerClass>().isNeutre && panoMontagneLeaderboard [i].GetComponent<PlayerClass> ().niveauPanoramaMontagne > 0) {

				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Montagne_Panel/Player" + (i + 1) + "_Classement_Panel").gameObject.SetActive (true);
				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Montagne_Panel/Player" + (i + 1) + "_Classement_Panel/Medaillon").GetComponent<Image> ().sprite = panoMontagneLeaderboard [i].GetComponent<PlayerClass> ().personnage.portrait;
				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Montagne_Panel/Player" + (i + 1) + "_Classement_Panel/Score/Text").GetComponent<Text> ().text = "" + panoMontagneLeaderboard [i].GetComponent<PlayerClass> ().niveauPanoramaMontagne + "";

				if (GameManager.gm.isGameOver && panoMontagneLeaderboard [i].GetComponent<PlayerClass> ().niveauPanoramaMontagne == 4 &&  i == 0) {
					achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Montagne_Panel/Player1_Classement_Panel/Cup").GetComponent<Image> ().color = new Color (1, 1, 1, 1);
				}

			} 

		}

		List<GameObject> panoMerLeaderboard = PlayerManager.pmscript.ClassementMer ();
		for (int i = 0; i < panoMerLeaderboard.Count; i++) {

			if (!panoMerLeaderboard[i].GetComponent<PlayerClass>().isNeutre && panoMerLeaderboard [i].GetComponent<PlayerClass> ().niveauPanoramaMer > 0) {

				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Mer_Panel/Player" + (i + 1) + "_Classement_Panel").gameObject.SetActive (true);
				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Mer_Panel/Player" + (i + 1) + "_Classement_Panel/Medaillon").GetComponent<Image> ().sprite = panoMerLeaderboard [i].GetComponent<PlayerClass> ().personnage.portrait;
				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Mer_Panel/Player" + (i + 1) + "_Classement_Panel/Score/Text").GetComponent<Text> ().text = "" + panoMerLeaderboard [i].GetComponent<PlayerClass> ().niveauPanoramaMer + "";

				if (GameManager.gm.isGameOver && panoMerLeaderboard [i].GetComponent<PlayerClass> ().niveauPanoramaMer == 5 && i == 0) {
					achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Mer_Panel/Player1_Classement_Panel/Cup").GetComponent<Image> ().color = new Color (1, 1, 1, 1);
				}

			} 

		}

		List<GameObject> rencontreLeaderboard = PlayerManager.pmscript.ClassementRencontre ();
		for (int i = 0; i < rencontreLeaderboard.Count; i++) {

			if (!rencontreLeaderboard[i].GetComponent<PlayerClass>().isNeutre && rencontreLeaderboard [i].GetComponent<PlayerClass> ().howmanyRencontres > 0) {
			
				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Rencontre_Panel/Player" + (i + 1) + "_Classement_Panel").gameObject.SetActive (true);
				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Rencontre_Panel/Player" + (i + 1) + "_Classement_Panel/Medaillon").GetComponent<Image> ().sprite = rencontreLeaderboard [i].GetComponent<PlayerClass> ().personnage.portrait;
				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Rencontre_Panel/Player" + (i + 1) + "_Classement_Panel/Score/Text").GetComponent<Text> ().text = "" + rencontreLeaderboard [i].GetComponent<PlayerClass> ().howmanyRencontres +"";

				// Every shown entry whose count is at least that of entry 0 gets a cup, so ties
				// with the first entry share it. Example at game over with counts 4, 4, 2: the
				// Player1 and Player2 rows light their cups and Player3 does not. Entry 0 always
				// passes its own comparison. The shop, hot spring and inn blocks below follow the
				// same rule.
				if (GameManager.gm.isGameOver && rencontreLeaderboard [i].GetComponent<PlayerClass> ().howmanyRencontres >= rencontreLeaderboard [0].GetComponent<PlayerClass> ().howmanyRencontres) {
					achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Rencontre_Panel/Player" + (i + 1) + "_Classement_Panel/Cup").GetComponent<Image> ().color = new Color(1, 1, 1,1);
				}

			} 

		}

		List<GameObject> shopLeaderboard = PlayerManager.pmscript.ClassementShop ();
		for (int i = 0; i < shopLeaderboard.Count; i++) {

			if (!shopLeaderboard[i].GetComponent<PlayerClass>().isNeutre && shopLeaderboard [i].GetComponent<PlayerClass> ().howmanySouvenirs > 0) {

				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Shop_Panel/Player" + (i + 1) + "_Classement_Panel").gameObject.SetActive (true);
				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Shop_Panel/Player" + (i + 1) + "_Classement_Panel/Medaillon").GetComponent<Image> ().sprite = shopLeaderboard [i].GetComponent<PlayerClass> ().personnage.portrait;
				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Shop_Panel/Player" + (i + 1) + "_Classement_Panel/Score/Text").GetComponent<Text> ().text = "" + shopLeaderboard [i].GetComponent<PlayerClass> ().howmanySouvenirs +"";

				if (GameManager.gm.isGameOver && shopLeaderboard [i].GetComponent<PlayerClass> ().howmanySouvenirs >= shopLeaderboard [0].GetComponent<PlayerClass> ().howmanySouvenirs) {
					achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Shop_Panel/Player" + (i + 1) + "_Classement_Panel/Cup").GetComponent<Image> ().color = new Color(1, 1, 1,1);
				}

			} 

		}

		List<GameObject> sourceChaudeLeaderboard = PlayerManager.pmscript.ClassementSourceChaude ();
		for (int i = 0; i < sourceChaudeLeaderboard.Count; i++) {

			if (!sourceChaudeLeaderboard[i].GetComponent<PlayerClass>().isNeutre && sourceChaudeLeaderboard [i].GetComponent<PlayerClass> ().howmanySourcesChaudes > 0) {

				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_SourceChaude_Panel/Player" + (i + 1) + "_Classement_Panel").gameObject.SetActive (true);
				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_SourceChaude_Panel/Player" + (i + 1) + "_Classement_Panel/Medaillon").GetComponent<Image> ().sprite = sourceChaudeLeaderboard [i].GetComponent<PlayerClass> ().personnage.portrait;
				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_SourceChaude_Panel/Player" + (i + 1) + "_Classement_Panel/Score/Text").GetComponent<Text> ().text = "" + sourceChaudeLeaderboard [i].GetComponent<PlayerClass> ().howmanySourcesChaudes +"";

				if (GameManager.gm.isGameOver && sourceChaudeLeaderboard [i].GetComponent<PlayerClass> ().howmanySourcesChaudes >= sourceChaudeLeaderboard [0].GetComponent<PlayerClass> ().howmanySourcesChaudes)  {
					achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_SourceChaude_Panel/Player" + (i + 1) + "_Classement_Panel/Cup").GetComponent<Image> ().color = new Color(1, 1, 1,1);
				}

			} 

		}

		List<GameObject> relaisLeaderboard = PlayerManager.pmscript.ClassementRelais ();
		for (int i = 0; i < relaisLeaderboard.Count; i++) {

			if (!relaisLeaderboard[i].GetComponent<PlayerClass>().isNeutre && relaisLeaderboard [i].GetComponent<PlayerClass> ().howmanyCoinRepas > 0) {


				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Relais_Panel/Player" + (i + 1) + "_Classement_Panel").gameObject.SetActive (true);
				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Relais_Panel/Player" + (i + 1) + "_Classement_Panel/Medaillon").GetComponent<Image> ().sprite = relaisLeaderboard [i].GetComponent<PlayerClass> ().personnage.portrait;
				achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Relais_Panel/Player" + (i + 1) + "_Classement_Panel/Score/Text").GetComponent<Text> ().text = "" + relaisLeaderboard [i].GetComponent<PlayerClass> ().howmanyCoinRepas +"";

				if (GameManager.gm.isGameOver && relaisLeaderboard [i].GetComponent<PlayerClass> ().howmanyCoinRepas >= relaisLeaderboard [0].GetComponent<PlayerClass> ().howmanyCoinRepas) {
					achievements_Panel.transform.FindChild ("Background_Image/Content_Panel/Objectif_Relais_Panel/Player" + (i + 1) + "_Classement_Panel/Cup").GetComponent<Image> ().color = new Color(1, 1, 1,1);
				}

			} 

		}

	}

	/// <summary>
	/// Works as a two-step back button. While the zoom card's Animator reports isZoomed, a call
	/// only closes the zoomed card and the panel stays open. A later call with no zoom hides the
	/// panel.
	/// </summary>
	public void CloseAchievementPanel () {
		
		if (achievements_Panel.transform.FindChild ("Background_Image/ZoomCard_Image").GetComponent<Animator> ().GetBool ("isZoomed") == true) {
			
			CloseZoomCard ();
			
			} else {
			
			achievements_Panel.SetActive (false);

			// In the tutorial the end-of-tutorial dialogue appears once: setting tutoAchievements
			// to true stops later closings from showing it again.
			if (PlayerPrefs.GetInt ("isTutorial") == 1 && CameraNewControlsScript.ccs.tutoAchievements == false) {

				CameraNewControlsScript.ccs.tutoAchievements = true;

				guideFirstInn_Panel.transform.FindChild ("DialogueBox_EndTuto2").gameObject.SetActive (true);
				guideFirstInn_Panel.transform.FindChild ("TheGuide").GetComponent<Animator> ().SetTrigger ("Show"); 
				
			}

		}

	}

	/// <summary>
	/// Toggles the shop family panel. The counts are recomputed only when it opens, so they show
	/// the current player's values at that moment.
	/// </summary>
	public void SetFamilyCollectionWhenEchoppe () {

		Transform familyCollection = portraitJoueur_Panel.transform.FindChild("EchoppeInfos_Panel");

		if (!familyCollection.gameObject.activeSelf) {

			familyCollection.gameObject.SetActive (true);
			CalculFamilyCollectionWhenEchoppe ();

		} else {

			familyCollection.gameObject.SetActive (false);

		}

	}

	/// <summary>
	/// Copies the current player's four ind_ counters into the panel texts, so currentPlayer must
	/// be set.
	/// </summary>
	public void CalculFamilyCollectionWhenEchoppe () {
		
		portraitJoueur_Panel.transform.FindChild ("EchoppeInfos_Panel/Panel/Famille_Accessoire_Image/FondText/Text").GetComponent<Text> ().text = "" + currentPlayer.GetComponent<PlayerClass>().ind_accessoire;
		portraitJoueur_Panel.transform.FindChild ("EchoppeInfos_Panel/Panel/Famille_Culture_Image/FondText/Text").GetComponent<Text> ().text = "" + currentPlayer.GetComponent<PlayerClass>().ind_culture;
		portraitJoueur_Panel.transform.FindChild ("EchoppeInfos_Panel/Panel/Famille_Nourriture_Image/FondText/Text").GetComponent<Text> ().text = "" + currentPlayer.GetComponent<PlayerClass>().ind_nourriture;
		portraitJoueur_Panel.transform.FindChild ("EchoppeInfos_Panel/Panel/Famille_Vetement_Image/FondText/Text").GetComponent<Text> ().text = "" + currentPlayer.GetComponent<PlayerClass>().ind_vetement;

	}

	/// <summary>
	/// Rebuilds the inn meal table. An empty list falls back to GameManager.gm.savedRepas, so a
	/// caller can pass an empty list to redraw the saved meals. All six slots are cleared first,
	/// then one slot per card is filled in order, so cards must hold at most six entries.
	/// </summary>
	public void SetRelaisMenu (List<CardClass> cards) {

		if (cards.Count == 0) {
			cards = GameManager.gm.savedRepas;
		}

		for (int i = 0; i < 6; i++) {

			// Turning the collider off makes an emptied slot unclickable; only slots that receive
			// a meal turn it back on below.
			GameObject.Find ("CameraMenuRelais/Table/PositionRepas" + (i+1)).GetComponent<BoxCollider> ().enabled = false;

			foreach (Transform child in GameObject.Find ("CameraMenuRelais/Table/PositionRepas" + (i+1)).transform) {
				// Destroy takes effect at the end of the frame, so the old meal objects are still
				// children while the new ones are added.
				Destroy (child.gameObject);
			}

		}

		for (int i = 0; i < cards.Count; i++) {

			GameObject slot = GameObject.Find ("CameraMenuRelais/Table/PositionRepas" + (i + 1));
			// The prefab is spawned at the slot, then parented and given zero local position and
			// rotation. It therefore sits exactly on the slot with the slot's orientation,
			// whatever rotation the prefab carries.
			GameObject repas = GameObject.Instantiate (cards [i].prefabRepasMenuRelais, slot.transform.position, cards [i].prefabRepasMenuRelais.transform.rotation) as GameObject;
			repas.transform.SetParent (slot.transform); 
			repas.transform.localPosition = Vector3.zero;
			repas.transform.localRotation = Quaternion.Euler (0, 0, 0);

			slot.GetComponent<BoxCollider> ().enabled = true;

			// The slot keeps the card it shows, which ties a click on the slot to that card.
			slot.GetComponent<PositionRepasScript> ().cardLinked = cards [i];

			// For a Kinko player, the first price coin on each meal sign is drawn at 30% opacity.
			if (currentPlayer.GetComponent<PlayerClass> ().personnage.nom == CharacterClass.CharacterName.Kinko) {
				repas.transform.FindChild("Prix/Panneauprix/Canvas/Coin1").GetComponent<Image>().color = new Color (1, 1, 1, 0.3f);
			}

		}

	} 

	/// <summary>
	/// Resets the temple chest for a new visit. Coins return to their start layout: coin1 in front
	/// at full size, coin2 and coin3 behind at half size, and only coin1 clickable; these spots are
	/// the ones LaunchPieceToTemple slides coins into. Then one coin is shown per coin the player
	/// owns, capped at three: 0 shows none, 2 shows coin1 and coin2, 5 shows all three.
	/// </summary>
	public void SetTempleMenu () {

		GameObject coin1 = GameObject.Find ("CameraMenuTemple/Coffre/Pieces/Coin1");
		GameObject coin2 = GameObject.Find ("CameraMenuTemple/Coffre/Pieces/Coin2");
		GameObject coin3 = GameObject.Find ("CameraMenuTemple/Coffre/Pieces/Coin3");
	
		coin1.GetComponent<Animation> ().Play ("IdlePieceTempleAnim");
		coin1.GetComponent<SphereCollider> ().enabled = true;
		coin2.GetComponent<SphereCollider> ().enabled = false;
		coin3.GetComponent<SphereCollider> ().enabled = false;

		coin1.transform.localPosition = new Vector3 (0, -0.7f, 4.24f);
		coin2.transform.localPosition = new Vector3 (-0.542f, -0.786f, 4.184f);
		coin3.transform.localPosition = new Vector3 (-0.946f, -0.786f, 4.184f);

		coin1.transform.localScale = new Vector3 (1f, 1f, 1f);
		coin2.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		coin3.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);

		coin1.SetActive (false);
		coin2.SetActive (false);
		coin3.SetActive (false);

		int playerCoins = currentPlayer.GetComponent<PlayerClass>().piece;

		if (playerCoins >= 1) {
			coin1.SetActive (true);
			if (playerCoins >= 2) {
				coin2.SetActive (true);
			}
			if (playerCoins > 2) {
				coin3.SetActive (true);
			}
		}

		List<GameObject> leaderboard = PlayerManager.pmscript.ClassementTemple ();
		SetTempleScore (leaderboard);

		// The Miko bubble is reset to the welcome text on every entry, because QuitTemple writes
		// its refusal message into the same bubble.
		sceneTemple.transform.FindChild ("CameraMenuTemple/Coffre/Rencontre_Miko/Canvas/Dialogue_Panel/BulleDialogue_Image").gameObject.SetActive (true);
		sceneTemple.transform.FindChild ("CameraMenuTemple/Coffre/Rencontre_Miko/Canvas/Dialogue_Panel/Image").gameObject.SetActive (true);
		sceneTemple.transform.FindChild("CameraMenuTemple/Coffre/Rencontre_Miko/Canvas/Dialogue_Panel/BulleDialogue_Image/Text").GetComponent<Text>().text =  LanguageManager.Instance.GetTextValue ("SmartLocalization.MainScene.MikoWelcomeTemple");


	}

	/// <summary>
	/// Shows the encounter for cards[0]. Every child tagged Rencontre_Personnage is hidden along
	/// with its EffetRencontre effect, then the child whose name equals
	/// cards[0].rencontreNom.ToString() is shown. cards needs at least one entry and a child with
	/// that name must exist, because charaToAnimate is used without a null check.
	/// </summary>
	public void SetRencontreMenu (List<CardClass> cards) {

		GameObject charaToAnimate = null;

		foreach (Transform child in sceneRencontre.transform.FindChild("set_up_rencontres GFX").transform) {
			if (child.CompareTag ("Rencontre_Personnage")) {
				child.transform.FindChild("EffetRencontre").gameObject.SetActive (false);
				child.gameObject.SetActive (false);
			}
		}

		foreach (Transform child in sceneRencontre.transform.FindChild("set_up_rencontres GFX").transform) {
			if (child.name == cards[0].rencontreNom.ToString()) {
				child.gameObject.SetActive (true);
				charaToAnimate = child.gameObject;
			}
		}

		// Only the Annaibito encounter has extra setup: its coin sprite takes the card's family
		// sprite, and the sprite object is renamed to the card's panorama name.
		switch (charaToAnimate.name) {
			case "Annaibito":
				sceneRencontre.transform.FindChild ("set_up_rencontres GFX/Annaibito/EffetRencontre/Coin1/New Sprite").GetComponent<SpriteRenderer>().sprite = cards [0].familleSprite;
				sceneRencontre.transform.FindChild ("set_up_rencontres GFX/Annaibito/EffetRencontre/Coin1/New Sprite").name = cards [0].panorama.ToString();
				break;
		}

		// The dialogue text is the localized value of cards[0].description. The bubble's Animator
		// then gets isShowTrigger to display it.
		GameObject.Find ("SceneRencontre/set_up_rencontres GFX/Canvas/Dialogue_Panel/BulleDialogue_Image/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue (cards [0].description);
		GameObject.Find ("SceneRencontre/set_up_rencontres GFX/Canvas/Dialogue_Panel/BulleDialogue_Image").GetComponent<Animator>().SetTrigger("isShowTrigger");
	} 

	/// <summary>
	/// Coroutine for a single throw; indexCoin counts the throws made during this visit. Throw 1
	/// animates the given coin, slides coin2 to the front spot at full size and coin3 to coin2's
	/// old spot, then after one second makes coin2 clickable. Throw 2 throws coin2 and moves coin3
	/// to the front; throw 3 throws coin3. On each throw the money box's isSquash stays true for
	/// that one second.
	/// </summary>
	public IEnumerator LaunchPieceToTemple (GameObject coin) {
	
		if (indexCoin <= 3) {
	
			// indexCoin is incremented before the branches, so the first call of a visit takes the
			// indexCoin == 1 path.
			indexCoin++;

			coin.GetComponent<Animation> ().Play ("JeterPieceTempleAnim");
			coin.GetComponent<SphereCollider> ().enabled = false;

			// These lookups are redone on every throw and stored in the shared fields.
			coinLaunched2 = GameObject.Find ("CameraMenuTemple/Coffre/Pieces/Coin2");
			coinLaunched3 = GameObject.Find ("CameraMenuTemple/Coffre/Pieces/Coin3");
			moneybox = GameObject.Find("MoneyBoxCoin");

			if (indexCoin == 1) {

				moneybox.GetComponent<Animator> ().SetBool("isSquash", true);

				if (coinLaunched2.activeSelf) {
					iTween.MoveTo (coinLaunched2, iTween.Hash ("position", new Vector3 (0, -0.7f, 4.24f), "islocal", true, "delay", .2f, "time", .5f));
					iTween.ScaleTo (coinLaunched2, iTween.Hash ("scale", new Vector3 (1, 1, 1), "islocal", true, "delay", .2f, "time", .5f));
				}
				if (coinLaunched3.activeSelf) {
					iTween.MoveTo (coinLaunched3, iTween.Hash ("position", new Vector3 (-0.542f, -0.786f, 4.184f), "islocal", true, "delay", .2f, "time", .5f));
				}

				// One second outlasts the tweens (0.2 s delay plus 0.5 s move = 0.7 s), so coin2
				// is at the front before its collider comes back on.
				yield return new WaitForSeconds (1f);

				if (coinLaunched2.activeSelf) {
					coinLaunched2.GetComponent<Animation> ().Play ("IdlePieceTempleAnim");
					coinLaunched2.GetComponent<SphereCollider> ().enabled = true;
				}

				moneybox.GetComponent<Animator> ().SetBool("isSquash", false);

			} else if (indexCoin == 2) {

				moneybox.GetComponent<Animator> ().SetBool("isSquash", true);

				coinLaunched2.GetComponent<Animation> ().Play ("JeterPieceTempleAnim");

				if (coinLaunched3.activeSelf) {
					iTween.MoveTo (coinLaunched3, iTween.Hash ("position", new Vector3 (0, -0.7f, 4.24f), "islocal", true,  "delay", .2f, "time", .5f));
					iTween.ScaleTo (coinLaunched3, iTween.Hash ("scale", new Vector3 (1, 1, 1), "islocal", true,  "delay", .2f, "time", .5f));
				}
				yield return new WaitForSeconds(1f);

				if (coinLaunched3.activeSelf) {
					coinLaunched3.GetComponent<Animation> ().Play ("IdlePieceTempleAnim");
					coinLaunched3.GetComponent<SphereCollider> ().enabled = true;
				}

				moneybox.GetComponent<Animator> ().SetBool("isSquash", false);

			} else if (indexCoin == 3) {

				moneybox.GetComponent<Animator> ().SetBool("isSquash", true);
				coinLaunched3.GetComponent<Animation> ().Play ("JeterPieceTempleAnim");
				yield return new WaitForSeconds(1f);

				moneybox.GetComponent<Animator> ().SetBool("isSquash", false);

			}
	
		}

	}	

	/// <summary>
	/// Writes one donor image per entry into DonatorImage1, DonatorImage2 and so on, setting the
	/// portrait, a white colour and the offrandeTemple count. GameObject.Find only returns active
	/// objects, so an active DonatorImage slot must exist for every entry.
	/// </summary>
	public void SetTempleScore (List<GameObject> offrandeLeaderboard) {

		for (int i = 0; i < offrandeLeaderboard.Count; i++) {
			GameObject.Find ("DonatorImage" + (i + 1)).GetComponent<Image> ().sprite = offrandeLeaderboard [i].GetComponent<PlayerClass> ().personnage.portrait;
			GameObject.Find ("DonatorImage" + (i + 1)).GetComponent<Image> ().color = Color.white;
			GameObject.Find ("DonatorImage" + (i + 1) + "/Text").GetComponent<Text> ().text = "" + offrandeLeaderboard[i].GetComponent<PlayerClass> ().offrandeTemple;
		}
	}

	/// <summary>
	/// Leaving needs at least one coin thrown. With indexCoin above zero, the count resets to 0 so
	/// the next visit starts at throw 1; the temple is hidden and, online, the turn timer is reset.
	/// With no throw yet, Miko's bubble shows the must-donate message instead and the player stays.
	/// </summary>
	public void QuitTemple (GameObject bouton) {

		if (indexCoin > 0) {
			indexCoin = 0;
			StartCoroutine (CameraNewControlsScript.ccs.HideTemple ());
			if (GameManager.gm.onlineGame) {
				TimerScript.tm.ResetTurnTimer ();
			}
		} else {
			sceneTemple.transform.FindChild ("CameraMenuTemple/Coffre/Rencontre_Miko/Canvas/Dialogue_Panel/BulleDialogue_Image").gameObject.SetActive (true);
			sceneTemple.transform.FindChild ("CameraMenuTemple/Coffre/Rencontre_Miko/Canvas/Dialogue_Panel/Image").gameObject.SetActive (true);
			sceneTemple.transform.FindChild ("CameraMenuTemple/Coffre/Rencontre_Miko/Canvas/Dialogue_Panel/BulleDialogue_Image/Text").GetComponent<Text> ().text = LanguageManager.Instance.GetTextValue ("SmartLocalization.MainScene.MikoHaveToDonateTemple");
			sceneTemple.transform.FindChild ("CameraMenuTemple/Coffre/Rencontre_Miko/Canvas/Dialogue_Panel/BulleDialogue_Image/Text").GetComponent<ChangeTextDynamicScript>().baliseLocalizationName = "SmartLocalization.MainScene.MikoHaveToDonateTemple";
		}
	}
	
}
