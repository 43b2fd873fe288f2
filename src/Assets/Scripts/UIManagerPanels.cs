using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public partial class UIManager : MonoBehaviour {

    #region Choix du voyageur
    // Bouton de validation sous un des deux voyageurs proposés (ChoixGauche / ChoixDroite)
    public void ValidateCharacterChoice(GameObject bloc) {
        CharacterClass choisi = bloc.name == "ChoixDroite" ? saveCharacter[1] : saveCharacter[0];
        PlayerManager.pmscript.ChoseCharacterPlayer(currentPlayerVoyageurSelection.GetComponent<PlayerClass>(), "" + choisi.nom);
        SetMeshCharacter(currentPlayerVoyageurSelection);
        youChoose_feedback.SetActive(false);
        ShowVoyageurPanel_New();
    }

    // Habille le joueur avec le mesh de son voyageur
    public void SetMeshCharacter(GameObject player) {
        foreach (Transform child in player.transform) {
            if (child.name == "MeshJoueur") {
                Destroy(child.gameObject);
            }
        }
        GameObject meshJoueur = (GameObject)Instantiate(player.GetComponent<PlayerClass>().personnage.prefab, player.transform.position, player.transform.rotation);
        meshJoueur.name = "MeshJoueur";
        meshJoueur.transform.SetParent(player.transform);
        meshJoueur.transform.localPosition = Vector3.zero;
    }
    #endregion

    #region Portrait et panneaux du joueur
    // Portrait du joueur qui a la main : voyageur, pièces et points
    public void SetPortraitJoueur() {
        if (!currentPlayer || !currentPlayer.GetComponent<PlayerClass>().personnage) {
            return;
        }
        PlayerClass pc = currentPlayer.GetComponent<PlayerClass>();
        portraitJoueur_Panel.transform.FindChild("Portrait").GetComponent<Image>().sprite = pc.personnage.portrait;
        portraitJoueur_Panel.transform.FindChild("Portrait/Nom_Text").GetComponent<Text>().text = "" + pc.personnage.nom;
        portraitJoueur_Panel.transform.FindChild("Pieces/Text").GetComponent<Text>().text = "" + pc.piece;
        portraitJoueur_Panel.transform.FindChild("Points/Text").GetComponent<Text>().text = "" + pc.pointDeVictoire;
    }

    // Partie commune des panneaux de pouvoir des voyageurs
    public void SetCharacterPanel(PlayerClass player) {
        throw new System.NotImplementedException("issue 9");
    }

    // Collection du joueur "PlayerN_Infos"
    public void SetCollectionPanel(string playerInfosName) {
        throw new System.NotImplementedException("issue 9");
    }
    #endregion

    #region Relais
    // Premier toucher : montre le repas et son prix, second toucher : l'achète
    public void SelectRepasRelais(GameObject positionRepas) {
        throw new System.NotImplementedException("issue 6");
    }

    public void CleanRepasTable() {
        throw new System.NotImplementedException("issue 6");
    }
    #endregion
}
