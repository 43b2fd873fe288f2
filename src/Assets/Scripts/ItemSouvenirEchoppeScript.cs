/*
 * Stocks one souvenir stall spot with a card: it spawns the card's prefab on the display point,
 * enables its box collider, and fills the price sign with the card's name, family sprite and a
 * one-to-three coin layout. SetSpotItem drives that sequence, also sets the parent stall's
 * purchase count to 3 and clears the souvenir card's "isAppeared" animator flag. The coin layout
 * always starts from all three coins hidden and white, and when the current player's character is
 * ZenEmon some coins are then drawn greyed at half alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSouvenirEchoppeScript : MonoBehaviour {

    [Header("Souvenir")]
    public GameObject souvenirObjet;                // Place où se place le souvenir
    public GameObject souvenirPanneauPrix;          // UI placé sur l'établi
    public CardClass cardAttributed;                // Carte souvenir attribuée à l'établi

    private GameObject itemprefab;                  // Prefab du souvenir

    // ---- FONCTIONS DE SOUVENIR ---- // Gestion de l'acquisition

    public void SetSpotItem(CardClass c) {

        // ---- SET SOUVENIR ---- // Une carte souvenir attribuée à l'établi

        cardAttributed = c;
        SetObjet(cardAttributed);
        transform.parent.GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy = 3;
        SetPanneauPrix(cardAttributed);
        GameObject.Find("Etablis/Carte_Souvenir").GetComponent<Animator>().SetBool("isAppeared", false);
    }

    public void CleanSpotItem() {
        if(itemprefab)
            Destroy(itemprefab);
    }

    private void SetObjet(CardClass c) {

        // An earlier souvenir is found by the child name "item", which is why the new instance
        // gets that name below.
        if(transform.FindChild("Objet/item"))
            Destroy(transform.FindChild("Objet/item").gameObject);

        itemprefab = (GameObject)Instantiate(c.prefab, souvenirObjet.transform.position, souvenirObjet.transform.rotation);
        itemprefab.name = "item";
        itemprefab.transform.SetParent(souvenirObjet.transform);
        // Local position is zeroed after parenting so the prefab sits exactly on the display
        // point.
        itemprefab.transform.localPosition = Vector3.zero;

        souvenirObjet.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Without a family sprite on the card, the sign keeps whatever family sprite it showed before.
    /// </summary>
    private void SetPanneauPrix(CardClass c) {

        // NOM
        souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Name/Name_Text").GetComponent<Text>().text = c.nom;

        // FAMILLE
        if(c.familleSprite)
            souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Famille").GetComponent<Image>().sprite = c.familleSprite;

        // PRIX
        if(UIManager.uim.currentPlayer.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.ZenEmon)
            SetCoinsZenEmon(c.cout);
        else
            SetCoins(c.cout);
    }

    /// <summary>
    /// Always uses the plain coin layout, whatever the character, so ZenEmon greying is not
    /// reapplied here.
    /// </summary>
    public void RefreshPanneauPrix(CardClass c) {
        SetCoins(c.cout);
    }

    /// <summary>
    /// Resetting colour to white matters because the ZenEmon layout greys coins and the sign is
    /// reused. Prices outside 1 to 3, such as 0 or 4, leave all three coins hidden.
    /// </summary>
    private void SetCoins(int prix) {

        // Désactiver toutes les pièces
        souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin1").gameObject.SetActive(false);
        souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin1").GetComponent<Image>().color = Color.white;
        souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin2").gameObject.SetActive(false);
        souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin2").GetComponent<Image>().color = Color.white;
        souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin3").gameObject.SetActive(false);
        souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin3").GetComponent<Image>().color = Color.white;

        // Slot choice keeps the coins centred: price 1 uses the middle slot, price 2 the two outer
        // ones.
        switch(prix) {

            case 1://Activer coin2

                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin1").gameObject.SetActive(false);
                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin2").gameObject.SetActive(true);
                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin3").gameObject.SetActive(false);

                break;

            case 2://Activer coin 1 et 3

                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin1").gameObject.SetActive(true);
                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin2").gameObject.SetActive(false);
                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin3").gameObject.SetActive(true);

                break;

            case 3://Activer 1,2 et 3

                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin1").gameObject.SetActive(true);
                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin2").gameObject.SetActive(true);
                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin3").gameObject.SetActive(true);

                break;
        }
    }

    /// <summary>
    /// Draws the plain layout first, then redraws: price 2 shows coin1 greyed and coin3 normal;
    /// price 3 greys coin1 and coin2 and leaves coin3 normal. Price 1 keeps the plain single coin.
    /// </summary>
    private void SetCoinsZenEmon(int prix) {

        SetCoins(prix);

        switch(prix) {

            case 2://Griser la coin 1, activer 2 et 3

                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin1").gameObject.SetActive(true);
                // Grey keeps its RGB but takes alpha 0.5.
                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin1").GetComponent<Image>().color = new Color(Color.grey.r, Color.grey.g, Color.grey.b, 0.5f);
                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin2").gameObject.SetActive(false);
                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin3").gameObject.SetActive(true);

                break;

            case 3://Griser la coin 1 et 2, activer 3

                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin1").gameObject.SetActive(true);
                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin1").GetComponent<Image>().color = new Color(Color.grey.r, Color.grey.g, Color.grey.b, 0.5f);
                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin2").gameObject.SetActive(true);
                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin2").GetComponent<Image>().color = new Color(Color.grey.r, Color.grey.g, Color.grey.b, 0.5f);
                souvenirPanneauPrix.transform.FindChild("Souvenir_Canvas/Souvenir_Price/coin3").gameObject.SetActive(true);

                break;
        }
    }
}
