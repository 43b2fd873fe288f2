/*
 * Fills the character-choice, portrait, collection and relay-table panels from PlayerClass data,
 * and runs the purchase of a meal at the relay. Choosing a character sets it on the player through
 * PlayerManager and then replaces the player's model. The collection panel uses the number shown
 * on each category icon as a running count, and that count picks the next card slot to fill.
 * Buying a meal takes two touches: the first touched meal is kept in saveRepasToggle and compared
 * on the next touch. A successful purchase removes the meal from GameManager.gm.savedRepas and
 * turns off every table collider.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public partial class UIManager : MonoBehaviour {

    #region Choix du voyageur
    // Bouton de validation sous un des deux voyageurs proposés (ChoixGauche / ChoixDroite)
    public void ValidateCharacterChoice(GameObject bloc) {
        // Any block not named "ChoixDroite" gives the first proposed character.
        CharacterClass choisi = bloc.name == "ChoixDroite" ? saveCharacter[1] : saveCharacter[0];
        PlayerManager.pmscript.ChoseCharacterPlayer(currentPlayerVoyageurSelection.GetComponent<PlayerClass>(), "" + choisi.nom);
        SetMeshCharacter(currentPlayerVoyageurSelection);
        youChoose_feedback.SetActive(false);
        ShowVoyageurPanel_New();
    }

    // Habille le joueur avec le mesh de son voyageur
    public void SetMeshCharacter(GameObject player) {
        // Every existing "MeshJoueur" child is removed first, so choosing again does not stack two
        // models. Destroy only takes effect at the end of the frame, so deleting children inside
        // this loop does not disturb it.
        foreach (Transform child in player.transform) {
            if (child.name == "MeshJoueur") {
                Destroy(child.gameObject);
            }
        }
        // The model is created at the player's position and rotation, then parented and set to a
        // local position of zero, so it sits on the player's origin.
        GameObject meshJoueur = (GameObject)Instantiate(player.GetComponent<PlayerClass>().personnage.prefab, player.transform.position, player.transform.rotation);
        meshJoueur.name = "MeshJoueur";
        meshJoueur.transform.SetParent(player.transform);
        meshJoueur.transform.localPosition = Vector3.zero;
    }
    #endregion

    #region Portrait et panneaux du joueur
    // Portrait du joueur qui a la main : voyageur, pièces et points
    public void SetPortraitJoueur() {
        // Nothing is drawn while there is no current player or the player has no character yet,
        // for example before the choice is made.
        if (!currentPlayer || !currentPlayer.GetComponent<PlayerClass>().personnage) {
            return;
        }
        PlayerClass pc = currentPlayer.GetComponent<PlayerClass>();
        portraitJoueur_Panel.transform.FindChild("Portrait").GetComponent<Image>().sprite = pc.personnage.portrait;
        portraitJoueur_Panel.transform.FindChild("Portrait/Nom_Text").GetComponent<Text>().text = "" + pc.personnage.nom;
        portraitJoueur_Panel.transform.FindChild("Pieces/Text").GetComponent<Text>().text = "" + pc.piece;
        portraitJoueur_Panel.transform.FindChild("Points/Text").GetComponent<Text>().text = "" + pc.pointDeVictoire;
    }

    // Partie commune des panneaux de pouvoir des voyageurs : portrait, nom et pouvoir
    public void SetCharacterPanel(PlayerClass player) {
        characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait").GetComponent<Image>().sprite = player.personnage.portrait;
        characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait/Text").GetComponent<Text>().text = player.personnage.nom.ToString();
        characterPouvoir_Panel.transform.FindChild("Panel/PouvoirText_Panel/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(player.personnage.pouvoirDescription);
    }

    // Collection du joueur "PlayerN_Infos" : ses cartes par sorte, ses pièces, ses offrandes, ses points, son voyageur et ses repas
    public void SetCollectionPanel(string playerInfosName) {
        PlayerClass pc = null;
        foreach (GameObject player in PlayerManager.pmscript.players) {
            // The open flag is rewritten on every player's info object, so at most one of them
            // stays marked open.
            bool isOpen = player.name + "_Infos" == playerInfosName;
            GameObject.Find(player.name + "_Infos").GetComponent<PlayerInfosScript>().isOpen = isOpen;
            if (isOpen) {
                pc = player.GetComponent<PlayerClass>();
            }
        }
        // A name that matches no player leaves pc null: every flag has then been set to closed,
        // and the panel is not shown.
        if (!pc || !pc.personnage) {
            return;
        }

        collection_Panel.SetActive(true);
        InitalizeCollectionPanel();
        Transform fond = collection_Panel.transform.FindChild("Background_Image");
        fond.FindChild("Top_Panel/Portrait").GetComponent<Image>().sprite = pc.personnage.portrait;
        fond.FindChild("Top_Panel/Nom_Text").GetComponent<Text>().text = "" + pc.personnage.nom;
        fond.FindChild("Top_Panel/Pouvoir_Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(pc.personnage.pouvoirDescription);
        fond.FindChild("Left_Panel/Coin_Image/Text").GetComponent<Text>().text = "" + pc.piece;
        fond.FindChild("Left_Panel/Temple_Image/Text").GetComponent<Text>().text = "" + pc.offrandeTemple;
        fond.FindChild("Left_Panel/Point_Image/Text").GetComponent<Text>().text = "" + pc.pointDeVictoire;
        fond.FindChild("Left_Panel/Voyageur_Image").GetComponent<Image>().sprite = pc.personnage.portrait;
        fond.FindChild("Left_Panel/Voyageur_Image/Text").GetComponent<Text>().text = "" + pc.personnage.nom;

        // Chaque carte dans le panneau de sa sorte, dont l'icône compte les cartes (les points pour un panorama : 1, 3, 6, 10, 15)
        Transform content = fond.FindChild("Content_Panel");
        foreach (CardClass card in pc.collection) {
            Transform panel;
            switch (card.categorie) {
                case CardClass.Categories.Souvenir:
                    // Souvenirs go in their family's panel, and the slot is the new count. For
                    // example, with a count of 2 the count becomes 3 and "Carte3" is filled with
                    // the card's collection icon.
                    panel = content.FindChild("Souvenir_Panel/" + card.echoppeFamille + "_Panel");
                    Image item = panel.FindChild("Carte" + CompterCarteCollection(panel, 1)).GetComponent<Image>();
                    item.sprite = card.iconCollection;
                    item.color = Color.white;
                    break;
                case CardClass.Categories.Panorama:
                    // A panorama card adds its points to the count, and its slot is named after
                    // those points. Cards worth 1 and 2 give a count of 3 and show Carte1 and
                    // Carte2.
                    panel = content.FindChild("Panorama_Panel/" + card.panorama + "_Panel");
                    CompterCarteCollection(panel, card.pointDeVictoire);
                    MontrerCarteCollection(panel.FindChild("Carte" + card.pointDeVictoire), card);
                    break;
                case CardClass.Categories.Repas:
                    // Meals are counted on the Repas_Panel icon, and the labels start at index 0.
                    // The first meal makes the count 1 and fills Card_Label0_Repas.
                    Transform label = content.FindChild("Repas_Panel/RepasRelais_Panel/Card_Label" + (CompterCarteCollection(content.FindChild("Repas_Panel"), 1) - 1) + "_Repas");
                    label.FindChild("Nom").GetComponent<Text>().text = card.nom;
                    label.FindChild("Coin").GetComponent<Image>().color = Color.white;
                    break;
                default:
                    // Every other category uses a panel named after its enum value and fills slots
                    // in the order the cards come.
                    panel = content.FindChild(card.categorie + "_Panel");
                    MontrerCarteCollection(panel.FindChild("Carte" + CompterCarteCollection(panel, 1)), card);
                    break;
            }
        }
    }

    // Ajoute au compteur de l'icône du panneau, renvoie le nouveau total
    private int CompterCarteCollection(Transform panel, int howmany) {
        // Text that is empty or not a number leaves total at 0. An empty counter plus 1 then shows
        // and returns 1.
        Text compteur = panel.FindChild("Icon/Image/Text").GetComponent<Text>();
        int total;
        int.TryParse(compteur.text, out total);
        total += howmany;
        compteur.text = "" + total;
        return total;
    }

    private void MontrerCarteCollection(Transform carte, CardClass card) {
        carte.GetComponent<Image>().sprite = card.sprite;
        carte.GetComponent<Image>().enabled = true;
    }
    #endregion

    #region Relais
    public CardClass repasOffert;           // Repas offert à Satsuki à ce relais

    // Premier toucher : montre le repas et son prix, second toucher : l'achète
    public void SelectRepasRelais(GameObject positionRepas) {
        // Le joueur a déjà mangé : la table est fermée
        if (!positionRepas.GetComponent<BoxCollider>().enabled) {
            return;
        }
        PlayerClass pc = currentPlayer.GetComponent<PlayerClass>();
        // The meal comes from the table position that was touched.
        CardClass repas = positionRepas.GetComponent<PositionRepasScript>().cardLinked;
        Transform bulle = sceneRelais.transform.FindChild("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image");
        Text texte = bulle.FindChild("Text").GetComponent<Text>();

        // A touch on a meal other than the one kept in saveRepasToggle only shows its details and
        // keeps it. A second touch on the same meal goes on to the purchase.
        if (saveRepasToggle != repas) {
            // Le cuisinier présente le repas, son prix et ses points
            CleanRepasTable();
            saveRepasToggle = repas;
            GameManager.gm.audioManager.transform.FindChild("Sfx/ButtonGeneric").GetComponent<AudioSource>().Play();
            // The price shown comes from PrixRepas(pc), the same value that is checked against the
            // player's coins below.
            texte.text = repas.nom + " : " + repas.PrixRepas(pc) + " " + LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.CuistotAreYouSure");
            bulle.FindChild("PointCounter").gameObject.SetActive(true);
            bulle.FindChild("PointCounter/Text").GetComponent<Text>().text = "+" + repas.pointDeVictoire;
            return;
        }

        // The selection is cleared before the checks. After a refusal, a further purchase again
        // needs two touches.
        CleanRepasTable();
        bulle.FindChild("PointCounter").gameObject.SetActive(false);
        // The already-eaten check comes before the price check, so that message wins even when the
        // player also lacks coins.
        if (repas.DejaMange(pc)) {
            texte.text = LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.CuistotAlreadyEaten");
            return;
        }
        // A price equal to the player's coins is accepted.
        if (repas.PrixRepas(pc) > pc.piece) {
            texte.text = LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.CuistotSorry");
            return;
        }

        // Le joueur mange : le repas quitte la table, qui se ferme pour lui
        GameManager.gm.audioManager.transform.FindChild("Sfx/CoinSound").GetComponent<AudioSource>().Play();
        repas.EffetRepasRelais(pc, repas);
        // The meal is taken out of the shared list of relay meals set up when the relay was
        // reached.
        GameManager.gm.savedRepas.Remove(repas);
        // The meal's objects at this table position are removed, and the position's link to the
        // card is cleared.
        foreach (Transform child in positionRepas.transform) {
            Destroy(child.gameObject);
        }
        positionRepas.GetComponent<PositionRepasScript>().cardLinked = null;
        // All six table positions lose their collider. The early return at the top of this method
        // depends on this to refuse any further purchase.
        for (int i = 0; i < 6; i++) {
            GameObject.Find("CameraMenuRelais/Table/PositionRepas" + (i + 1)).GetComponent<BoxCollider>().enabled = false;
        }
        texte.text = LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.CuistotThanks");
    }

    // Plus aucun repas sélectionné
    public void CleanRepasTable() {
        saveRepasToggle = null;
    }
    #endregion
}
