using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using SmartLocalization;

public class GameManager : Photon.MonoBehaviour {

    public static GameManager gm;

    #region Partie
    public bool onlineGame;
    public bool offlineGame;
    public bool isTutorial;
    public bool isAidoToTokyo;
    public bool gameLaunched;
    public bool isGameOver;
    public bool isKicked;
    public int yourPlayerIdOnNetwork;
    public int minuteTimer = 1;             // Durée d'un tour en ligne
    public int secondeTimer = 30;
    public GameObject audioManager;
    #endregion

    #region Pioches
    public List<CardClass> souvenirs;
    public List<CardClass> repas;
    public List<CardClass> rencontres;
    public List<CardClass> sourcesChaudes;
    public List<CardClass> panoramas;       // Parties des trois panoramas
    public List<CardClass> accomplissements;
    public List<CardClass> selectedCards;   // Souvenirs piochés à l'échoppe
    public List<CardClass> savedRepas;      // Repas posés sur la table du relais
    #endregion

    #region Voyageurs
    public List<CharacterClass> allvoyageurs;
    public List<CharacterClass> voyageurs;  // Voyageurs encore disponibles
    public List<CharacterClass> memoryCharactersToSelect;
    #endregion

    void Awake() {
        gm = this;
        isTutorial = PlayerPrefs.GetInt("isTutorial") == 1;
    }

    #region Lancement de la partie
    // Partie solo : montre le panneau où l'on choisit les joueurs et les IA
    public void StartGame() {
        UIManager.uim.startgame_Panel.SetActive(true);
        UIManager.uim.startgame_Panel.transform.FindChild("Solo_Panel").gameObject.SetActive(true);
    }

    // Bouton "commencer" du panneau de départ
    public void LaunchGame() {
        Transform soloPanel = UIManager.uim.startgame_Panel.transform.FindChild("Solo_Panel");
        int howManyHumans = (int)soloPanel.FindChild("Joueur_Slider").GetComponent<Slider>().value;
        int howManyIA = 0;
        if (soloPanel.FindChild("JoueurIA_Slider").gameObject.activeSelf) {
            howManyIA = (int)soloPanel.FindChild("JoueurIA_Slider").GetComponent<Slider>().value;
        }
        isAidoToTokyo = soloPanel.FindChild("Sens_Toggle").GetComponent<Toggle>().isOn;

        MelangerLesPioches();
        PlayerManager.pmscript.CreerLesJoueurs(howManyHumans, howManyIA);
        LancerLIntroduction();
    }

    // Partie tutoriel : un joueur contre deux voyageurs IA, le guide l'accompagne jusqu'au premier relais
    public void StartTutorialGame() {
        MelangerLesPioches();
        PlayerManager.pmscript.CreerLesJoueurs(1, 2);
        LancerLIntroduction();
    }

    // Les médaillons de la carte, puis l'introduction de Saru
    private void LancerLIntroduction() {
        UIManager.uim.SetMedaillonMap();
        UIManager.uim.SetOrderMedaillon();

        UIManager.uim.CloseStartGamePanel();
        UIManager.uim.ShowIntroductionPanel();
    }

    // Après le travelling vers la journée, le premier joueur prend la main
    public IEnumerator WaitUntillaunchGame(float time) {
        yield return new WaitForSeconds(time);
        PlayerManager.pmscript.IndicateWhoIsFirst(PlayerManager.pmscript.WhoIsFirst(), false);
        CameraNewControlsScript.ccs.StartIAGame();
    }

    private void MelangerLesPioches() {
        souvenirs.Shuffle();
        repas.Shuffle();
        rencontres.Shuffle();
        sourcesChaudes.Shuffle();
        voyageurs.Clear();
        foreach (CharacterClass character in allvoyageurs) {
            if (character.nom != CharacterClass.CharacterName.Neutre) {
                voyageurs.Add(character);
            }
        }
    }
    #endregion

    #region Cartes
    // Prend la carte du dessus de la pioche (null si elle est vide)
    public CardClass PiocherUneCarteAuDessus(List<CardClass> deck) {
        if (deck.Count == 0) {
            return null;
        }
        CardClass card = deck[0];
        deck.RemoveAt(0);
        return card;
    }

    public void RemettreCarteEnDessousDeLaPioche(CardClass card, List<CardClass> deck) {
        deck.Add(card);
    }

    // Pose un repas de la pioche sur la table du relais
    public CardClass PiocherUnRepas(List<CardClass> deck) {
        CardClass repas = PiocherUneCarteAuDessus(deck);
        if (repas) {
            savedRepas.Add(repas);
        }
        return repas;
    }

    // Les repas restés sur la table sont défaussés
    public void ResetSavedRepas() {
        savedRepas.Clear();
    }
    #endregion

    #region Sons
    // Coupe l'ambiance des stations
    public void MuteAudioStationAmbiance() {
        foreach (GameObject station in PlateauManager.pm.stations) {
            station.GetComponent<StationClass>().StopAudioStation();
        }
    }

    // Relance l'ambiance générale du plateau
    public void StartAmbianceGeneraleSound() {
        AudioSource ambiance = audioManager.transform.FindChild("Ambiance").GetComponent<AudioSource>();
        if (!ambiance.isPlaying) {
            ambiance.Play();
        }
    }
    #endregion

    #region Réseau
    private bool creationDeRoom;            // Une fois connecté, ce client crée une room
    private bool rechercheDeRoom;           // ... ou rejoint une room ouverte

    // Partie en ligne : une room est créée dès que la connexion est faite
    public void CreateNewGameTest() {
        creationDeRoom = true;
        if (PhotonNetwork.insideLobby) {
            OnJoinedLobby();
        }
    }

    // Rejoindre une partie : une room ouverte dès que la connexion est faite
    public void JoinWaitingRoom() {
        rechercheDeRoom = true;
        UIManager.uim.startgame_Panel.transform.FindChild("JoiningRoom_Panel/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("SmartLocalization.Online.Joining");
        if (PhotonNetwork.insideLobby) {
            OnJoinedLobby();
        }
    }

    void OnJoinedLobby() {
        PhotonNetwork.playerName = PlayerPrefs.GetString("PlayerName", "Player");
        if (creationDeRoom) {
            creationDeRoom = false;
            PhotonNetwork.CreateRoom(null, new RoomOptions() { maxPlayers = 5 }, TypedLobby.Default);
        } else if (rechercheDeRoom) {
            rechercheDeRoom = false;
            PhotonNetwork.JoinRandomRoom();
        }
    }

    void OnJoinedRoom() {
        SetWaitingRoom();
    }

    void OnPhotonPlayerConnected(PhotonPlayer newPlayer) {
        if (!gameLaunched) {
            SetWaitingRoom();
        }
    }

    // Aucune room ouverte
    void OnPhotonRandomJoinFailed(object[] codeAndMsg) {
        UIManager.uim.startgame_Panel.transform.FindChild("JoiningRoom_Panel/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("SmartLocalization.Online.NoRoom");
    }

    // Le joueur expulsé a quitté la room
    void OnLeftRoom() {
        if (isKicked) {
            UIManager.uim.kick_Panel.SetActive(true);
            UIManager.uim.kick_Panel.transform.FindChild("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("SmartLocalization.Online.Kicked");
        }
    }

    // Salle d'attente : la room, ses joueurs ; seul le maître de la room lance la partie
    public void SetWaitingRoom() {
        Transform waitingRoom = UIManager.uim.startgame_Panel.transform.FindChild("WaitingRoom_Panel");
        UIManager.uim.startgame_Panel.transform.FindChild("JoiningRoom_Panel").gameObject.SetActive(false);
        waitingRoom.gameObject.SetActive(true);
        string noms = "";
        foreach (PhotonPlayer p in PhotonNetwork.playerList) {
            noms += (noms == "" ? "" : ", ") + p.NickName;
        }
        waitingRoom.FindChild("Room_Text").GetComponent<Text>().text = PhotonNetwork.room.name;
        waitingRoom.FindChild("Players_Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("SmartLocalization.Online.Players") + PhotonNetwork.room.playerCount + "/" + PhotonNetwork.room.maxPlayers + " (" + noms + ")";
        waitingRoom.FindChild("Start_Button").gameObject.SetActive(PhotonNetwork.isMasterClient);
    }

    // Bouton "commencer" de la salle d'attente (avec UIManager.CloseStartGamePanel) : les clients de la room
    // sont les joueurs humains, chaque place que personne n'occupe est jouée par un voyageur IA
    public void LaunchOnlineGame() {
        Transform waitingRoom = UIManager.uim.startgame_Panel.transform.FindChild("WaitingRoom_Panel");
        PhotonPlayer[] clients = PhotonNetwork.playerList;
        int places = Mathf.Max(clients.Length, (int)waitingRoom.FindChild("Places_Slider").GetComponent<Slider>().value);
        PhotonNetwork.room.open = false;

        MelangerLesPioches();
        PlayerManager.pmscript.CreerLesJoueurs(places, 0);
        for (int i = 0; i < places; i++) {
            PlayerClass pc = PlayerManager.pmscript.players[i].GetComponent<PlayerClass>();
            if (i < clients.Length) {
                pc.online_id = clients[i].ID;
                if (clients[i].isLocal) {
                    yourPlayerIdOnNetwork = pc.id;
                }
            } else {
                PlayerManager.pmscript.ChangePlayerWithIA(pc.id);
            }
        }
        LancerLIntroduction();
    }

    // Choix du voyageur en ligne : deux voyageurs tirés pour le joueur de ce client
    public void ProposerVoyageursOnline() {
        foreach (GameObject player in PlayerManager.pmscript.players) {
            if (player.GetComponent<PlayerClass>().id == yourPlayerIdOnNetwork) {
                UIManager.uim.currentPlayerVoyageurSelection = player;
            }
        }
        CharacterClass gauche = PlayerManager.pmscript.RandomCharacter();
        voyageurs.Remove(gauche);
        CharacterClass droite = PlayerManager.pmscript.RandomCharacter();
        voyageurs.Add(gauche);
        UIManager.uim.SetVoyageurPanel_Online("" + gauche.nom, "" + droite.nom);
    }

    // Ce client joue ce voyageur (ou déplace le voyageur neutre)
    public bool IsMyPlayer(PlayerClass pc) {
        return pc.id == yourPlayerIdOnNetwork || (pc.isNeutre && pc.online_id == yourPlayerIdOnNetwork);
    }

    // Le minuteur du tour repart si ce client joue le voyageur, sinon il s'arrête
    private void RelancerMinuteur(GameObject player) {
        TimerScript.tm.ResetTurnTimer();
        if (!isGameOver && IsMyPlayer(player.GetComponent<PlayerClass>())) {
            TimerScript.tm.SetTurnTimer(minuteTimer, secondeTimer);
        }
    }

    // Après l'échoppe : la pioche des souvenirs, dans son ordre, pour les autres joueurs
    public void UpdateCardsDecks() {
        photonView.RPC("UpdateSouvenirsCards", PhotonTargets.Others, Ids(souvenirs));
    }

    private int[] Ids(List<CardClass> cards) {
        int[] ids = new int[cards.Count];
        for (int i = 0; i < cards.Count; i++) {
            ids[i] = cards[i].id;
        }
        return ids;
    }

    // Les cartes de ces ids, prises dans les pioches données
    private List<CardClass> CartesParIds(int[] ids, params List<CardClass>[] decks) {
        List<CardClass> cards = new List<CardClass>();
        foreach (int id in ids) {
            foreach (List<CardClass> deck in decks) {
                CardClass card = deck.Find(c => c.id == id);
                if (card) {
                    cards.Add(card);
                    break;
                }
            }
        }
        return cards;
    }

    [PunRPC]
    public void UpdateSouvenirsCards(int[] souvenirIds) {
        List<CardClass> deck = CartesParIds(souvenirIds, souvenirs);
        souvenirs.Clear();
        souvenirs.AddRange(deck);
    }

    // Fin du tour d'un joueur. Au relais, en ligne, le tour de ce client passe ici (la scène du relais ne le
    // passe pas) ; sinon il est déjà passé, et le minuteur repart pour celui qui joue maintenant
    [PunRPC]
    public void SendFinDeTourToPlayers() {
        PlayerClass pc = UIManager.uim.currentPlayer.GetComponent<PlayerClass>();
        bool finDeMonTourAuRelais = PlayerManager.pmscript.isNewTurn && IsMyPlayer(pc) && pc.stationActuelle.GetComponent<StationClass>().type == StationClass.Stations.Relais;
        PlayerManager.pmscript.isNewTurn = false;
        if (isGameOver) {
            return;
        }
        if (finDeMonTourAuRelais) {
            UIManager.uim.CloseActionPanel();
        } else {
            RelancerMinuteur(PlayerManager.pmscript.WhoIsFirst());
        }
    }

    // Une IA a rempli le relais : la journée suivante commence
    [PunRPC]
    public void SendFinDeTourIAonRelais() {
        PlateauManager.pm.SetStationsJourney();
        CameraNewControlsScript.ccs.MoveToPathJourney(PlayerManager.pmscript.idJourney);
    }

    // Le maître a fini la partie : le classement, et le score de ce client part au serveur
    [PunRPC]
    public void SendFinDuGameToPlayers() {
        isGameOver = true;
        UIManager.uim.ResetToggles();
        PlayerManager.pmscript.ResultatTemple();
        PlayerManager.pmscript.DistributionDesAccomplissements();
        PlayerManager.pmscript.ClassementFinal();
        int yourScore = 0;
        foreach (GameObject player in PlayerManager.pmscript.players) {
            if (player.GetComponent<PlayerClass>().id == yourPlayerIdOnNetwork) {
                yourScore = player.GetComponent<PlayerClass>().pointDeVictoire;
                GooglePlayFonctionnalitesScript.gpf.UpdateAventurierAchievement();
            }
        }
        DatabaseServerAPI.api.GetAndSendScoreToDB(yourScore);
    }

    // Le tour passe : le minuteur repart pour le joueur qui a la main
    [PunRPC]
    public void SendSetTimer() {
        RelancerMinuteur(UIManager.uim.currentPlayer);
    }

    [PunRPC]
    public void RefreshFirstPlayerForAll() {
        PlayerManager.pmscript.IndicateWhoIsFirst(PlayerManager.pmscript.WhoIsFirst(), false);
    }

    // Les repas restés sur la table du relais
    [PunRPC]
    public void UpdateRepasCards(int[] repasIds) {
        List<CardClass> table = CartesParIds(repasIds, savedRepas, repas);
        foreach (CardClass card in table) {
            repas.Remove(card);
        }
        savedRepas.Clear();
        savedRepas.AddRange(table);
    }
    #endregion
}
