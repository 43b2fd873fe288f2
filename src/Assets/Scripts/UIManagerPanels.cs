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
    public CardClass repasOffert;           // Repas offert à Satsuki à ce relais

    // Premier toucher : montre le repas et son prix, second toucher : l'achète
    public void SelectRepasRelais(GameObject positionRepas) {
        // Le joueur a déjà mangé : la table est fermée
        if (!positionRepas.GetComponent<BoxCollider>().enabled) {
            return;
        }
        PlayerClass pc = currentPlayer.GetComponent<PlayerClass>();
        CardClass repas = positionRepas.GetComponent<PositionRepasScript>().cardLinked;
        Transform bulle = sceneRelais.transform.FindChild("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image");
        Text texte = bulle.FindChild("Text").GetComponent<Text>();

        if (saveRepasToggle != repas) {
            // Le cuisinier présente le repas, son prix et ses points
            CleanRepasTable();
            saveRepasToggle = repas;
            GameManager.gm.audioManager.transform.FindChild("Sfx/ButtonGeneric").GetComponent<AudioSource>().Play();
            texte.text = repas.nom + " : " + repas.PrixRepas(pc) + " " + LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.CuistotAreYouSure");
            bulle.FindChild("PointCounter").gameObject.SetActive(true);
            bulle.FindChild("PointCounter/Text").GetComponent<Text>().text = "+" + repas.pointDeVictoire;
            return;
        }

        CleanRepasTable();
        bulle.FindChild("PointCounter").gameObject.SetActive(false);
        if (repas.DejaMange(pc)) {
            texte.text = LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.CuistotAlreadyEaten");
            return;
        }
        if (repas.PrixRepas(pc) > pc.piece) {
            texte.text = LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.CuistotSorry");
            return;
        }

        // Le joueur mange : le repas quitte la table, qui se ferme pour lui
        GameManager.gm.audioManager.transform.FindChild("Sfx/CoinSound").GetComponent<AudioSource>().Play();
        repas.EffetRepasRelais(pc, repas);
        GameManager.gm.savedRepas.Remove(repas);
        foreach (Transform child in positionRepas.transform) {
            Destroy(child.gameObject);
        }
        positionRepas.GetComponent<PositionRepasScript>().cardLinked = null;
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
