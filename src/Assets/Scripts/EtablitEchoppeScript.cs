using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds shop data only and has no behaviour of its own.
/// </summary>
public class EtablitEchoppeScript : MonoBehaviour {
    // Le nombre de souvenir à acheter pour pouvoir monter de niveau
    public int howManySouvenirToBuy;

    // La liste des cartes du joueur avant d'entrer dans la boutique. Elles seront affichées dans le panel de la boutique
    public List<CardClass> shoppingList;
}
