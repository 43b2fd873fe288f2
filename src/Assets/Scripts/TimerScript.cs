/*
 * Drives a game clock. Offline, it counts up once a second after launch. Online, it counts down a
 * per-turn limit set by SetTurnTimer and ends the turn when it expires. Update starts one
 * coroutine at a time, guarded by isTicking, and each coroutine does one step and clears the flag
 * so a later frame starts the next. EndOfTurnTimer either makes the local client leave the room or
 * closes the current station and passes the turn on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour {

	/// <summary>
	/// Set in Awake so other scripts reach the instance through the class.
	/// </summary>
	public static TimerScript tm;

	public bool isTicking;
	public bool pause;
	public Text timerText;
	public Text timerCollectionText;

	public int heures;
	public int minutes;
	public int secondes;

	public bool startTurnTimer = false;

	private Color originalColor;

	void Awake(){
		tm = this;
	}

	void Start () {

		// Concatenating the int 0 with the strings displays 0:00.
		timerText.text = 0 + ":0" + 0;

		// Saved so ResetTurnTimer can undo the red warning colour.
		originalColor = timerText.color;
	}

	void Update () {

		if(GameManager.gm.gameLaunched && !GameManager.gm.onlineGame){

			if(!isTicking){
				isTicking = true;
				StartCoroutine(TickClock());
			}
		}
		if(GameManager.gm.onlineGame && startTurnTimer && !isTicking && !pause){
			isTicking = true;
			StartCoroutine(TurnTimer());
		}
	}

	IEnumerator TickClock () {
		
		yield return new WaitForSeconds(1);
		
		secondes ++;
		// Seconds roll over into minutes, so 1:59 becomes 2:00. This coroutine leaves heures
		// untouched.
		if(secondes == 60){
			secondes = 0;
			minutes ++;
		}

		if(secondes < 10){
			timerText.text = minutes + ":0" + secondes;
			timerCollectionText.text = minutes + ":0" + secondes;
		}
		else{
			timerText.text = minutes + ":" + secondes;
			timerCollectionText.text = minutes + ":" + secondes;
		} 

		isTicking = false;
	}

	IEnumerator TurnTimer () {
		// If both values are already zero, the coroutine ends without waiting and without clearing
		// isTicking.
		if(minutes > 0 || secondes > 0){
			yield return new WaitForSeconds(1);

			secondes --;
			// For example, 1:00 drops to -1 seconds and wraps to 0:59, while 1:01 simply becomes
			// 1:00. At 0:01 the decrement reaches 0 with no minutes left, so the clock is reset
			// and the turn is ended.
			if(secondes <= 0){
				if(minutes == 0){
					ResetTurnTimer();
					EndOfTurnTimer();
				}
				else if(secondes < 0){
					secondes = 59;
					minutes --;
				}
			}

			if(secondes < 10){
				timerText.text = minutes + ":0" + secondes;
				timerCollectionText.text = minutes + ":0" + secondes;
				// The red colour marks the last nine seconds, from 0:09 down to 0:01.
				if(secondes > 0 && minutes == 0){
					timerText.color = Color.red;
					timerCollectionText.color = Color.red;
				}
			}
			else{
				timerText.text = minutes + ":" + secondes;
				timerCollectionText.text = minutes + ":" + secondes;
			} 

			isTicking = false;
		}
	}

	public void SetTurnTimer(int m, int s){
		if(!GameManager.gm.onlineGame) return;	// hors ligne, l'horloge continue
		minutes = m;
		secondes = s;
		// Update's online branch picks up this flag on its next frame.
		startTurnTimer = true;
	}

	public void ResetTurnTimer(){
		// Stops any pending tick. isTicking is cleared below, otherwise Update would never start
		// the timer again.
		StopAllCoroutines();

		timerText.color = originalColor;
		timerText.text = 0 + ":0" + 0;
		timerCollectionText.color = originalColor;
		timerCollectionText.text = 0 + ":0" + 0;
		startTurnTimer = false;
		isTicking = false;
	}

	public void EndOfTurnTimer(){

		// The player counts as ahead if their station id exceeds that of at least one player.
		// Comparing the player with itself never sets the flag.
		bool playerIsAhead = false;
		PlayerClass pclass = null;
		foreach(GameObject pl in PlayerManager.pmscript.players){
			pclass = pl.GetComponent<PlayerClass>();
			if(UIManager.uim.currentPlayer.GetComponent<PlayerClass>().idStationOccupied > pclass.idStationOccupied){
				playerIsAhead = true;
			}
		}

		// If the player is ahead of no one, this client is flagged as kicked. It hands the master
		// role to another player if it holds it, asks the others to replace its player with AI
		// when its id is positive, and leaves the room.
		if(!playerIsAhead){

			GameManager.gm.isKicked = true;
			
			if(PhotonNetwork.isMasterClient){
				// Picks the first entry in the player list that is not this client.
				for(int i=0;i<PhotonNetwork.playerList.Length;i++){
					if(PhotonNetwork.playerList[i] != PhotonNetwork.player){
						PhotonNetwork.SetMasterClient(PhotonNetwork.playerList[i]);
						break;
					}
				}
			}
			

			if(GameManager.gm.yourPlayerIdOnNetwork > 0)
				PlayerManager.pmscript.photonView.RPC("ChangePlayerWithIA", PhotonTargets.Others, GameManager.gm.yourPlayerIdOnNetwork);

			PhotonNetwork.LeaveRoom();
		}
		else{
			// When the player is ahead, the current station is closed as if the player had quit
			// it. The turn is then passed to the master client below.
			switch(UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().type){
				
				case StationClass.Stations.Echoppe:
					UIManager.uim.QuitEchoppe(null);
				break;
				
				case StationClass.Stations.Panorama:
					CameraNewControlsScript.ccs.HidePanorama(null);
				// Panorama returns here and skips the reset and the end-of-turn call below.
				return;
				
				case StationClass.Stations.Relais:
				
					if(UIManager.uim.saveRepasToggle)
						UIManager.uim.saveRepasToggle = null;
					
					// The savedRepas ids are sent to the other clients only when the game is
					// online and the list is not empty.
					int[] ids = new int[GameManager.gm.savedRepas.Count];
					for(int i=0;i<GameManager.gm.savedRepas.Count;i++){
						ids[i] = GameManager.gm.savedRepas[i].id;
					}
					
					if(GameManager.gm.onlineGame && ids.Length > 0){
						GameManager.gm.photonView.RPC("UpdateRepasCards", PhotonTargets.Others, ids);
					}
					
					UIManager.uim.StartCoroutine(CameraNewControlsScript.ccs.HideRelais());
					// Online, the Relais case resets the timer, sends end-of-turn to every client
					// rather than only the master, and returns.
					if(GameManager.gm.onlineGame){
						ResetTurnTimer();
						GameManager.gm.photonView.RPC("SendFinDeTourToPlayers", PhotonTargets.All);
						return;
					}

				break;
				
				case StationClass.Stations.Rencontre:
					UIManager.uim.QuitRencontre(null);
				break;
				
				case StationClass.Stations.Temple:
					//Aucune pièce donnée : une pièce part au temple, comme au toucher
					if(UIManager.uim.indexCoin == 0){
						UIManager.uim.StartCoroutine(UIManager.uim.LaunchPieceToTemple(GameObject.Find("CameraMenuTemple/Coffre/Pieces/Coin1")));
						PlayerManager.pmscript.AddCoinsToTemple(UIManager.uim.currentPlayer.GetComponent<PlayerClass>(), 1);
					}
					UIManager.uim.QuitTemple(null);
				break;
				
			}

			ResetTurnTimer();
			// Only the master client receives this end-of-turn call.
			GameManager.gm.photonView.RPC("SendFinDeTourToPlayers", PhotonTargets.MasterClient);
		}
	}

	public void SetPauseTimer(bool paused){
		// Update checks this flag only before starting a countdown step. A step that is already
		// waiting still runs.
		pause = paused;
	}
	
}
