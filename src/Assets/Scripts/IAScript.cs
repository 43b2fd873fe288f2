/*
 * Runs one computer-controlled traveller on a board of stations numbered in travel order. On its
 * turn SeDeplacer picks a target station and the MoveOn coroutine moves the traveller, locally or
 * through a Photon RPC. The target comes from coins, profiles and distance scoring, or is random
 * for a neutre player. After arrival, LancerEffetStationUneFoisArriver resolves the station type,
 * choosing shop packs, meals and temple offerings for the AI, and FinDuTourIA then starts the next
 * AI turn or runs end-of-game scoring. State is shared through the GameManager.gm,
 * PlayerManager.pmscript and UIManager.uim singletons, and Start must have cached myPlayerClass
 * before any decision method runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Component placed on an AI player's object next to its PlayerClass. The decision methods read
/// that PlayerClass for coins, current station id and panorama levels.
/// </summary>
public class IAScript : MonoBehaviour {

	public Voyageur voyageur;
	/// <summary>
	/// Station kind that scores 100 in CalculerValeurStation (69 for Source Chaude); set from the
	/// traveller's name by DeterminerProfils.
	/// </summary>
	public IAProfil primaryProfil;
	/// <summary>
	/// Station kind that scores 70 in CalculerValeurStation (60 for Source Chaude); it is Default
	/// when RandomProfil drew the primary profile again.
	/// </summary>
	public IAProfil secondaryProfil;
	/// <summary>
	/// Only Econome changes behaviour in the code shown: EstAchetable then requires one coin to
	/// remain after a shop purchase.
	/// </summary>
	public IAEconomie economyProfil;

	/// <summary>
	/// EstNecessaire treats a shop family as still needed while its index is 0; the same holds for
	/// the three fields below.
	/// </summary>
	public int indiceCollectionAccessoire;
	public int indiceCollectionNourriture;
	public int indiceCollectionVetement;
	public int indiceCollectionCulture;
	public int indiceCollectionComplete;

	/// <summary>
	/// Prefabs spawned under the player's icon by LancerEffetStationUneFoisArriver when points or
	/// coins went up during a station effect.
	/// </summary>
	public GameObject feedbackPoint;
	public GameObject feedbackCoin;
	public GameObject feedbackParticles;

	PlayerClass myPlayerClass;
	/// <summary>
	/// Written by ChoisirOffrandeTemple on each temple visit; they hold the strongest other offerer
	/// and this player.
	/// </summary>
	PlayerClass pclassLeader;
	PlayerClass pclassPlayer;

	void Start(){
		// Every decision method reads this cached reference, so those methods must not run before
		// Start.
		myPlayerClass = GetComponent<PlayerClass>();
	}

	public void SetVoyageurForIA(CharacterClass character){
		// The character is passed to the player manager by its name as a string.
		PlayerManager.pmscript.ChoseCharacterPlayer(myPlayerClass,character.nom.ToString());
	}

	/// <summary>
	/// Maps the name string to a fixed primary profile. primaryProfil is assigned before
	/// RandomProfil runs because RandomProfil compares its draw against it. A name not in the
	/// switch leaves both profiles as they were, but the economy is still rolled.
	/// </summary>
	public void DeterminerProfils(string nomVoyageur){
		switch (nomVoyageur) {
		case "Hiroshige" :
			primaryProfil = IAProfil.CollectionPanorama;
			secondaryProfil = RandomProfil();
			break;
		case "Chuubei" :
			primaryProfil = IAProfil.CollectionRencontre;
			secondaryProfil = RandomProfil();
			break;
		case "Kinko" :
			primaryProfil = IAProfil.CollectionRepas;
			secondaryProfil = RandomProfil();
			break;
		case "Yoshiyasu" :
			primaryProfil = IAProfil.CollectionRencontre;
			secondaryProfil = RandomProfil();
			break;
		case "Satsuki" :
			primaryProfil = IAProfil.CollectionRepas;
			secondaryProfil = RandomProfil();
			break;
		case "Mitsukuni" :
			primaryProfil = IAProfil.CollectionSourceChaude;
			secondaryProfil = RandomProfil();
			break;
		case "Sasayakko" :
			primaryProfil = IAProfil.CollectionSouvenir;
			secondaryProfil = RandomProfil();
			break;
		case "Hirotada" :
			primaryProfil = IAProfil.OffrandeTemple;
			secondaryProfil = RandomProfil();
			break;
		case "Umegae" :
			primaryProfil = IAProfil.CollectionRencontre;
			secondaryProfil = RandomProfil();
			break;
		case "ZenEmon" :
			primaryProfil = IAProfil.CollectionSouvenir;
			secondaryProfil = RandomProfil();
			break;
			
		}

		// The economy roll is independent of the profiles and happens on every call.
		DeterminerEconomieIA();

	}

	/// <summary>
	/// Traveller names, plus Default and Neutre.
	/// </summary>
	public enum Voyageur
	{Default,
	 Hiroshige,
	 Chuubei,
	 Kinko,
	 Yoshiyasu,
	 Satsuki,
	 Mitsukuni,
	 Sasayakko,
	 Hirotada,
	 Umegae,
	 ZenEmon,
	 Neutre};

	/// <summary>
	/// Collection goals that weight station kinds in CalculerValeurStation.
	/// </summary>
	public enum IAProfil
	{
		Default,
		CollectionPanorama,
		CollectionSouvenir,
		CollectionRencontre,
		OffrandeTemple,
		CollectionSourceChaude,
		CollectionRepas
	};

	/// <summary>
	/// Default and Depensier both use the plain coin check in EstAchetable.
	/// </summary>
	public enum IAEconomie
	{
		Default,
		Econome,
		Depensier
	};

	public IAProfil RandomProfil(){

		// The integer overload excludes the upper bound, so i is 0 to 5, and each value maps to
		// one non-Default profile with equal odds.
		int i = UnityEngine.Random.Range(0,6);

		IAProfil profil = IAProfil.Default;

		switch (i) {
		case 0 :
			profil = IAProfil.CollectionPanorama;
			break;
		case 1 :
			profil = IAProfil.CollectionSouvenir;
			break;
		case 2 :
			profil = IAProfil.CollectionRencontre;
			break;
		case 3 :
			profil = IAProfil.OffrandeTemple;
			break;
		case 4 :
			profil = IAProfil.CollectionSourceChaude;
			break;
		case 5 :
			profil = IAProfil.CollectionRepas;
			break;
		}
		// With no primary profile yet, any draw is accepted.
		if (primaryProfil == IAProfil.Default){
			return profil;
		} else{
			// A draw equal to the primary is not redrawn; Default is returned instead. Example:
			// primary CollectionRepas and i = 5 gives Default, a 1 in 6 chance.
			if(primaryProfil == profil){
				return IAProfil.Default;
			} else{
				return profil;
			}
		}
		//Random to get secondary profil different from primary
	}

	public void DeterminerEconomieIA(){

		// i is 0, 1 or 2, so each economy profile has a one-in-three chance.
		int i = UnityEngine.Random.Range(0,3);
		
		if(i == 0){
			economyProfil = IAEconomie.Default;
		} else if(i == 1){
			economyProfil = IAEconomie.Econome;
		} else if (i == 2){
			economyProfil = IAEconomie.Depensier;
		}
	}

	//Lancer IA////////////////////////////////////////////////////////////////////////////////
	#region
	
	public void SeDeplacer()
	{

		// After game over the AI no longer moves.
		if (!GameManager.gm.isGameOver)
		{	
			//Centrer la caméra sur la station ou le joueur se trouve
			CameraNewControlsScript.ccs.MoveCameraToStation(myPlayerClass.stationActuelle);
			
			GameObject stationDeChoix = null;
			
			// A neutre player wanders at random among free stations up to 5 ahead; other AIs use
			// the coin and value rules of ChoisirStation.
			stationDeChoix = myPlayerClass.isNeutre ? ChoisirStationJoueurNeutre() : ChoisirStation();
			
			
			if (stationDeChoix)
			{
				// The one-second delay lets the camera move before the pawn does.
				StartCoroutine(MoveOn(1f,stationDeChoix));
				
			} else
			{
				// Fallback when no rule produced a station: a random free station up to 7 ahead.
				stationDeChoix = SelectionnerUneStationAuHasard(7);
				
				StartCoroutine(MoveOn(1f,stationDeChoix));
				
				Debug.LogError("Pas de station trouver!");
				
			}
		}
	}

	/// <summary>
	/// Waits, stops the shuffle sound effect, then moves. Online, the station id goes by RPC to all
	/// clients, including this one, so every board moves the pawn. Offline, the player manager is
	/// called directly with the station object.
	/// </summary>
	public IEnumerator MoveOn(float time, GameObject st){
		yield return new WaitForSeconds(time);

		GetComponent<ShuffleFXAmbScript>().isPlaying = false;
		
		if(GameManager.gm.onlineGame){
			PlayerManager.pmscript.photonView.RPC("DeplacerJoueurSurStation_Online", PhotonTargets.All, st.GetComponent<StationClass>().id);
			
		} else{
			PlayerManager.pmscript.DeplacerJoueurSurStation(st);
		}

	}

	#endregion

	//Choix de la station////////////////////////////////////////////////////////////////////////////
	#region
	
	public GameObject ChoisirStation()
	{								
		// The choice depends on whether the player has coins and whether the very next station can
		// be entered (see ProchaineStationEstLibre). Any null result falls through to a wider
		// search of range 8 at the end.
		GameObject stationDeChoix = null;
		PlayerClass pc = myPlayerClass;

		//S'il n'y a plus d'argent sur le joueur
		if (pc.piece == 0){
			//S'il n'est pas possible de payer la prochaine station
			if (!ProchaineStationEstLibre()){
				// No coins and the next station is blocked: head for the last Ferme within 5
				// stations, which pays coins; this is null if there is none.
				stationDeChoix = SelectionnerFermeQuandPlusDePieces();
			} else if (GameObject.Find("Station_"+(pc.idStationOccupied+1)).GetComponent<StationClass>().type != StationClass.Stations.Echoppe && GameObject.Find("Station_"+(pc.idStationOccupied+1)).GetComponent<StationClass>().type != StationClass.Stations.Temple){
				// Without coins the next station is taken when it is free and is neither Echoppe
				// nor Temple, for example a Ferme that pays 3 coins.
				stationDeChoix = GameObject.Find("Station_"+(pc.idStationOccupied+1));
			} else {
				stationDeChoix = SelectionnerLaMeileureStationLaPlusProche(7);
			}
		} //Si le joueur a une pièce
		else{
			//S'il est impossible de payer la prochaine station
			if (!ProchaineStationEstLibre()){
				//Choisir selon la valeur des stations et ce qu'il a en collection
				stationDeChoix = SelectionnerLaMeileureStationLaPlusProche(7);
			} else{
				// With coins and an enterable next station, the AI simply advances one step.
				stationDeChoix = GameObject.Find("Station_"+(pc.idStationOccupied+1));
			}
		}
		
		if(stationDeChoix){
			return stationDeChoix;
		}
		// Reached only when every branch above gave null.
		return SelectionnerLaMeileureStationLaPlusProche(8);
	}

	public GameObject ChoisirStationJoueurNeutre(){		
		
		// Each free station within 5 steps has equal odds of being picked.
		List<GameObject> stationsProches = SelectionnerLesStationsProches(5);
		
		return stationsProches[UnityEngine.Random.Range(0, stationsProches.Count)];
	}


	#endregion

	//Calcul de la valeur des stations////////////////////////////////////////////////////////////////////////////
	#region
	public int CalculerValeurStation(GameObject station){
		
		// Scores a station by its nom string. The base is 100 for the primary profile's kind, 70
		// for the secondary and 50 otherwise. Echoppe and Temple score 0 without coins, and a
		// completed panorama scores 0. Source Chaude uses 69, 60 or 50, Ferme 50 and Relais 30,
		// and an unknown name stays 0. Zero means the station must not be chosen.
		int value = 0;
		
		switch (station.GetComponent<StationClass>().nom)
		{
		case "Echoppe" :
			
			if (AssezDePieces()){
				if(primaryProfil == IAProfil.CollectionSouvenir){
					value = 100;
				} else if(secondaryProfil == IAProfil.CollectionSouvenir){
					value = 70;
				} else{
					value = 50;
				}
			} else {
				value = 0;
			}
			break;
			
		case "Panorama Mer" :
			if(!PanoramaComplet(station.GetComponent<StationClass>().nom)){
				if(primaryProfil == IAProfil.CollectionPanorama){
					value = 100;
				} else if(secondaryProfil == IAProfil.CollectionPanorama){
					value = 70;
				} else{
					// A panorama outside both profiles grows with the current level, e.g. Panorama
					// Mer at level 3 gives 50 + 45 = 95.
					value = 50 + 15 * myPlayerClass.niveauPanoramaMer;
				}
			} else {
				value = 0;
			}
			break;
			
		case "Panorama Riziere" :
			if(!PanoramaComplet(station.GetComponent<StationClass>().nom)){
				if(primaryProfil == IAProfil.CollectionPanorama){
					value = 100;
				} else if(secondaryProfil == IAProfil.CollectionPanorama){
					value = 70;
				} else{
					value = 50 + 15 * myPlayerClass.niveauPanoramaRiziere;
				}
			} else {
				value = 0;
			}
			break;
			
		case "Panorama Montagne" :
			if(!PanoramaComplet(station.GetComponent<StationClass>().nom)){
				if(primaryProfil == IAProfil.CollectionPanorama){
					value = 100;
				} else if(secondaryProfil == IAProfil.CollectionPanorama){
					value = 70;
				} else{
					value = 50 + 15 * myPlayerClass.niveauPanoramaMontagne;
				}
			} else {
				value = 0;
			}
			break;
			
		case "Rencontre" :
			if(primaryProfil == IAProfil.CollectionRencontre){
				value = 100;
			} else if(secondaryProfil == IAProfil.CollectionRencontre){
				value = 70;
			} else{
				value = 50;
			}
			break;
			
		case "Temple" :
			
			if (AssezDePieces())
			{
				if(primaryProfil == IAProfil.OffrandeTemple){
					value = 100;
				}else if(secondaryProfil == IAProfil.OffrandeTemple){
					value = 70;
				} else{
					value = 50;
				}
			} else {
				value = 0;
			}
			break;
			
		case "Source Chaude" :
			
			if(primaryProfil == IAProfil.CollectionSourceChaude){
				value = 69;
			} else if(secondaryProfil == IAProfil.CollectionSourceChaude){
				value = 60;
			} else{
				value = 50;
			}
			break;
			
		case "Ferme" :
			
			value = 50;
			break;
			
		case "Relais" :
			
			value = 30;
			break;
		}
		
		// Non-zero scores lose 10 per step ahead of the current station and are floored at 30, so
		// a usable station never drops to 0. Example: a primary-profile Rencontre 3 stations ahead
		// gives 100 - 30 = 70; at 8 ahead, 100 - 80 = 20 is raised to 30.
		if(value != 0){
			value -= (station.GetComponent<StationClass>().id - myPlayerClass.idStationOccupied)*10;
			
			if(value < 30){
				value = 30;
			}
		}
		
		return value;
	}
	#endregion


	//Stations getter////////////////////////////////////////////////////////////////////////////
	#region

	
	public List<GameObject> AvoirListeStationLibre()
	{
		// Collects the stations of the current journey that are ahead of the player and still have
		// an empty slot. The journey object is found by the global name
		// "Journee{idJourney}_TokyoAido", and each child is expected to carry a StationClass.
		List<GameObject> stationList = new List<GameObject>();
		
		int i = PlayerManager.pmscript.idJourney;
		PlayerClass pc = myPlayerClass;
		
		GameObject JourneyToExplore = null;
		JourneyToExplore = GameObject.Find("Journee"+i+"_TokyoAido");
		
		StationClass scForAcess = null;
		
		foreach (Transform child in JourneyToExplore.transform)
		{
			scForAcess = child.GetComponent<StationClass>();
			
			// Only stations with a higher id than the occupied one count, so the AI never moves
			// backwards.
			if (scForAcess.id > pc.idStationOccupied)
			{
				if (scForAcess.occupants.Count < scForAcess.emplacements)
				{
					stationList.Add(child.gameObject);
				}
			}
		}

		return stationList;
	}
	

	/// <summary>
	/// Keeps free stations at most range ids ahead. Example: at station 4 with range 5, stations 5
	/// to 9 qualify.
	/// </summary>
	public List<GameObject> SelectionnerLesStationsProches(int range)
	{	
		List<GameObject> stationsProches = new List<GameObject>();
		
		List<GameObject> stationList = AvoirListeStationLibre();
		
		
		foreach(GameObject station in stationList)
		{
			if(station.GetComponent<StationClass>().id - myPlayerClass.idStationOccupied <= range)
			{
				
				stationsProches.Add(station);
				
			}
		}
		
		return stationsProches;
	}
	
	#endregion


	//Prendre une certaine décision////////////////////////////////////////////////////////////////////////////
	#region
	
	public List<GameObject> SelectionnerLesStationsInteressantesEtProches()
	{	
		// Keeps free stations within 5 whose score is 70 to 100. When none qualify it returns null
		// rather than an empty list.
		List<GameObject> stationsProches = new List<GameObject>();
		
		List<GameObject> stationsLibresProches = SelectionnerLesStationsProches(5);
		
		foreach(GameObject station in stationsLibresProches)
		{
			int valeurStation = CalculerValeurStation(station);
			
			if (valeurStation <= 100 && valeurStation >= 70)
			{
				stationsProches.Add(station);
			}
		}
		if (stationsProches.Count > 0)
		{
			return stationsProches;
		}
		
		return null;
	}
	
	/// <summary>
	/// If several Ferme stations are in range, the last one in child order wins; the result is null
	/// when there is none.
	/// </summary>
	public GameObject SelectionnerFermeQuandPlusDePieces()
	{
		GameObject fermeProche = null;
		
		List<GameObject> stationsLibresProches = SelectionnerLesStationsProches(5);
			
		foreach(GameObject station in stationsLibresProches)
		{
			if (station.GetComponent<StationClass>().type == StationClass.Stations.Ferme)
			{
				fermeProche = station;
			}
		}
		return fermeProche;
	}

	/// <summary>
	/// Name match among free stations within 5; the last match wins and the result is null when
	/// none matches.
	/// </summary>
	public GameObject ForcerLeChoixDuneStation(string stationName)
	{
		GameObject _station = null;
		
		List<GameObject> stationsLibresProches = SelectionnerLesStationsProches(5);
		
		foreach(GameObject station in stationsLibresProches)
		{
			if (station.GetComponent<StationClass>().nom == stationName)
			{
				_station = station;
			}
		}
		return _station;
	}

	/// <summary>
	/// Same search as ForcerLeChoixDuneStation, on a panorama name.
	/// </summary>
	public GameObject SelectionnerPanoramaQuandPresqueComplet(string panoramaName){

		GameObject panoRama = null;

		List<GameObject> stationsLibresProches = SelectionnerLesStationsProches(5);	
			
		foreach(GameObject station in stationsLibresProches)
		{
			if (station.GetComponent<StationClass>().nom == panoramaName)
			{
				panoRama = station;
			}
		}
		return panoRama;
	}

	/// <summary>
	/// The first station with a positive score becomes the candidate. Each later positive station
	/// has its score shifted by 10 per id step relative to the candidate and is compared with the
	/// candidate's raw score. Example: candidate id 5 scoring 80 against station id 7 scoring 90
	/// gives 90 - 20 = 70, so the candidate stays. An equal score switches only to a lower id. The
	/// result is null when no free station scores above 0.
	/// </summary>
	public GameObject SelectionnerLaMeileureStationLaPlusProche(int range)
	{	
		GameObject meilleurStation = null;
		
		List<GameObject> stationsLibresProches = SelectionnerLesStationsProches(range);
		
		
		foreach(GameObject station in stationsLibresProches)
		{
			if (!meilleurStation)
			{
				int valeurStationActuel = CalculerValeurStation(station);
				if (valeurStationActuel > 0)
				{
					meilleurStation = station;
				}
			} else
			{
				int valeurStation = CalculerValeurStation(station);
				
				//Si la valeur est plus que 0 soit : si la station n'est pas interdite
				if (valeurStation > 0)
				{
					valeurStation += (10 * (meilleurStation.GetComponent<StationClass>().id - station.GetComponent<StationClass>().id));
					
					if (valeurStation > CalculerValeurStation(meilleurStation))
					{
						meilleurStation = station;
					} else if (valeurStation == CalculerValeurStation(meilleurStation) && (station.GetComponent<StationClass>().id < meilleurStation.GetComponent<StationClass>().id))
					{
						meilleurStation = station;
					}
					
				}
			}
		}
		return meilleurStation;
	}
	
	public GameObject SelectionnerUneStationAuHasard(int range)
	{
		GameObject stationAuHasard = null;
		
		List<GameObject> stationsProches = SelectionnerLesStationsProches(range);
		
		// Draws a 1-based position from 1 to Count. For an empty list Range(1,1) returns 1, the
		// loop never runs and null is returned.
		int rand = UnityEngine.Random.Range(1,stationsProches.Count + 1);
		
		int id = 0;
		
		foreach(GameObject station in stationsProches)
		{
			id++;
			
			if (id == rand)
			{
				stationAuHasard = station;
			}
		}
		return stationAuHasard;
	}
	
	/// <summary>
	/// One coin is enough for Echoppe and Temple to count as usable.
	/// </summary>
	public bool AssezDePieces()
	{
		if (myPlayerClass.piece > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Riziere is complete at level 3, Montagne at 4 and Mer at 5. Any other name reaches the final
	/// return and counts as complete.
	/// </summary>
	public bool PanoramaComplet(string panoramaName){
		PlayerClass pc = myPlayerClass;

		switch (panoramaName)
		{
		case "Panorama Riziere" :
			if (pc.niveauPanoramaRiziere < 3)
			{
				return false;
			}
			break;
		case "Panorama Montagne" :
			if (pc.niveauPanoramaMontagne < 4)
			{
				return false;
			}
			break;
		case "Panorama Mer" :
			if (pc.niveauPanoramaMer < 5)
			{
				return false;
			}
			break;
		}
		return true;
	}



	/// <summary>
	/// Succeeds on the even draws 0, 2, 4, 6 and 8 out of 0 to 9, which is 50%.
	/// </summary>
	public bool ReussirLancerChance(){
		int i = UnityEngine.Random.Range(0,10);

		if(i == 0 ||i == 2 ||i == 4 ||i == 6 || i == 8){
			return true;
		}else{
			return false;
		}

	}


	
	/// <summary>
	/// Tests only the station with the next id, found by the global name "Station_{id+1}". The
	/// result is false when that station is missing, is a Relais, or is full. Echoppe and Temple
	/// also need at least one coin, and a panorama must not be complete. Ferme and all other types
	/// pass.
	/// </summary>
	public bool ProchaineStationEstLibre()
	{
		GameObject stationToChek = GameObject.Find("Station_"+(myPlayerClass.idStationOccupied+1));
		if(stationToChek){
			StationClass ss = stationToChek.GetComponent<StationClass>();
			
			// A Relais is never treated as an enterable next station, so a Relais ahead sends
			// ChoisirStation to its other branches.
			if (ss.type != StationClass.Stations.Relais) {			
				
				if (ss.occupants.Count < ss.emplacements)
				{
					if (ss.type == StationClass.Stations.Echoppe || ss.type == StationClass.Stations.Temple)
					{
						if (myPlayerClass.piece >= 1)
						{
							return true;
						} else
						{
							return false;
						}
					} 
					else if (ss.type == StationClass.Stations.Panorama)
					{
						// A panorama whose name is not one of these three leaves the switch and
						// reaches the final false.
						switch (ss.nom)
						{
						case "Panorama Riziere" :
							if (!PanoramaComplet("Panorama Riziere"))
							{
								return true;
							} else
							{
								return false;
							}
						case "Panorama Montagne" :
							if (!PanoramaComplet("Panorama Montagne"))
							{
								return true;
							} else
							{
								return false;
							}
						case "Panorama Mer" :
							if (!PanoramaComplet("Panorama Mer"))
							{
								return true;
							} else
							{
								return false;
							}
						}
					} 
					else if(ss.type == StationClass.Stations.Ferme)
					{
					return true;	
					}
					else
					{
					
						return true;
					}
					
					
				}
			}
		}
		return false;
	}



	#endregion

	//Actions sur les stations///////////////////////////////////////////////////////
	#region

	public void LancerEffetStationUneFoisArriver()
	{
		// Coins and points are recorded before the effect so the feedback step at the end can
		// detect gains.
		GameObject thisPlayer = this.gameObject;
		StationClass scOfStation = myPlayerClass.stationActuelle.GetComponent<StationClass>();
		PlayerClass pc = thisPlayer.GetComponent<PlayerClass>();
		
		int pieceAvant = pc.piece;
		int pointdevictoireAvant = pc.pointDeVictoire;
		
		if (scOfStation.type == StationClass.Stations.Echoppe)
		{
			// Each bought card is applied through AcheterSouvenir and removed from the shared
			// selection. The remaining selected cards are shuffled and put under the souvenir
			// pile, and both lists are emptied for the next shop visit.
			List<CardClass> cardHasBought = scOfStation.ExecuterActionStation(thisPlayer);
			
			
			if(cardHasBought != null){
				if(cardHasBought.Count > 0){
				UIManager.uim.saveEchoppeToggle = cardHasBought;
					
					foreach(CardClass c in UIManager.uim.saveEchoppeToggle){
						c.AcheterSouvenir(pc, c);
						
						GameManager.gm.selectedCards.Remove(c);
					}		
					
					GameManager.gm.selectedCards.Shuffle();
					
					foreach (CardClass carteRestante in GameManager.gm.selectedCards)
					{
						
						//Si les cartes selectionnées par les IA/BOT ne sont pas prises
						//Sont remises en dessous de la pile
						GameManager.gm.RemettreCarteEnDessousDeLaPioche(carteRestante, GameManager.gm.souvenirs);
					}
					
					UIManager.uim.saveEchoppeToggle.Clear();
					UIManager.uim.saveEchoppeToggle.TrimExcess();
					GameManager.gm.selectedCards.Clear();
					GameManager.gm.selectedCards.TrimExcess();
				}
			}
			
		} else if (scOfStation.type == StationClass.Stations.Temple)
		{	
			// The offering is stored on the player before EffetTemple is called.
			pc.currentOffrandeTemple = ChoisirOffrandeTemple();			
			
			scOfStation.EffetTemple(thisPlayer);
			
		} else if (scOfStation.type == StationClass.Stations.Relais)
		{
			
			List<CardClass> newMenu = new List<CardClass>();
			
			// Only the first arrival refreshes the saved meals. The loop runs howManyPlayers + 1
			// times, e.g. four draws with three players.
			if(scOfStation.occupants.Count == 1){
			
				//Reupdate all the saved meals and add new ones
				GameManager.gm.ResetSavedRepas();
				
				for(int i = 0; i <= PlayerManager.pmscript.howManyPlayers; i++){
					newMenu.Add(GameManager.gm.PiocherUnRepas(GameManager.gm.repas));
				}
			}
			
			// Picks from the shared savedRepas; the result is null when nothing suits this AI, and
			// then no meal effect is applied.
			CardClass chosenMenu = ChoixDuRepas(GameManager.gm.savedRepas);		
			
			if(chosenMenu){
				UIManager.uim.saveRepasToggle  = chosenMenu;
				
				UIManager.uim.saveRepasToggle.EffetRepasRelais(pc,UIManager.uim.saveRepasToggle);
				
				// Removing the chosen meal keeps later arrivals from taking the same card.
				GameManager.gm.savedRepas.Remove(UIManager.uim.saveRepasToggle);
				
				//Si le joueur est le dernier arrivé, il supprime les cartes qui n'ont pas été prises
				if(pc.isLastArrived){
					GameManager.gm.savedRepas.Clear();
					GameManager.gm.savedRepas.TrimExcess();
				}
			}
			
			// Filling every slot of the final relais ends the game.
			if (scOfStation.name == PlayerManager.pmscript.endRelais.name && scOfStation.occupants.Count == scOfStation.emplacements)
			{
				GameManager.gm.isGameOver = true;
			}
			
			
			// A full relais that is not the last one sets up the next journey and moves the
			// camera. The early return skips the pop animation and the feedback below.
			if (!GameManager.gm.isGameOver && scOfStation.occupants.Count == scOfStation.emplacements)
			{
				
				PlateauManager.pm.SetStationsJourney();
				CameraNewControlsScript.ccs.MoveToPathJourney(PlayerManager.pmscript.idJourney);
				
				
				if(GameManager.gm.onlineGame){			
					GameManager.gm.photonView.RPC("SendFinDeTourIAonRelais", PhotonTargets.Others);												
				}
				
				return;
			}
			
		} else if (scOfStation.type == StationClass.Stations.Ferme)
		{			
			// A farm always pays 3 coins and shows a coin notification.
			PlayerManager.pmscript.AddCoins(pc, 3);
			UIManager.uim.CreateCoinNotification(pc, 3);
			
		} else
		{
			scOfStation.ExecuterActionStation(thisPlayer);			
		}
		
		
		//Lancer le rebond de la station
		if (scOfStation.isPopped){
			scOfStation.LaunchAnimPopStation();
		}
		
		//Check the feedbacks
		if(pc.pointDeVictoire > pointdevictoireAvant || pc.piece > pieceAvant){
			
			if(pc.pointDeVictoire > pointdevictoireAvant){
				Instantiate(feedbackPoint, thisPlayer.transform.FindChild("IconJoueur").transform.position - new Vector3(0,1,0), Quaternion.identity);
				
				if(GameManager.gm.onlineGame){
					PlayerManager.pmscript.photonView.RPC("PopFeedbackPoint", PhotonTargets.Others, myPlayerClass.id);
				}
			}
			if(pc.piece > pieceAvant){
				Instantiate(feedbackCoin, thisPlayer.transform.FindChild("IconJoueur").transform.position - new Vector3(0,1,0), Quaternion.identity);
				
				if(GameManager.gm.onlineGame){
					PlayerManager.pmscript.photonView.RPC("PopFeedbackCoin", PhotonTargets.Others, myPlayerClass.id);
				}
			}
		}
	}
	#endregion

	//Fin du tour////////////////////////////////////////////////////////////////////
	#region
	public void FinDuTourIA()
	{
		// While the game runs, this hands the turn to the player who is now first. If that player
		// is an AI, or a neutre player while the first of the two-player order is an AI, that AI
		// moves. Otherwise a human plays, and the tutorial panels may be shown. Online, the master
		// client is then notified.
		if(!GameManager.gm.isGameOver){
			
		GameObject getFirstPlayer = PlayerManager.pmscript.WhoIsFirst();
		PlayerManager.pmscript.IndicateWhoIsFirst(getFirstPlayer, false);
		
		GameManager.gm.selectedCards.Clear();
		GameManager.gm.selectedCards.TrimExcess();
			
			if(getFirstPlayer.GetComponent<PlayerClass>().isIA || (getFirstPlayer.GetComponent<PlayerClass>().isNeutre && PlayerManager.pmscript.WhoIsFirstTwoPlayers().GetComponent<PlayerClass>().isIA)){
				if(getFirstPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().type != StationClass.Stations.Relais){
					getFirstPlayer.GetComponent<IAScript>().SeDeplacer();
				} else
				{
					// A first player on a Relais moves on only while occupants do not exceed the
					// slots.
					if (getFirstPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().occupants.Count <= getFirstPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().emplacements){
						getFirstPlayer.GetComponent<IAScript>().SeDeplacer();
					}
				}
			} else{
				// The first tutorial pass shows the NextTurn dialogue and sets
				// firstTutoPartFinished; later passes show the SelectStation dialogue.
				if(PlayerPrefs.GetInt("isTutorial") == 1){
					
					UIManager.uim.CloseActionPanel();
					
					UIManager.uim.guideFirstInn_Panel.SetActive(true);
					UIManager.uim.guideIntro_Panel.GetComponent<Animator>().SetTrigger("Show");
					
					//First Part of the tuto (means 1st and 2d turn)
					if(!UIManager.uim.firstTutoPartFinished){					
						UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_AITurns").gameObject.SetActive(false);
						UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_AITurnsBis").gameObject.SetActive(false);
						UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_NextTurn").gameObject.SetActive(true);
						UIManager.uim.firstTutoPartFinished = true;
					} else{
						UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_AITurns").gameObject.SetActive(false);		
						UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_AITurnsBis").gameObject.SetActive(false);			
						UIManager.uim.guideFirstInn_Panel.transform.FindChild("DialogueBox_SelectStation").gameObject.SetActive(true);
					}
					
				}
			}
			
			if(GameManager.gm.onlineGame){						
				GameManager.gm.photonView.RPC("SendFinDeTourToPlayers", PhotonTargets.MasterClient);						
			}
			
		} else {
			// Offline end: temple results and accomplishments are settled, then Mitsukuni's power
			// runs, and the final ranking comes last so it includes that power.
			if(!GameManager.gm.onlineGame){
				GameManager.gm.selectedCards.Clear();
				GameManager.gm.selectedCards.TrimExcess();
				
				UIManager.uim.ResetToggles();
				
				PlayerManager.pmscript.ResultatTemple();				
				PlayerManager.pmscript.DistributionDesAccomplissements();
				GooglePlayFonctionnalitesScript.gpf.UpdateTravelerAchievement();
				
				//Lancer le pouvoir de Mitsukuni
				foreach(GameObject joueur in PlayerManager.pmscript.players){					
					PlayerClass pc = joueur.GetComponent<PlayerClass>();					
					
					if(pc.personnage.nom == CharacterClass.CharacterName.Mitsukuni){
						pc.personnage.PouvoirCallMethod(pc);
					}
				}
				
				PlayerManager.pmscript.ClassementFinal();
				
			} else{
				
				UIManager.uim.ResetToggles();
				// Online, only the master client computes the results, tells the other clients and
				// sends the local network player's points to the score database.
				if (PhotonNetwork.isMasterClient)
				{
					PlayerManager.pmscript.ResultatTemple();			
					PlayerManager.pmscript.DistributionDesAccomplissements();
					PlayerManager.pmscript.ClassementFinal();
					
					GameManager.gm.photonView.RPC("SendFinDuGameToPlayers", PhotonTargets.Others);
					
					int scoreToSend = 0;
					foreach(GameObject joueur in PlayerManager.pmscript.players){
						if(joueur.GetComponent<PlayerClass>().id == GameManager.gm.yourPlayerIdOnNetwork){
							scoreToSend = joueur.GetComponent<PlayerClass>().pointDeVictoire;
							GooglePlayFonctionnalitesScript.gpf.UpdateAventurierAchievement();
						}
					}
					DatabaseServerAPI.api.GetAndSendScoreToDB(scoreToSend);
				}
			}
		}
	}




	#endregion

	//Echoppe/////////////////////////////////////////////////////////////////////
	#region
	public List<CardClass> ChoisirLesObjetsEchoppe(List<CardClass> cards)
	{		
		//Toutes les possibilités de packs
		List<CardClass> pack1 = new List<CardClass>(){cards[0]};
		// Together with pack1, these are all seven non-empty subsets of the first three cards, so
		// cards must hold at least three entries.
		List<CardClass> pack2 = new List<CardClass>(){cards[1]};
		List<CardClass> pack3 = new List<CardClass>(){cards[2]};
		List<CardClass> pack4 = new List<CardClass>(){cards[0], cards[1]};
		List<CardClass> pack5 = new List<CardClass>(){cards[0], cards[2]};
		List<CardClass> pack6 = new List<CardClass>(){cards[1], cards[2]};
		List<CardClass> pack7 = new List<CardClass>(){cards[0], cards[1], cards[2]};
		
		//Les packs que le joueur peut acheter
		List<List<CardClass>> achetables = new List<List<CardClass>>();
		
		//Les packs les plus intéréssants en fonction de leur coefficient
		List<List<CardClass>> meilleursPacks = new List<List<CardClass>>();
		//Les packs les plus intéréssants en fonction de leur coefficient
		List<List<CardClass>> meilleursPacksSauf = new List<List<CardClass>>();
		
		List<List<CardClass>> allPacks = new List<List<CardClass>>(){pack1, pack2, pack3, pack4, pack5, pack6, pack7};
		
		//Ajouter les packs qui sont achetables
		foreach(List<CardClass> l in allPacks)
		{
			// Only packs this AI can pay for, under its economy profile, are kept.
			if(EstAchetable(l)){
				achetables.Add(l);
			}
		}		
		
		foreach(List<CardClass> l in achetables)
		{
			// Packs with two or more needed cards form the preferred tier, and packs with exactly
			// one form a fallback tier. Packs with none are dropped, and null is returned when
			// both tiers are empty. A random pack is taken from the best non-empty tier.
			int val = CoefficientIndispensable(l);
			
			if(val >= 2){
				meilleursPacks.Add(l);
			} else if(val == 1){
				meilleursPacksSauf.Add(l);
			}
		}
		
		
		
		if(meilleursPacks.Count > 0){			
			int index = UnityEngine.Random.Range(0,meilleursPacks.Count);
			
			// ZenEmon gains the cost minus 1 of the dearest card in the chosen pack. Example:
			// cards costing 2 and 3 give +2 coins.
			if(myPlayerClass.personnage.nom == CharacterClass.CharacterName.ZenEmon){
				CardClass carteLaPlusChere = null;
				foreach(CardClass c in meilleursPacks[index]){
					if(!carteLaPlusChere || c.cout > carteLaPlusChere.cout){
						carteLaPlusChere = c;
					}
				}
				if(carteLaPlusChere){
					myPlayerClass.piece += (carteLaPlusChere.cout - 1);
				}
			}
			
			// Sasayakko, when buying more than one card, gains the cost of the cheapest card.
			// Example: costs 1 and 3 give +1 coin.
			if(myPlayerClass.personnage.nom == CharacterClass.CharacterName.Sasayakko){
				if(meilleursPacks[index].Count > 1){
				CardClass carteLaMoinsChere = null;
				foreach(CardClass c in meilleursPacks[index]){
					if(!carteLaMoinsChere || c.cout < carteLaMoinsChere.cout){
						carteLaMoinsChere = c;
					}
				}
				if(carteLaMoinsChere){
					myPlayerClass.piece += carteLaMoinsChere.cout;
				}
				}
			}
			return meilleursPacks[index];
			
		} else if(meilleursPacksSauf.Count > 0){			
			
			int index = UnityEngine.Random.Range(0,meilleursPacksSauf.Count);
			
			if(myPlayerClass.personnage.nom == CharacterClass.CharacterName.ZenEmon){
				CardClass carteLaPlusChere = null;
				foreach(CardClass c in meilleursPacksSauf[index]){
					if(!carteLaPlusChere || c.cout > carteLaPlusChere.cout){
						carteLaPlusChere = c;
					}
				}
				if(carteLaPlusChere){
					myPlayerClass.piece += (carteLaPlusChere.cout - 1);
				}
			}
			
			if(myPlayerClass.personnage.nom == CharacterClass.CharacterName.Sasayakko){
				if(meilleursPacksSauf[index].Count > 1){
					CardClass carteLaMoinsChere = null;
					foreach(CardClass c in meilleursPacksSauf[index]){
						if(!carteLaMoinsChere || c.cout < carteLaMoinsChere.cout){
							carteLaMoinsChere = c;
						}
					}
					if(carteLaMoinsChere){
						myPlayerClass.piece += carteLaMoinsChere.cout;
					}
				}
			}
			
			return meilleursPacksSauf[index];
			
		} else {
			return null;
		}
		
	}
	#endregion

	//Relais//////////////////////////////////////////////////////////////////////
	#region
	public CardClass ChoixDuRepas(List<CardClass> menus){
		
		CardClass carteARender = null;
		
		// Satsuki first picks any meal at random, ignoring cost. If the player already owns a card
		// of that name, the pick is redrawn among unowned meals it can afford. When no such meal
		// exists, the owned one is kept.
		if(myPlayerClass.personnage.nom == CharacterClass.CharacterName.Satsuki){
			
			carteARender = menus[UnityEngine.Random.Range(0, menus.Count)];
			
			//S'il possede le repas que Satsuki veut lui fournir
			bool isPresent = false;
			foreach(CardClass repas in myPlayerClass.collection){
				if(repas.nom == carteARender.nom){
					isPresent = true;
				}
			}
			
			if(isPresent){
				List<CardClass> changeMenu = new List<CardClass>();					
				
				//Dresser la liste des possibilités ou il ne possede pas les cartes
				foreach(CardClass rep in menus){
					bool available = false;
					foreach(CardClass repas in myPlayerClass.collection){
						if(repas.nom == rep.nom){
							available = true;
						}
					}
					
					if(!available && rep.cout <= myPlayerClass.piece){
						changeMenu.Add(rep);
					}
				}
				
				if(changeMenu.Count > 0){
					carteARender = changeMenu[UnityEngine.Random.Range(0, changeMenu.Count)];
				}
			}			
			
		} //Pour tous les autres personnages	
		else {
			// Other characters need a coin, and then pick at random among meals whose name is not
			// in their collection and whose cost fits their coins; otherwise the result is null.
			if(myPlayerClass.piece > 0){
				List<CardClass> achatPossible = new List<CardClass>();					
				
				//Dresser la liste des possibilités
				foreach(CardClass rep in menus){
					bool available = false;
					foreach(CardClass repas in myPlayerClass.collection){
						if(repas.nom == rep.nom){
							available = true;
						}					
					}					
					if(!available && rep.cout <= myPlayerClass.piece){
						achatPossible.Add(rep);
					}
				}				
				if(achatPossible.Count > 0){
					carteARender = achatPossible[UnityEngine.Random.Range(0, achatPossible.Count)];
				}
			}
		}
		
		return carteARender;
	}
	#endregion


	//Echoppe - Coefficient//////////////////////////////////////////////////////////////////////
	#region
	public bool EstAchetable(List<CardClass> pack){		
		
		// Sums the pack's costs. Example: with 3 coins a pack costing 3 is refused for Econome,
		// since no coin would remain, and accepted for the other profiles.
		int i = 0;
		
		foreach(CardClass c in pack){
			i += c.GetComponent<CardClass>().cout;
		}		
		
		if(economyProfil == IAEconomie.Econome){
			return myPlayerClass.piece - i >= 1;
		}
		
		if(myPlayerClass.piece >= i)
		{		
			return true;
		} else
		{
			return false;
		}
	}
	
	
	/// <summary>
	/// A card is needed when its shop family index is still 0; families not listed here never
	/// count.
	/// </summary>
	public bool EstNecessaire(CardClass c){
		if (c.echoppeFamille == CardClass.Familles.Vetement && indiceCollectionVetement == 0)
		{
			return true;
		}
		if (c.echoppeFamille == CardClass.Familles.Accessoire && indiceCollectionAccessoire == 0)
		{	
			return true;
		}
		if (c.echoppeFamille == CardClass.Familles.Culture && indiceCollectionCulture == 0)
		{	
			return true;
		}
		if (c.echoppeFamille == CardClass.Familles.Nourriture && indiceCollectionNourriture == 0)
		{	
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Counts needed cards, so a three-card pack scores 0 to 3.
	/// </summary>
	public int CoefficientIndispensable(List<CardClass> pack){
		int val = 0;
		
		foreach(CardClass c in pack){
			if (EstNecessaire(c)){
				val ++;
			}
		}
		return val;
	}

	#endregion

	//Temple////////////////////////////////////////////////////////////////////
	#region
	public int ChoisirOffrandeTemple()
	{		
		// The leader is the other player with the most offerings; on ties the first one found
		// stays. At least one other player must be in the players list.
		GameObject pcLeader = null;
		
		//Trouver le leader
		foreach( GameObject player in PlayerManager.pmscript.players)
		{
			PlayerClass pc02 = player.GetComponent<PlayerClass>();
			
			if (player != this.gameObject)
			{
				if (!pcLeader)
				{
					pcLeader = player;
				} else
				{
					if (pc02.offrandeTemple > pcLeader.GetComponent<PlayerClass>().offrandeTemple)
					{
						pcLeader = player;
					}
				}
			}
		}
		
		pclassLeader = pcLeader.GetComponent<PlayerClass>();
		pclassPlayer = myPlayerClass;
		
		//Si l'IA a 0 de moins
		if (pclassLeader.offrandeTemple - pclassPlayer.offrandeTemple == 0)
		{
			//Et plus de 2 argents : 1 pour l'entrée, un pour la promesse
			if (pclassPlayer.piece > 2)
			{
				return 2;
			}
			
			//Si l'IA a 1 de moins
		}else if (pclassLeader.offrandeTemple - pclassPlayer.offrandeTemple == 1)
		{
			if (pclassPlayer.piece > 2)
			{
				return 2;
			}
			
		//Si l'IA a au moins 2 de moins
		} else if (pclassLeader.offrandeTemple - pclassPlayer.offrandeTemple >= 2)
		{
			if (pclassPlayer.piece > 3)
			{
				return 3;
			} else if (pclassPlayer.piece > 2)
			{
				return 2;
			}
		}
		
		return 1;
		
	}
	#endregion
	//Pouvoirs des Personnages/////////////////////////////////////////////////////
	#region

	public void MoveCameraToBatiment(GameObject batiment)
	{
		// The camera is left alone while a finger is on the screen. Otherwise the camera's parent
		// glides over one second to 12 units behind the building on z, and its height is kept.
		if (HedgehogTeam.EasyTouch.EasyTouch.GetTouchCount() == 0)
		{


		Vector3 batimentPosition = batiment.transform.position;
		Vector3 goToCenter = batimentPosition + new Vector3(0f, 0f, -12f);

		iTween.MoveTo(Camera.main.transform.parent.gameObject, iTween.Hash ("x", goToCenter.x,
		                                                                    "z", goToCenter.z,
		                                                                    "time", 1f));
		}
	}
	
	/// <summary>
	/// Raises one incomplete panorama whose level is at least that of each other incomplete
	/// panorama, checked in the order Riziere, Montagne, Mer, so ties go to the earlier one.
	/// Example: levels 2, 2, 1 raise Riziere. Nothing happens when all three are complete.
	/// </summary>
	public void PouvoirHiroshige()
	{
		PlayerClass pc = myPlayerClass;
		if (!PanoramaComplet("Panorama Riziere") && (pc.niveauPanoramaRiziere >= pc.niveauPanoramaMontagne || PanoramaComplet("Panorama Montagne")) && (pc.niveauPanoramaRiziere >= pc.niveauPanoramaMer || PanoramaComplet("Panorama Mer"))){
			pc.niveauPanoramaRiziere++;
		}
		else if (!PanoramaComplet("Panorama Montagne") && (pc.niveauPanoramaMontagne >= pc.niveauPanoramaRiziere || PanoramaComplet("Panorama Riziere")) && (pc.niveauPanoramaMontagne >= pc.niveauPanoramaMer || PanoramaComplet("Panorama Mer"))){
			pc.niveauPanoramaMontagne++;
		}
		else if (!PanoramaComplet("Panorama Mer") && (pc.niveauPanoramaMer >= pc.niveauPanoramaRiziere || PanoramaComplet("Panorama Riziere")) && (pc.niveauPanoramaMer >= pc.niveauPanoramaMontagne || PanoramaComplet("Panorama Montagne")))
		{
			pc.niveauPanoramaMer++;
		}
	}
	
	public void PouvoirChuubei()
	{
		// Draws the top encounter card and applies its effect to this player at once.
		CardClass carteRencontre = GameManager.gm.PiocherUneCarteAuDessus(GameManager.gm.rencontres);
		carteRencontre.EffetRencontre(myPlayerClass, carteRencontre.rencontreNom);
	}
	
	public void PouvoirYoshiyasu()
	{
		// Draws two encounter cards and keeps one with even odds. The kept card is applied, and
		// the other is put back under the pile.
		CardClass carteQuiVaSortir = null;
		CardClass carteDuDes = GameManager.gm.PiocherUneCarteAuDessus(GameManager.gm.rencontres);
		CardClass carteDeLaMine = GameManager.gm.PiocherUneCarteAuDessus(GameManager.gm.rencontres);		
		
		float i = UnityEngine.Random.Range(0f,1f);

		if (i < 0.5)
		{			
			carteQuiVaSortir = carteDuDes;
			carteQuiVaSortir.EffetRencontre(myPlayerClass, carteQuiVaSortir.rencontreNom);
			if(GameManager.gm.onlineGame){
				// Online, only an Annaibito encounter is sent to the other clients.
				if(carteQuiVaSortir.rencontreNom == CardClass.Rencontres.Annaibito){
					PlayerManager.pmscript.photonView.RPC("EffetRencontre_Online", PhotonTargets.Others, myPlayerClass.id, carteQuiVaSortir.id, carteQuiVaSortir.rencontreNom.ToString());
				}
			}
			GameManager.gm.RemettreCarteEnDessousDeLaPioche(carteDeLaMine, GameManager.gm.rencontres);
		}
		else
		{
			carteQuiVaSortir = carteDeLaMine;	
			carteQuiVaSortir.EffetRencontre(myPlayerClass, carteQuiVaSortir.rencontreNom);
			if(GameManager.gm.onlineGame){
				if(carteQuiVaSortir.rencontreNom == CardClass.Rencontres.Annaibito){
					PlayerManager.pmscript.photonView.RPC("EffetRencontre_Online", PhotonTargets.Others, myPlayerClass.id, carteQuiVaSortir.id, carteQuiVaSortir.rencontreNom.ToString());
				}
			}
			GameManager.gm.RemettreCarteEnDessousDeLaPioche(carteDuDes, GameManager.gm.rencontres);
		}
	}

	#endregion

}
