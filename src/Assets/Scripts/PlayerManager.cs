/*
 * Keeps the travellers' GameObjects and runs everything that happens to them. It creates the
 * players at the start relay, decides who plays next, moves the current traveller under the board
 * rules, and scores coins, temple offerings, souvenir sets, panoramas, end-of-game achievements
 * and the final ranking. Turn order rests on two PlayerClass fields, idStationOccupied and ordre,
 * which CreerLesJoueurs and DeplacerJoueurSurStation keep in step with each StationClass.occupants
 * list. A move hands off to the coroutine MarcherVersStation, which lets an IA play its station
 * effect and end its turn on arrival. The PunRPC methods replay on this client what other clients
 * send, finding players by id through FindPlayer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerManager : Photon.MonoBehaviour {

    /// <summary>
    /// Set in Awake; other scripts reach the manager only through this static field, so it stays
    /// null until Awake has run.
    /// </summary>
    public static PlayerManager pmscript;

    /// <summary>
    /// Travellers in play, in id order, with the neutral traveller included in a two-player game;
    /// index i holds Player(i+1) because CreerLesJoueurs adds them in ascending order and only
    /// drops the trailing slots.
    /// </summary>
    public List<GameObject> players;
    public int howManyPlayers;              // Joueurs humains et IA (sans le voyageur neutre)
    public int howManyIAPlayers;
    /// <summary>
    /// Current day, starting at 1; DeplacerJoueurSurStation raises it whenever the last traveller
    /// fills a relay that is not endRelais.
    /// </summary>
    public int idJourney = 1;
    public bool isNewTurn;
    public GameObject endRelais;            // Dernier relais de la route
    public string[] pseudosplayers = new string[6];
    public List<GameObject> resultats;      // Classement final

    void Awake() {
        pmscript = this;
    }

    #region Création des joueurs
    // Crée les joueurs de la partie au relais de départ (un voyageur neutre s'ajoute à 2 joueurs)
    public void CreerLesJoueurs(int howManyHumans, int howManyIA) {
        howManyPlayers = howManyHumans + howManyIA;
        howManyIAPlayers = howManyIA;
        // With two players a third traveller, the neutral one, is set up; otherwise there is one
        // traveller per player. Example: 2 humans and 0 IA give 3 travellers, and Player3 becomes
        // neutral.
        int howManyTravellers = howManyPlayers == 2 ? 3 : howManyPlayers;

        // Le plateau dépend du nombre de joueurs et du sens de la route
        PlateauManager.pm.SetPlateau();

        // The direction chosen in GameManager picks which pair of relays starts and ends the road;
        // endRelais is kept for the end-of-game checks in DeplacerJoueurSurStation and
        // MarcherVersStation.
        GameObject startRelais = GameManager.gm.isAidoToTokyo ? PlateauManager.pm.startRelais_AidoTokyo : PlateauManager.pm.startRelais;
        endRelais = GameManager.gm.isAidoToTokyo ? PlateauManager.pm.endRelais_AidoTokyo : PlateauManager.pm.endRelais;

        players.Clear();
        // The five scene objects Player1 to Player5 are visited by name; those beyond the
        // traveller count are switched off and left out of players.
        for (int i = 0; i < 5; i++) {
            GameObject player = GameObject.Find("Player" + (i + 1));
            if (i >= howManyTravellers) {
                player.SetActive(false);
                continue;
            }
            player.SetActive(true);
            PlayerClass pc = player.GetComponent<PlayerClass>();
            // Slots fill in order: humans first, then IA, then the neutral traveller. Example with
            // 1 human and 1 IA: Player1 human, Player2 IA, Player3 neutral; with 1 human and 2 IA
            // nobody is neutral.
            pc.id = i + 1;
            pc.isIA = i >= howManyHumans && i < howManyPlayers;
            pc.isNeutre = i >= howManyPlayers;
            // Everyone starts on the same relay, so idStationOccupied is equal for all and only
            // the queue order below decides who plays first.
            pc.stationActuelle = startRelais;
            pc.idStationOccupied = startRelais.GetComponent<StationClass>().id;
            players.Add(player);
        }

        // La file d'attente au relais de départ est tirée au hasard
        List<GameObject> file = new List<GameObject>(players);
        // The shuffle works on a copy, so players keeps its id order while the queue gets a random
        // one.
        file.Shuffle();
        if (GameManager.gm.isTutorial) {
            // Au tutoriel, le joueur est le dernier de la file : il joue le premier et entre à l'échoppe 1
            file.Remove(players[0]);
            file.Add(players[0]);
        }
        StationClass depart = startRelais.GetComponent<StationClass>();
        // Cleared before refilling so occupants from an earlier game do not stay on the start
        // relay; each traveller's ordre is its 1-based place in the queue, and its position steps
        // back along z accordingly.
        depart.occupants.Clear();
        foreach (GameObject player in file) {
            depart.occupants.Add(player);
            player.GetComponent<PlayerClass>().ordre = depart.occupants.Count;
            player.transform.position = PositionSurStation(startRelais, depart.occupants.Count);
        }

        // Only the neutral traveller receives a character here, looked up by the enum name as a
        // string.
        foreach (GameObject player in players) {
            if (player.GetComponent<PlayerClass>().isNeutre) {
                ChoseCharacterPlayer(player.GetComponent<PlayerClass>(), "" + CharacterClass.CharacterName.Neutre);
            }
        }
    }
    #endregion

    #region Choix des voyageurs
    /// <summary>
    /// Picks from voyageurs, the pool of characters still free, without removing the pick; callers
    /// such as ChangePlayerWithIA remove it themselves. Random.Range with ints excludes the upper
    /// bound, so every index from 0 to Count-1 can come out.
    /// </summary>
    public CharacterClass RandomCharacter() {
        return GameManager.gm.voyageurs[Random.Range(0, GameManager.gm.voyageurs.Count)];
    }

    /// <summary>
    /// Searches the full roster, not the free pool; returns the first character with that name, or
    /// null.
    /// </summary>
    public CharacterClass FindCharacter(CharacterClass.CharacterName name) {
        foreach (CharacterClass character in GameManager.gm.allvoyageurs) {
            if (character.nom == name) {
                return character;
            }
        }
        return null;
    }

    // Le joueur prend le voyageur et ses pièces de départ
    public void ChoseCharacterPlayer(PlayerClass player, string characterName) {
        // Matches on the enum name as text, which is why callers pass "" + nom. The character's
        // starting pieces overwrite the player's current coins; if no name matches, the player is
        // left unchanged.
        foreach (CharacterClass character in GameManager.gm.allvoyageurs) {
            if (character.nom.ToString() == characterName) {
                player.personnage = character;
                player.piece = character.pieces;
            }
        }
    }

    /// <summary>
    /// Returns true for an empty players list, and false as soon as one traveller still has no
    /// personnage.
    /// </summary>
    public bool AllPlayersHaveCharacter() {
        foreach (GameObject player in players) {
            if (player.GetComponent<PlayerClass>().personnage == null) {
                return false;
            }
        }
        return true;
    }
    #endregion

    #region Ordre du tour
    // Le voyageur le plus en arrière joue ; sur une même station, le dernier arrivé
    public GameObject WhoIsFirst() {
        // Includes the neutral traveller, so in a two-player game it takes turns like the others.
        return LePlusEnArriere(true);
    }

    // Le premier des deux joueurs (sans le voyageur neutre) : c'est lui qui déplace le neutre
    public GameObject WhoIsFirstTwoPlayers() {
        return LePlusEnArriere(false);
    }

    /// <summary>
    /// The traveller on the lowest station id wins; on the same station, the larger ordre (the
    /// later arrival) wins. Example: A on station 4 with ordre 1, B on station 4 with ordre 2, C on
    /// station 6: B plays. Returns null when no traveller qualifies.
    /// </summary>
    private GameObject LePlusEnArriere(bool avecNeutre) {
        GameObject premier = null;
        foreach (GameObject player in players) {
            PlayerClass pc = player.GetComponent<PlayerClass>();
            if (pc.isNeutre && !avecNeutre) {
                continue;
            }
            if (!premier) {
                premier = player;
                continue;
            }
            PlayerClass pcPremier = premier.GetComponent<PlayerClass>();
            if (pc.idStationOccupied < pcPremier.idStationOccupied
                || (pc.idStationOccupied == pcPremier.idStationOccupied && pc.ordre > pcPremier.ordre)) {
                premier = player;
            }
        }
        return premier;
    }

    // Donne la main au joueur
    public void IndicateWhoIsFirst(GameObject player, bool silencieux) {
        UIManager.uim.currentPlayer = player;
        PlayerClass pc = player.GetComponent<PlayerClass>();
        if (pc.isNeutre) {
            // En ligne, celui qui le déplace : le premier des deux joueurs, ou le joueur du maître à la place d'une IA
            PlayerClass premier = WhoIsFirstTwoPlayers().GetComponent<PlayerClass>();
            // GameManager.IsMyPlayer compares the neutral's online_id with yourPlayerIdOnNetwork,
            // so this picks which client moves it: the master's own player when the leading player
            // is an IA, otherwise the leading player's id.
            pc.online_id = premier.isIA && PhotonNetwork.isMasterClient ? GameManager.gm.yourPlayerIdOnNetwork : premier.id;
        }

        // silencieux only skips the turn banner, which shows for non-IA travellers only; the
        // camera and the players' infos refresh in every case.
        if (!silencieux) {
            UIManager.uim.yourTurn_feedback.SetActive(!pc.isIA);
            UIManager.uim.yourTurn_feedback.transform.FindChild("Image/Text").GetComponent<UnityEngine.UI.Text>().text = "" + pc.personnage.nom;
        }

        CameraNewControlsScript.ccs.CenterCameraOnPlayer(player);
        UIManager.uim.RefreshPlayersInfos();
    }
    #endregion

    #region Déplacement
    // Déplace le joueur courant sur la station si les règles le permettent
    public bool DeplacerJoueurSurStation(GameObject station) {
        // Always moves UIManager.currentPlayer, so the online RPC works only if every client
        // agrees on who has the turn.
        GameObject player = UIManager.uim.currentPlayer;
        PlayerClass pc = player.GetComponent<PlayerClass>();
        StationClass cible = station.GetComponent<StationClass>();
        StationClass depart = pc.stationActuelle.GetComponent<StationClass>();

        // A refused move returns false before anything changes: no medallion, occupant list or
        // position is touched.
        if (!StationAccessible(pc, depart, cible)) {
            return false;
        }

        UIManager.uim.LeaveMedaillonOnMap(depart, idJourney, player);
        // The traveller leaves the old station's occupants before joining the new one; ordre is
        // the count after joining, so it is the 1-based arrival order used for turn order and
        // placement.
        depart.occupants.Remove(player);

        cible.occupants.Add(player);
        pc.ordre = cible.occupants.Count;
        pc.stationActuelle = station;
        pc.idStationOccupied = cible.id;
        // True only when this arrival fills a relay. Example: a relay with 3 emplacements sets it
        // for the third traveller to arrive.
        pc.isLastArrived = cible.type == StationClass.Stations.Relais && cible.occupants.Count == cible.emplacements;
        UIManager.uim.MoveMedaillonOnMap(cible, idJourney, player);

        // Tous les voyageurs sont au relais : fin de la partie ou nouvelle journée
        if (pc.isLastArrived) {
            // Filling the final relay ends the game; filling any other relay starts the next day
            // and flags the camera as between days, which MarcherVersStation reads to hold back
            // the IA's end of turn.
            if (station == endRelais) {
                GameManager.gm.isGameOver = true;
            } else {
                idJourney++;
                CameraNewControlsScript.ccs.isOnCinematic = true;
                CameraNewControlsScript.ccs.isBetweenJourney = true;
            }
        }

        // isMoving stays true until MarcherVersStation reaches the destination; ChangePlayerWithIA
        // checks it before starting an IA move.
        pc.isMoving = true;
        StartCoroutine(MarcherVersStation(player, PositionSurStation(station, pc.ordre)));

        // The station's action runs here only for non-IA travellers, for the neutral one only at a
        // relay, and online only on the client that plays the traveller or for the neutral; IA
        // effects run at the end of MarcherVersStation instead.
        if (!pc.isIA && (!pc.isNeutre || cible.type == StationClass.Stations.Relais)
            && (!GameManager.gm.onlineGame || pc.id == GameManager.gm.yourPlayerIdOnNetwork || pc.isNeutre)) {
            cible.ExecuterActionStation(player);
        }
        return true;
    }

    private bool StationAccessible(PlayerClass pc, StationClass depart, StationClass cible) {
        // Moves go forward only, onto a station with a free place, and no further than the next
        // relay, which itself may be reached. Example: from station 5 with the next relay at 9,
        // stations 6 to 9 are allowed and 10 is refused.
        if (cible.id <= depart.id || cible.occupants.Count >= cible.emplacements || cible.id > ProchainRelais(depart.id)) {
            return false;
        }
        // The neutral traveller skips the coin and panorama rules below.
        if (pc.isNeutre) {
            return true;
        }
        // A shop or temple needs at least one coin.
        if ((cible.type == StationClass.Stations.Echoppe || cible.type == StationClass.Stations.Temple) && pc.piece == 0) {
            return false;
        }
        // A panorama is closed to a traveller who already holds all of its parts (3, 4 or 5); the
        // station is matched by its nom text.
        if (cible.type == StationClass.Stations.Panorama
            && ((cible.nom == "Panorama Riziere" && pc.niveauPanoramaRiziere == 3)
                || (cible.nom == "Panorama Montagne" && pc.niveauPanoramaMontagne == 4)
                || (cible.nom == "Panorama Mer" && pc.niveauPanoramaMer == 5))) {
            return false;
        }
        return true;
    }

    // Id du prochain relais après la station
    private int ProchainRelais(int id) {
        // Smallest relay id above the given one; int.MaxValue when none is left, which puts no
        // upper limit on the move.
        int prochain = int.MaxValue;
        foreach (GameObject station in PlateauManager.pm.stations) {
            StationClass sc = station.GetComponent<StationClass>();
            if (sc.type == StationClass.Stations.Relais && sc.id > id && sc.id < prochain) {
                prochain = sc.id;
            }
        }
        return prochain;
    }

    // Place du voyageur sur la station selon son ordre d'arrivée
    private Vector3 PositionSurStation(GameObject station, int ordre) {
        // Each later arrival stands half a unit further back on z. Example: ordre 1 stands on the
        // station, ordre 3 at z - 1.0.
        return station.transform.position + new Vector3(0f, 0f, -0.5f * (ordre - 1));
    }

    // Le voyageur marche jusqu'à la station, puis l'IA joue l'effet et passe la main
    private IEnumerator MarcherVersStation(GameObject player, Vector3 destination) {
        PlayerClass pc = player.GetComponent<PlayerClass>();
        NavMeshAgent agent = player.GetComponent<NavMeshAgent>();
        if (agent && agent.enabled) {
            agent.SetDestination(destination);
            while (Vector3.Distance(player.transform.position, destination) > 0.1f) {
                yield return null;
            }
        }
        player.transform.position = destination;
        pc.isMoving = false;

        if (pc.isIA) {
            // Aux relais du milieu, Hiroshige et Chuubei reçoivent leur carte
            StationClass station = pc.stationActuelle.GetComponent<StationClass>();
            if (station.type == StationClass.Stations.Relais && pc.stationActuelle != endRelais
                && (pc.personnage.nom == CharacterClass.CharacterName.Hiroshige || pc.personnage.nom == CharacterClass.CharacterName.Chuubei)) {
                pc.personnage.PouvoirCallMethod(pc);
            }
            IAScript ia = player.GetComponent<IAScript>();
            ia.LancerEffetStationUneFoisArriver();
            // Between days the cinematic is running, so the IA ends its turn here only when the
            // game is over or no cinematic is under way.
            if (GameManager.gm.isGameOver || !CameraNewControlsScript.ccs.isOnCinematic) {
                ia.FinDuTourIA();
            }
        } else if (pc.isNeutre) {
            UIManager.uim.CloseActionPanel();
            CameraNewControlsScript.ccs.isInStationEffect = false;
        }
    }
    #endregion

    #region Pièces, temple et souvenirs
    public void AddCoins(PlayerClass player, int howmany) {
        // howmany is added as given, and the notification shows that same amount.
        player.piece += howmany;
        UIManager.uim.RefreshPlayersInfos();
        UIManager.uim.StartCoroutine(UIManager.uim.ShowNotificationCoinPoint(howmany));
    }

    public void AddVictoryPoints(PlayerClass player, int howmany) {
        player.pointDeVictoire += howmany;
        UIManager.uim.RefreshPlayersInfos();
        UIManager.uim.StartCoroutine(UIManager.uim.ShowNotificationVictoryPoint(howmany));
    }

    // Offrande au temple : 1 point par pièce donnée
    public void AddCoinsToTemple(PlayerClass player, int howmany) {
        // Each coin offered moves from piece to offrandeTemple and scores one point at once.
        // Example: offering 3 lowers piece by 3, raises offrandeTemple by 3 and adds 3 points.
        player.piece -= howmany;
        player.offrandeTemple += howmany;
        AddVictoryPoints(player, howmany);
        UIManager.uim.CreateTempleNotification(player, howmany);
    }

    // Le n-ième ensemble (à partir de 1) de souvenirs de familles différentes du joueur, dans l'ordre des achats (vide au-delà du dernier)
    public List<CardClass> FindASouvenirSet(PlayerClass player, int index) {
        // Each souvenir, in collection order, joins the first set that lacks its echoppeFamille,
        // or opens a new set. Example with families A, B, A, C, A: set 1 is A, B, C; set 2 is A;
        // set 3 is A. index counts from 1, and an index past the last set gives an empty list.
        List<List<CardClass>> ensembles = new List<List<CardClass>>();
        foreach (CardClass card in player.collection) {
            if (card.categorie != CardClass.Categories.Souvenir) {
                continue;
            }
            List<CardClass> ensemble = null;
            foreach (List<CardClass> e in ensembles) {
                if (!e.Exists(c => c.echoppeFamille == card.echoppeFamille)) {
                    ensemble = e;
                    break;
                }
            }
            if (ensemble == null) {
                ensemble = new List<CardClass>();
                ensembles.Add(ensemble);
            }
            ensemble.Add(card);
        }
        return index <= ensembles.Count ? ensembles[index - 1] : new List<CardClass>();
    }
    #endregion

    #region Panoramas
    // Le joueur prend la partie suivante du panorama : k points pour la partie k, et l'accomplissement s'il le finit le premier
    public void PrendrePartiePanorama(PlayerClass player, CardClass.Panoramas panorama) {
        int partie = 0;
        int parties = 0;
        CardClass.Accomplissements accomplissement = CardClass.Accomplissements.Aucun;
        switch (panorama) {
            case CardClass.Panoramas.Riziere:
                // The level rises first, so partie is the number of the part just taken and also
                // its point value.
                partie = ++player.niveauPanoramaRiziere;
                parties = 3;
                accomplissement = CardClass.Accomplissements.PanoramaRiziere;
                break;
            case CardClass.Panoramas.Montagne:
                partie = ++player.niveauPanoramaMontagne;
                parties = 4;
                accomplissement = CardClass.Accomplissements.PanoramaMontagne;
                break;
            case CardClass.Panoramas.Mer:
                partie = ++player.niveauPanoramaMer;
                parties = 5;
                accomplissement = CardClass.Accomplissements.PanoramaMer;
                break;
        }

        // Every panorama card of that panorama whose pointDeVictoire equals the part number is
        // added to the collection.
        foreach (CardClass card in GameManager.gm.panoramas) {
            if (card.panorama == panorama && card.pointDeVictoire == partie) {
                player.collection.Add(card);
                UIManager.uim.CreateCardNotification(player, card);
            }
        }
        AddVictoryPoints(player, partie);

        // Le premier à finir ce panorama prend sa carte accomplissement
        if (partie == parties) {
            foreach (CardClass card in GameManager.gm.accomplissements) {
                if (card.accomplissement == accomplissement) {
                    GameManager.gm.accomplissements.Remove(card);
                    player.collection.Add(card);
                    AddVictoryPoints(player, card.pointDeVictoire);
                    break;
                }
            }
        }
    }
    #endregion

    #region Fin de partie et classements
    // Bonus de fin de partie : des points gagnés, comptés à part pour le classement final
    public void AddBonusPoints(PlayerClass player, int howmany) {
        // Bonus points count in the total score and are also kept apart in bonusFinDePartie, which
        // the final ranking shows.
        player.bonusFinDePartie += howmany;
        AddVictoryPoints(player, howmany);
    }

    // Offrandes au temple : 10, 7 et 4 points aux trois plus grands donateurs, 2 aux autres donateurs
    // (à égalité, la même place ; le donateur suivant prend la place suivante)
    public void ResultatTemple() {
        // Tied offerings share a place and the next smaller offering takes the next place. Example
        // with 5, 5, 3, 1, 0: both 5s get 10, 3 gets 7, 1 gets 4, and the loop stops at the first
        // zero, which works because ClassementTemple sorts in descending order.
        int[] bonus = { 10, 7, 4 };
        int place = -1;
        int offrandePrecedente = -1;
        foreach (GameObject player in ClassementTemple()) {
            PlayerClass pc = player.GetComponent<PlayerClass>();
            if (pc.offrandeTemple <= 0) {
                break;
            }
            if (pc.offrandeTemple != offrandePrecedente) {
                place++;
                offrandePrecedente = pc.offrandeTemple;
            }
            AddBonusPoints(pc, place < bonus.Length ? bonus[place] : 2);
        }
    }

    // Les accomplissements de fin de partie : 3 points à chacun des premiers (ex aequo compris), puis Mitsukuni
    public void DistributionDesAccomplissements() {
        // Refreshes the card counters before they are compared; howmanyCoinRepas is not recomputed
        // there and is read as it stands. Mitsukuni's power runs after the four achievements have
        // been handed out.
        RefreshHowManyCardTypeForPlayers();
        DonnerAccomplissement(CardClass.Accomplissements.Gourmet, ClassementRelais(), delegate (PlayerClass pc) { return pc.howmanyCoinRepas; });
        DonnerAccomplissement(CardClass.Accomplissements.Chatterbox, ClassementRencontre(), delegate (PlayerClass pc) { return pc.howmanyRencontres; });
        DonnerAccomplissement(CardClass.Accomplissements.Collector, ClassementShop(), delegate (PlayerClass pc) { return pc.howmanySouvenirs; });
        DonnerAccomplissement(CardClass.Accomplissements.Bather, ClassementSourceChaude(), delegate (PlayerClass pc) { return pc.howmanySourcesChaudes; });

        foreach (GameObject player in players) {
            PlayerClass pc = player.GetComponent<PlayerClass>();
            if (pc.personnage.nom == CharacterClass.CharacterName.Mitsukuni) {
                pc.personnage.PouvoirCallMethod(pc);
            }
        }
    }

    // La carte accomplissement rejoint la collection de chaque premier du classement ; personne ne la prend avec 0
    private void DonnerAccomplissement(CardClass.Accomplissements accomplissement, List<GameObject> classement, System.Func<PlayerClass, int> compteur) {
        // Takes the last matching card left in the deck; if there is none, or nobody is ranked,
        // nothing happens.
        CardClass carte = null;
        foreach (CardClass card in GameManager.gm.accomplissements) {
            if (card.accomplissement == accomplissement) {
                carte = card;
            }
        }
        if (!carte || classement.Count == 0) {
            return;
        }
        int meilleur = compteur(classement[0].GetComponent<PlayerClass>());
        // When even the leader's counter is 0 or less, nobody receives the card.
        if (meilleur <= 0) {
            return;
        }
        // The card leaves the deck once, but every player tied with the leader gets it and its
        // points. Example: counters 4, 4, 2 give the card to both players with 4.
        GameManager.gm.accomplissements.Remove(carte);
        foreach (GameObject player in classement) {
            PlayerClass pc = player.GetComponent<PlayerClass>();
            if (compteur(pc) == meilleur) {
                pc.collection.Add(carte);
                AddBonusPoints(pc, carte.pointDeVictoire);
            }
        }
    }

    public int HowManyAccomplissements(PlayerClass player) {
        int howmany = 0;
        foreach (CardClass card in player.collection) {
            if (card.categorie == CardClass.Categories.Accomplissement) {
                howmany++;
            }
        }
        return howmany;
    }

    // Classement final (sans le voyageur neutre) : les points, puis les accomplissements ; montré dans classement_Panel
    public void ClassementFinal() {
        // resultats ends up sorted by points, with achievements breaking ties, and leaves out the
        // neutral traveller.
        resultats.Clear();
        resultats.AddRange(ClassementPointsDeVictoire());

        Transform fond = UIManager.uim.classement_Panel.transform.FindChild("Background_Image");
        int rang = 0;
        for (int i = 0; i < 5; i++) {
            // Row panels are filled in ranking order, not by player id; rows past the number of
            // results are hidden, and the portrait script keeps the player's id.
            Transform ligne = fond.FindChild("Player" + (i + 1) + "_Panel");
            ligne.gameObject.SetActive(i < resultats.Count);
            if (i >= resultats.Count) {
                continue;
            }
            PlayerClass pc = resultats[i].GetComponent<PlayerClass>();
            // Equal values share a rank and the next value skips ahead. Example: values 420, 420,
            // 380 give ranks 1, 1, 3.
            if (i == 0 || ValeurClassementFinal(pc) != ValeurClassementFinal(resultats[i - 1].GetComponent<PlayerClass>())) {
                rang = i + 1;
            }
            ligne.FindChild("Rang/Text").GetComponent<UnityEngine.UI.Text>().text = "" + rang;
            ligne.FindChild("Medaillon").GetComponent<UnityEngine.UI.Image>().sprite = pc.personnage.portrait;
            ligne.FindChild("Couleur").GetComponent<UnityEngine.UI.Image>().color = pc.couleur;
            ligne.FindChild("Nom_Text").GetComponent<UnityEngine.UI.Text>().text = "" + pc.personnage.nom;
            ligne.FindChild("Points/Text").GetComponent<UnityEngine.UI.Text>().text = "" + pc.pointDeVictoire;
            ligne.FindChild("Bonus/Text").GetComponent<UnityEngine.UI.Text>().text = "+" + pc.bonusFinDePartie;
            ligne.FindChild("Accomplissements/Text").GetComponent<UnityEngine.UI.Text>().text = "" + HowManyAccomplissements(pc);
            ligne.GetComponent<PortraitClassementScript>().id = pc.id;
        }

        UIManager.uim.classement_Panel.SetActive(true);
    }

    // Les points d'abord, les accomplissements départagent (7 cartes au plus)
    private int ValeurClassementFinal(PlayerClass pc) {
        // With at most 7 achievements, one point always outweighs any achievement count. Example:
        // 42 points and 2 achievements give 422, which beats 42 points and 1 achievement at 421.
        return pc.pointDeVictoire * 10 + HowManyAccomplissements(pc);
    }

    // Compte, dans la collection de chaque joueur, les souvenirs, les rencontres et les sources chaudes
    public void RefreshHowManyCardTypeForPlayers() {
        foreach (GameObject player in players) {
            PlayerClass pc = player.GetComponent<PlayerClass>();
            // Only these three counters are reset and recounted; other counters on PlayerClass are
            // left as they are.
            pc.howmanySouvenirs = 0;
            pc.howmanyRencontres = 0;
            pc.howmanySourcesChaudes = 0;
            foreach (CardClass card in pc.collection) {
                if (card.categorie == CardClass.Categories.Souvenir) {
                    pc.howmanySouvenirs++;
                } else if (card.categorie == CardClass.Categories.Rencontre) {
                    pc.howmanyRencontres++;
                } else if (card.categorie == CardClass.Categories.SourceChaude) {
                    pc.howmanySourcesChaudes++;
                }
            }
        }
    }

    // Les joueurs sans le voyageur neutre, du plus grand compteur au plus petit (à égalité, l'ordre des joueurs)
    private List<GameObject> Classer(System.Func<PlayerClass, int> compteur) {
        // Insertion sort: a player goes after everyone whose counter is greater or equal, so ties
        // keep the players list order. Example: P1 2, P2 5, P3 2 give P2, P1, P3. The neutral
        // traveller is skipped.
        List<GameObject> classement = new List<GameObject>();
        foreach (GameObject player in players) {
            PlayerClass pc = player.GetComponent<PlayerClass>();
            if (pc.isNeutre) {
                continue;
            }
            int index = 0;
            while (index < classement.Count && compteur(classement[index].GetComponent<PlayerClass>()) >= compteur(pc)) {
                index++;
            }
            classement.Insert(index, player);
        }
        return classement;
    }

    public List<GameObject> ClassementPointsDeVictoire() {
        // Sorts by the combined value used by the final ranking, not by raw points.
        return Classer(ValeurClassementFinal);
    }

    // Les joueurs (sans le voyageur neutre) du plus grand donateur au plus petit
    public List<GameObject> ClassementTemple() {
        return Classer(delegate (PlayerClass pc) { return pc.offrandeTemple; });
    }

    public List<GameObject> ClassementRiziere() {
        return Classer(delegate (PlayerClass pc) { return pc.niveauPanoramaRiziere; });
    }

    public List<GameObject> ClassementMontagne() {
        return Classer(delegate (PlayerClass pc) { return pc.niveauPanoramaMontagne; });
    }

    public List<GameObject> ClassementMer() {
        return Classer(delegate (PlayerClass pc) { return pc.niveauPanoramaMer; });
    }

    public List<GameObject> ClassementRencontre() {
        return Classer(delegate (PlayerClass pc) { return pc.howmanyRencontres; });
    }

    public List<GameObject> ClassementShop() {
        return Classer(delegate (PlayerClass pc) { return pc.howmanySouvenirs; });
    }

    public List<GameObject> ClassementSourceChaude() {
        return Classer(delegate (PlayerClass pc) { return pc.howmanySourcesChaudes; });
    }

    public List<GameObject> ClassementRelais() {
        return Classer(delegate (PlayerClass pc) { return pc.howmanyCoinRepas; });
    }
    #endregion

    #region Réseau
    /// <summary>
    /// Returns null when no traveller has that id.
    /// </summary>
    public PlayerClass FindPlayer(int playerId) {
        foreach (GameObject player in players) {
            if (player.GetComponent<PlayerClass>().id == playerId) {
                return player.GetComponent<PlayerClass>();
            }
        }
        return null;
    }

    // Le voyageur qui a la main va sur la station (un joueur d'un autre client, ou une IA : envoyé à tous)
    [PunRPC]
    public void DeplacerJoueurSurStation_Online(int stationId) {
        // Moves whoever has the turn on this client; the station is found by its id.
        DeplacerJoueurSurStation(PlateauManager.pm.FindStationByID(stationId));
    }

    [PunRPC]
    public void PopFeedbackPoint(int playerId) {
        PopFeedback(playerId, FindPlayer(playerId).GetComponent<IAScript>().feedbackPoint);
    }

    [PunRPC]
    public void PopFeedbackCoin(int playerId) {
        PopFeedback(playerId, FindPlayer(playerId).GetComponent<IAScript>().feedbackCoin);
    }

    /// <summary>
    /// The prefab comes from the target player's IAScript and appears one unit below its IconJoueur
    /// child.
    /// </summary>
    private void PopFeedback(int playerId, GameObject feedback) {
        Instantiate(feedback, FindPlayer(playerId).transform.FindChild("IconJoueur").position - new Vector3(0, 1, 0), Quaternion.identity);
    }

    // La rencontre d'une IA jouée chez un autre client (Annaibito de Yoshiyasu)
    [PunRPC]
    public void EffetRencontre_Online(int playerId, int cardId, string rencontreNom) {
        // The card is removed from this client's encounter deck as well, so decks stay the same
        // across clients; the encounter type travels as its enum name and is parsed back here.
        CardClass card = GameManager.gm.rencontres.Find(c => c.id == cardId);
        GameManager.gm.rencontres.Remove(card);
        card.EffetRencontre(FindPlayer(playerId), (CardClass.Rencontres)System.Enum.Parse(typeof(CardClass.Rencontres), rencontreNom));
    }

    [PunRPC]
    public void ForcedSetPlayerCoins(int playerId, int coins) {
        // Overwrites the coin count directly, with no notification.
        FindPlayer(playerId).piece = coins;
        UIManager.uim.RefreshPlayersInfos();
    }

    // Un voyageur IA prend la place (vide, ou d'un joueur expulsé) ; le maître joue son tour s'il a la main
    [PunRPC]
    public void ChangePlayerWithIA(int playerId) {
        PlayerClass pc = FindPlayer(playerId);
        // Returning early for an existing IA keeps howManyIAPlayers from being counted twice.
        if (pc.isIA) {
            return;
        }
        pc.isIA = true;
        howManyIAPlayers++;
        // A traveller with no character yet draws one from the free pool, which also removes it
        // from the pool.
        if (pc.personnage == null) {
            CharacterClass character = RandomCharacter();
            GameManager.gm.voyageurs.Remove(character);
            ChoseCharacterPlayer(pc, "" + character.nom);
            UIManager.uim.SetMeshCharacter(pc.gameObject);
        }
        IAScript ia = pc.GetComponent<IAScript>();
        ia.DeterminerProfils(pc.personnage.name);
        // Only the master client starts the move, and only when the game has begun, the turn is
        // this traveller's and it is not already walking.
        if (GameManager.gm.gameLaunched && UIManager.uim.currentPlayer == pc.gameObject && !pc.isMoving && PhotonNetwork.isMasterClient) {
            ia.SeDeplacer();
        }
    }

    // Le joueur dont c'est le tour le voit sur l'écran de son client
    [PunRPC]
    public void ShowTurnToFirstPlayer(int playerId) {
        // Each client shows the banner only if it plays that traveller, or moves the neutral one.
        UIManager.uim.yourTurn_feedback.SetActive(GameManager.gm.IsMyPlayer(FindPlayer(playerId)));
    }
    #endregion
}
