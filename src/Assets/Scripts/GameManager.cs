using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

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

        // Le joueur arrive le dernier au relais de départ : il joue le premier et entre à l'échoppe 1
        GameObject joueur = PlayerManager.pmscript.players[0];
        StationClass depart = joueur.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>();
        GameObject dernier = depart.occupants[depart.occupants.Count - 1];
        depart.occupants[depart.occupants.IndexOf(joueur)] = dernier;
        depart.occupants[depart.occupants.Count - 1] = joueur;
        dernier.GetComponent<PlayerClass>().ordre = joueur.GetComponent<PlayerClass>().ordre;
        joueur.GetComponent<PlayerClass>().ordre = depart.occupants.Count;
        Vector3 position = dernier.transform.position;
        dernier.transform.position = joueur.transform.position;
        joueur.transform.position = position;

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
    public void CreateNewGameTest() {
        throw new System.NotImplementedException("issue 11");
    }

    public void JoinWaitingRoom() {
        throw new System.NotImplementedException("issue 11");
    }

    public void UpdateCardsDecks() {
        throw new System.NotImplementedException("issue 11");
    }

    [PunRPC]
    public void SendFinDeTourToPlayers() {
        throw new System.NotImplementedException("issue 11");
    }

    [PunRPC]
    public void SendFinDeTourIAonRelais() {
        throw new System.NotImplementedException("issue 11");
    }

    [PunRPC]
    public void SendFinDuGameToPlayers() {
        throw new System.NotImplementedException("issue 11");
    }

    [PunRPC]
    public void SendSetTimer() {
        throw new System.NotImplementedException("issue 11");
    }

    [PunRPC]
    public void RefreshFirstPlayerForAll() {
        throw new System.NotImplementedException("issue 11");
    }

    [PunRPC]
    public void UpdateRepasCards(int[] repasIds) {
        throw new System.NotImplementedException("issue 11");
    }
    #endregion
}
