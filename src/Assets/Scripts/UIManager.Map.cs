/*
 * Lays out the journey map panel, moves each player's "<name>_Infos" medallion between station
 * points, and nudges station logos up or down so they clear the medallions parked there.
 * SetJourneeMap prepares the panel for the current journey in either the standard or the Aido
 * mode, and MoveMedaillonOnMap and LeaveMedaillonOnMap then shift the same logos by matching
 * offsets as players arrive and leave. These methods share the class fields med, stationPoint,
 * stationStartPoint, sp and playerClass, so a call leaves them holding its last lookups. The rest
 * spawns coin and victory-point prefabs as coroutines, zooms card images, and opens the collection
 * and achievements panels according to the tutorial state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class UIManager : MonoBehaviour {

	//Manage UI interactions and fields

	public void SetJourneeMap(){
		// All eight journey panels are hidden first, so only the one switched on below shows,
		// whichever mode or journey was shown before.
		map_Panel.transform.FindChild ("Points_Panel/Journee1_Panel").gameObject.SetActive (false);
		map_Panel.transform.FindChild ("Points_Panel/Journee2_Panel").gameObject.SetActive (false);
		map_Panel.transform.FindChild ("Points_Panel/Journee3_Panel").gameObject.SetActive (false);
		map_Panel.transform.FindChild ("Points_Panel/Journee4_Panel").gameObject.SetActive (false);
		
		map_Panel.transform.FindChild ("Points_Panel/Journee1_Aido_Panel").gameObject.SetActive (false);
		map_Panel.transform.FindChild ("Points_Panel/Journee2_Aido_Panel").gameObject.SetActive (false);
		map_Panel.transform.FindChild ("Points_Panel/Journee3_Aido_Panel").gameObject.SetActive (false);
		map_Panel.transform.FindChild ("Points_Panel/Journee4_Aido_Panel").gameObject.SetActive (false);

		// The standard and Aido branches follow the same steps, but the Aido branch uses the
		// "_Aido_Panel" objects, parks medallions on Relais_End_Point rather than
		// Relais_Start_Point, and also writes day numbers.
		if (GameManager.gm.isAidoToTokyo == false){
		map_Panel.transform.FindChild ("Points_Panel/Journee" + PlayerManager.pmscript.idJourney + "_Panel").gameObject.SetActive (true);

		// Walks each station under the active journey panel, then each child of that station,
		// looking for the optional second medallion slot.
		foreach (Transform station in map_Panel.transform.FindChild("Points_Panel/Journee" + PlayerManager.pmscript.idJourney + "_Panel")) {
			foreach (Transform emplacement in station) {
				if (emplacement.name == "Emplacement2_Point") {
					// With three or fewer players the second slot is hidden. Otherwise the station
					// logo is raised 20 to clear it; the shift is relative, so every call raises
					// it again.
					if (PlayerManager.pmscript.howManyPlayers <= 3) {
						emplacement.gameObject.SetActive (false);
					} else {
						station.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition += new Vector2 (0, 20);
					}
				}
			}
	    }
		
		//relais de départ + 1
		
		if (PlayerManager.pmscript.idJourney > 1) {
			// The outer index runs from 1 to the player count and the inner loop finds the player
			// whose ordre equals it, so medallions are stacked in turn order. A player whose ordre
			// falls outside that range is never placed.
			for (int i = 1; i < PlayerManager.pmscript.players.Count + 1; i++) {
				foreach (GameObject player in PlayerManager.pmscript.players) {	
					playerClass = player.GetComponent<PlayerClass> ();
					if (playerClass.ordre == i) {
						med = GameObject.Find (player.name + "_Infos");
						// The parent is changed with world position kept, but the next two lines
						// overwrite the anchored position, so only the new parent matters.
						med.transform.SetParent (map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point").transform, true);
						med.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
						// Stacks medallions 20 units apart: ordre 1 gives y 0 and ordre 3 gives y
						// 40.
						med.GetComponent<RectTransform> ().anchoredPosition += new Vector2 (0, playerClass.ordre * 20 - 20);
						med.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
						stationPoint = map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point").gameObject;
						// This downward shift of the end logo is cancelled by the absolute reset
						// after the loop. The start logo keeps +20 per placed player, so three
						// players raise it by 60.
						stationPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition -= new Vector2 (0, 20);
						
						stationStartPoint = map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point").gameObject;
						stationStartPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition += new Vector2 (0, 20);
					}
				}
			}
			//relais de départ
			sp = map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point").gameObject;
			// Sets the end relay logo absolutely to y 20, discarding the per-player shifts made in
			// the loop above.
			sp.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 20);
			
			// Journey 4 shows the arrival icon on the end relay. Journeys 2 and 3 show the
			// intermediate icon on both relays and hide departure and arrival.
			switch (PlayerManager.pmscript.idJourney) {
				case 4:
				map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point/logo/intermediaire").GetComponent<Image> ().enabled = true;
				map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point/logo/intermediaire").GetComponent<Image> ().enabled = false;

				map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point/logo/depart").GetComponent<Image> ().enabled = false;
				map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point/logo/arrivee").GetComponent<Image> ().enabled = true;
				break;
			default:
				map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point/logo/intermediaire").GetComponent<Image> ().enabled = true;
				map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point/logo/intermediaire").GetComponent<Image> ().enabled = true;
				
				map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point/logo/depart").GetComponent<Image> ().enabled = false;
				map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point/logo/arrivee").GetComponent<Image> ().enabled = false;
				break;
			}
		} else {
			// Journey 1 (and any id of 1 or below) shows the departure icon at the start and the
			// intermediate icon at the end.
			map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point/logo/intermediaire").GetComponent<Image> ().enabled = false;
			map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point/logo/intermediaire").GetComponent<Image> ().enabled = true;
			
			map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point/logo/depart").GetComponent<Image> ().enabled = true;
			map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point/logo/arrivee").GetComponent<Image> ().enabled = false;

			// Offline, the start logo is placed above all medallions: 4 players give y = 10 + 20 *
			// 4 = 90.
			if (GameManager.gm.offlineGame) {
				map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point/logo").GetComponent<RectTransform> ().anchoredPosition = new Vector3 
					(0, 10 + 20 * PlayerManager.pmscript.howManyPlayers);
			}
		}

			} else { //aidotokyo
			// Aido mode repeats the standard set-up on the "_Aido_Panel" objects, with the two
			// relay points swapping roles.
			map_Panel.transform.FindChild ("Points_Panel/Journee" + PlayerManager.pmscript.idJourney + "_Aido_Panel").gameObject.SetActive (true);
			
			foreach (Transform station in map_Panel.transform.FindChild("Points_Panel/Journee" + PlayerManager.pmscript.idJourney + "_Aido_Panel")) {
				foreach (Transform emplacement in station) {
					if (emplacement.name == "Emplacement2_Point") {
						// Same rule as the standard panel: hide the second slot for three or fewer
						// players, else raise the logo 20.
						if (PlayerManager.pmscript.howManyPlayers <= 3) {
							emplacement.gameObject.SetActive (false);
						} else {
							station.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition += new Vector2 (0, 20);
						}
					}
				}
			}
			
			//relais de départ + 1
			
			if (PlayerManager.pmscript.idJourney > 1) {
				for (int i = 1; i < PlayerManager.pmscript.players.Count + 1; i++) {
					foreach (GameObject player in PlayerManager.pmscript.players) {	
						playerClass = player.GetComponent<PlayerClass> ();
						if (playerClass.ordre == i) {
							med = GameObject.Find (player.name + "_Infos");
							// In Aido mode medallions are parked on Relais_End_Point, and
							// Relais_Start_Point is the relay whose logo is reset below.
							med.transform.SetParent (map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point").transform, true);
							med.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
							med.GetComponent<RectTransform> ().anchoredPosition += new Vector2 (0, playerClass.ordre * 20 - 20);
							med.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
							stationPoint = map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point").gameObject;
							stationPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition -= new Vector2 (0, 20);
							
							stationStartPoint = map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point").gameObject;
							stationStartPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition += new Vector2 (0, 20);
							// Shows the current journey number, with a leading space, on the relay
							// holding the medallions.
							stationStartPoint.transform.FindChild ("NumberDay_Text").GetComponent<Text> ().text = " " + PlayerManager.pmscript.idJourney;
						}
					}
				}
				//relais de départ
				sp = map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point").gameObject;
				// The absolute y of 20 replaces the 20 units subtracted from this logo once per
				// player in the loop.
				sp.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 20);
				
				// The other relay shows the next day, so on journey 2 it reads " 3". On journey 4
				// or later it shows "End".
				if (PlayerManager.pmscript.idJourney < 4) {
					//localisation de l'image du relais de départ + bonux
					sp.transform.FindChild ("NumberDay_Text").GetComponent<Text> ().text = " " + (PlayerManager.pmscript.idJourney + 1);	
				} else { 
					//fin du jeu
					sp.transform.FindChild ("NumberDay_Text").GetComponent<Text> ().text = "End";
				}
			} else {
				// On journey 1 the end relay reads " 1" and the start relay " 2", matching the
				// later journeys' current/next layout.
				map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point/NumberDay_Text").GetComponent<Text> ().text = " " + PlayerManager.pmscript.idJourney;
				map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point/NumberDay_Text").GetComponent<Text> ().text = " " + (PlayerManager.pmscript.idJourney + 1);

				if (GameManager.gm.offlineGame) {
					// Offline, the relay that holds medallions in Aido mode gets its logo at y =
					// 10 + 20 * players, as in the standard branch.
					map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point/logo").GetComponent<RectTransform> ().anchoredPosition = new Vector3 
						(0, 10 + 20 * PlayerManager.pmscript.howManyPlayers);
				}
			}
			}
	}

	/// <summary>
	/// Reparents the player's medallion to the point for the given station and raises that point's
	/// logo. It uses the journeeid argument for ordinary stations but PlayerManager's idJourney for
	/// relays.
	/// </summary>
	public void MoveMedaillonOnMap(StationClass station, int journeeid, GameObject player) {
		med = GameObject.Find (player.name + "_Infos").gameObject;
		if (station.type != StationClass.Stations.Relais) {
			if (GameManager.gm.isAidoToTokyo == false) {
				// The point is looked up by name as "Station_<id>_Point" under the journey panel,
				// so the station id must match the child's name in the panel.
				stationPoint = map_Panel.transform.FindChild ("Points_Panel/Journee" + journeeid + "_Panel/Station_" + station.id + "_Point").gameObject;
			} else {
				stationPoint = map_Panel.transform.FindChild ("Points_Panel/Journee" + journeeid + "_Aido_Panel/Station_" + station.id + "_Point").gameObject;
			}
			med.transform.SetParent (stationPoint.transform, true);
			
			// Exactly one occupant puts the medallion at the point's origin. Any other count puts
			// it 45 units up and raises the logo further.
			if (station.occupants.Count == 1) { 
				med.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
				
				bool isEmplacement2 = false;
				
				// With three or fewer players only the logo rises 10. With more, the second slot
				// and the logo each rise 10.
				foreach (Transform emplacement in stationPoint.transform) {
					if (emplacement.name == "Emplacement2_Point") {
						if (PlayerManager.pmscript.howManyPlayers <= 3) {
							stationPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition += new Vector2 (0, 10);
							isEmplacement2 = true;
						} else {
							emplacement.GetComponent<RectTransform> ().anchoredPosition += new Vector2 (0, 10);
							stationPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition += new Vector2 (0, 10);
							isEmplacement2 = true;
						}
					} 	
				}
				
				// Stations without a second slot still raise their logo by 10, so every arrival
				// shifts the logo at least once.
				if (!isEmplacement2) {
					stationPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition += new Vector2 (0, 10);
				}
			} else { 
				
				// Plus d'un joueur est sur cette station
				
				med.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
				// The 45-unit offset places a later arrival above the medallion already at the
				// origin.
				med.GetComponent<RectTransform> ().anchoredPosition += new Vector2 (0, 45);
				
				bool isEmplacement2 = false;
				
				foreach (Transform emplacement in stationPoint.transform) {
					if (emplacement.name == "Emplacement2_Point") {
						if (PlayerManager.pmscript.howManyPlayers <= 3) {
							stationPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition += new Vector2 (0, 10);
							isEmplacement2 = true;
						} else {
							emplacement.GetComponent<RectTransform> ().anchoredPosition += new Vector2 (0, 10);
							// With more than three players a crowded station raises its logo 30,
							// against 10 for a single occupant.
							stationPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition += new Vector2 (0, 30);
							isEmplacement2 = true;
						}
					} 	
				}
				
				if (!isEmplacement2) {
					stationPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition += new Vector2 (0, 10);
				}
			}
			
		} else {
			// In standard mode each journey has its own pair of relay ids: journey n's end id is
			// journey n+1's start id (14, 27, 41), so a given relay maps to the start point or the
			// end point depending on idJourney.
			if (GameManager.gm.isAidoToTokyo == false) {
				
				switch (PlayerManager.pmscript.idJourney) {
				case 1:
					if (station.id == 0) {
						med.transform.SetParent (map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point").transform, true);
					} else if (station.id == 14) {
						med.transform.SetParent (map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point").transform, true);
					}
					break;
				case 2:
					if (station.id == 14) {
						med.transform.SetParent (map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point").transform, true);
					} else if (station.id == 27) {
						med.transform.SetParent (map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point").transform, true);
					}
					break;
				case 3:
					if (station.id == 27) {
						med.transform.SetParent (map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point").transform, true);
					} else if (station.id == 41) {
						med.transform.SetParent (map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point").transform, true);
					}
					break;
				case 4:
					if (station.id == 41) {
						med.transform.SetParent (map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point").transform, true);
					} else if (station.id == 54) {
						med.transform.SetParent (map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point").transform, true);
					}
					break;
				}
			} else if (GameManager.gm.isAidoToTokyo == true) {
				// In Aido mode every relay arrival goes to Relais_Start_Point, whatever the
				// station id.
				med.transform.SetParent (map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point").transform, true);
				stationPoint = map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point").gameObject;
			}
			med.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			// Stacks relay medallions by occupant count: one occupant gives y 0, three give y 40.
			med.GetComponent<RectTransform> ().anchoredPosition += new Vector2 (0, station.occupants.Count * 20 - 20);

			if (GameManager.gm.isAidoToTokyo == false) {
			// Repeats the id mapping above to choose which relay logo to raise. Aido mode already
			// set stationPoint at the reparenting step.
			switch (PlayerManager.pmscript.idJourney) {
			case 1:
				if (station.id == 0) { 
					stationPoint = map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point").gameObject;
				} else if (station.id == 14) {
					stationPoint = map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point").gameObject;
				}
				break;
			case 2:
				if (station.id == 14) { 
					stationPoint = map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point").gameObject;
				} else if (station.id == 27) {
					stationPoint = map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point").gameObject;
				}
				break;
			case 3:
				if (station.id == 27) { 
					stationPoint = map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point").gameObject;
				} else if (station.id == 41) {
					stationPoint = map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point").gameObject;
				}	
				break;
			case 4:
				if (station.id == 41) { 
					stationPoint = map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point").gameObject;
				} else if (station.id == 54) {
					stationPoint = map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point").gameObject;
				}
				break;
			}
			}
			
			// Each relay arrival raises the logo 20. LeaveMedaillonOnMap lowers a relay logo by
			// the same 20.
			stationPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition += new Vector2 (0, 20);
			
		}	
	}
	
	
	/// <summary>
	/// Reverses a station's logo and slot shifts when a player leaves. It only moves logos and
	/// slots; the medallion itself is repositioned by the next MoveMedaillonOnMap call.
	/// </summary>
	public void LeaveMedaillonOnMap(StationClass station, int journeeid, GameObject player) {
		
		if (station.type != StationClass.Stations.Relais) {
			GameObject leftStationPoint = null;
			if (GameManager.gm.isAidoToTokyo == false) {
				leftStationPoint = map_Panel.transform.FindChild ("Points_Panel/Journee" + journeeid + "_Panel/Station_" + station.id + "_Point").gameObject;
			} 
			else {
				leftStationPoint = map_Panel.transform.FindChild ("Points_Panel/Journee" + journeeid + "_Aido_Panel/Station_" + station.id + "_Point").gameObject;
			}
			
			// The shift depends on the occupant count at the moment of the call, so the caller's
			// order of updating station.occupants decides which branch runs.
			if (station.occupants.Count == 1) {
				bool isEmplacement2 = false;
				foreach (Transform emplacement in leftStationPoint.transform) {
					if (emplacement.name == "Emplacement2_Point") {
						if (PlayerManager.pmscript.howManyPlayers <= 3) {
							leftStationPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition -= new Vector2 (0, 10);
							isEmplacement2 = true;
						} else {
							emplacement.GetComponent<RectTransform> ().anchoredPosition -= new Vector2 (0, 10);
							// With exactly one occupant and more than three players the logo drops
							// 30, the amount MoveMedaillonOnMap adds in its crowded-station
							// branch.
							leftStationPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition -= new Vector2 (0, 30);
							isEmplacement2 = true;
						}
					} 	
				}
				
				if (!isEmplacement2) {
					leftStationPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition -= new Vector2 (0, 10);
				}
			} 
			
			else { // station.occupants.Count != 1
				
				bool isEmplacement2 = false;
				
				foreach (Transform emplacement in leftStationPoint.transform) {
					if (emplacement.name == "Emplacement2_Point") {
						if (PlayerManager.pmscript.howManyPlayers <= 3) {
							leftStationPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition -= new Vector2 (0, 10);
							isEmplacement2 = true;
						} else {
							emplacement.GetComponent<RectTransform> ().anchoredPosition -= new Vector2 (0, 10);
							// With any other occupant count and more than three players the logo
							// drops 10, the amount MoveMedaillonOnMap adds for a single occupant.
							leftStationPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition -= new Vector2 (0, 10);
							isEmplacement2 = true;
						}
					} 	
				}
				
				if (!isEmplacement2) {
					leftStationPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition -= new Vector2 (0, 10);
				}
			}
		} else { // station.type == Relais
			// Standard mode lowers the start relay logo and Aido mode lowers the end relay logo,
			// both by the 20 an arrival adds.
			if (GameManager.gm.isAidoToTokyo == false) {
				stationPoint = map_Panel.transform.FindChild ("Points_Panel/Relais_Start_Point").gameObject;
			} else {
				stationPoint = map_Panel.transform.FindChild ("Points_Panel/Relais_End_Point").gameObject;
			}
			stationPoint.transform.FindChild ("logo").GetComponent<RectTransform> ().anchoredPosition -= new Vector2 (0, 20);
		}		
	}
	
	/// <summary>
	/// Coroutine, run with StartCoroutine: spawns one prefab per unit of nb at from's position,
	/// waiting time seconds after each. Its sign picks the prefab, so nb = -3 spawns three minus
	/// coins and nb = 0 spawns none.
	/// </summary>
	public IEnumerator PopCoin(int nb, Transform from, Transform to, float time) {
		for (int i = 0; i < Mathf.Abs (nb); i++) {
			Vector3 fromVector = from.position;

			if (nb > 0) {
				Instantiate (coinPrefab_Plus, fromVector, coinPrefab_Plus.transform.rotation);
			} else if (nb < 0) {
				Instantiate (coinPrefab_Minus, fromVector, coinPrefab_Minus.transform.rotation);
			}

			yield return new WaitForSeconds (time);
		}
	}

    public IEnumerator PopVictoryPoint(int nb, Transform from, Transform to, float time)
    {
        for (int i = 0; i < Mathf.Abs(nb); i++)
        {
            // Spawns one world unit to the right of from, so victory points sit beside coins
            // popped from the same transform.
            Vector3 fromVector = new Vector3(from.position.x + 1, from.position.y, from.position.z);

            // Only positive counts spawn anything. A negative nb still waits |nb| intervals but
            // creates no objects.
            if (nb > 0)
            {
                Instantiate(victoryPointPrefab, fromVector, victoryPointPrefab.transform.rotation);
            }

            yield return new WaitForSeconds(time);
        }
    }

    /// <summary>
    /// Copies the clicked card's sprite onto the shared zoom image and starts its zoom animation
    /// through the isZoomed flag. The image is found by name, so it must be active for
    /// GameObject.Find to return it.
    /// </summary>
    public void ZoomOnCollectionCard(GameObject gb) {
		GameObject.Find ("ZoomCard_Image").GetComponent<Image> ().sprite = gb.GetComponent<Image> ().sprite;
		GameObject.Find ("ZoomCard_Image").GetComponent<Animator> ().SetBool ("isZoomed", true);
    }

	public void ZoomOnAchievementsCard(GameObject gb) {
		GameObject.Find ("ZoomAchievementsCard_Image").GetComponent<Image> ().sprite = gb.GetComponent<Image> ().sprite;
		GameObject.Find ("ZoomAchievementsCard_Image").GetComponent<Animator> ().SetBool ("isZoomed", true);
	}

	/// <summary>
	/// Clears the same isZoomed flag to play the zoom-out; the sprite is left in place until the
	/// next zoom replaces it.
	/// </summary>
	public void CloseZoomCard() {
		GameObject.Find("ZoomCard_Image").GetComponent<Animator> ().SetBool ("isZoomed", false);
    }

	public void CloseZoomAchievementsCard() {
		GameObject.Find("ZoomAchievementsCard_Image").GetComponent<Animator> ().SetBool ("isZoomed", false);
	}

	/// <summary>
	/// Online, opens the collection only for the local network player, skipping neutral players.
	/// Offline, it opens once the tutorial is off or its shop step is done.
	/// </summary>
	public void OpenCollection(){
		if (GameManager.gm.onlineGame) {
			foreach (GameObject p in PlayerManager.pmscript.players) {
				if (p.GetComponent<PlayerClass> ().id == GameManager.gm.yourPlayerIdOnNetwork && !p.GetComponent<PlayerClass> ().isNeutre) {
					GameObject.Find (p.name + "_Infos").GetComponent<PlayerInfosScript> ().OpenCollectionDirectly ();
				}
			}
		} else {
			// && binds tighter than ||, so this reads: isTutorial is 0, or isTutorial is 1 and the
			// shop tutorial is done.
			if (PlayerPrefs.GetInt ("isTutorial") == 0 || PlayerPrefs.GetInt ("isTutorial") == 1 && CameraNewControlsScript.ccs.tutoShopDone) {
				// With any AI players, every human non-neutral player's collection is opened.
				// Without AI it opens only for currentPlayer, and not when currentPlayer is null.
				if (PlayerManager.pmscript.howManyIAPlayers > 0) {
					foreach (GameObject p in PlayerManager.pmscript.players) {
						if (!p.GetComponent<PlayerClass> ().isIA && !p.GetComponent<PlayerClass> ().isNeutre) {
							GameObject.Find (p.name + "_Infos").GetComponent<PlayerInfosScript> ().OpenCollectionDirectly ();
						}
					}
				} else {
					if (currentPlayer != null && !currentPlayer.GetComponent<PlayerClass> ().isNeutre) {
						GameObject.Find (currentPlayer.name + "_Infos").GetComponent<PlayerInfosScript> ().OpenCollectionDirectly ();
					}
				}
				// During the tutorial, before the collection step is done, swaps the collection
				// prompt for the next dialogue box.
				if (PlayerPrefs.GetInt ("isTutorial") == 1 && !CameraNewControlsScript.ccs.tutoCollectionDone) {
					guideFirstInn_Panel.transform.FindChild ("DialogueBox_Collection").gameObject.SetActive (false);
					guideFirstInn_Panel.transform.FindChild ("DialogueBox_EnterCollection").gameObject.SetActive (true);
				}
			}
		}
	}

	/// <summary>
	/// Two separate checks: the first shows the tutorial masks and dialogue once the relay step is
	/// done and before achievements are done; the second opens the panel plainly. Their
	/// tutoAchievements conditions are opposite, so at most one runs.
	/// </summary>
	public void OpenLeaderboardAchievement(){
		if (PlayerPrefs.GetInt ("isTutorial") == 1 && !CameraNewControlsScript.ccs.tutoAchievements && CameraNewControlsScript.ccs.tutoRelaisDone) {
			guideFirstInn_Panel.transform.Find ("DialogueBox_BonusMenu2").gameObject.SetActive (true);
			achievements_Panel.transform.FindChild ("Mask_TutoBonus").gameObject.SetActive (true);
			achievements_Panel.transform.FindChild ("Mask_TutoBonus2").gameObject.SetActive (true);
			achievements_Panel.SetActive (true);
			SetLeaderboardAchievement ();
		}
		// Same precedence as in OpenCollection: tutorial off, or tutorial on with achievements
		// done. In the tutorial before the relay step, the panel does not open.
		if (PlayerPrefs.GetInt ("isTutorial") == 0 || PlayerPrefs.GetInt ("isTutorial") == 1 && CameraNewControlsScript.ccs.tutoAchievements) {
			achievements_Panel.SetActive (true);
			SetLeaderboardAchievement ();
		}
	}
}
