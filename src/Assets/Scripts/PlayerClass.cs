using UnityEngine;
using System.Collections.Generic;

public class PlayerClass : MonoBehaviour {

    #region Identité
    public int id;                          // 1 à 5 : "Player" + id
    public int online_id;                   // Joueur réseau qui déplace ce voyageur
    public bool isIA;
    public bool isNeutre;                   // Voyageur neutre d'une partie à 2
    public CharacterClass personnage;       // Voyageur choisi
    public Color couleur;
    public Sprite coinSprite;
    public Sprite templeSprite;
    #endregion

    #region Route
    public GameObject stationActuelle;
    public int idStationOccupied;
    public int ordre;                       // Ordre d'arrivée sur la station
    public bool isLastArrived;              // Dernier arrivé au relais
    public bool isMoving;
    #endregion

    #region Ressources
    public int piece;
    public int pointDeVictoire;
    public int offrandeTemple;
    public int currentOffrandeTemple;       // Offrande choisie par l'IA au temple
    public List<CardClass> collection = new List<CardClass>();
    public int bonusFinDePartie;            // Points du temple et des accomplissements en fin de partie
    public int accomplissementsComptes;     // Cartes accomplissement déjà comptées par le pouvoir de Mitsukuni
    #endregion

    #region Compteurs
    public int niveauPanoramaRiziere;
    public int niveauPanoramaMontagne;
    public int niveauPanoramaMer;
    public int howmanySouvenirs;
    public int howmanyRencontres;
    public int howmanySourcesChaudes;
    public int howmanyCoinRepas;            // Pièces dépensées en repas
    public int ind_accessoire;
    public int ind_vetement;
    public int ind_culture;
    public int ind_nourriture;
    #endregion
}
