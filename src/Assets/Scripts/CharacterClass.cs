using UnityEngine;
using System.Collections.Generic;

public class CharacterClass : MonoBehaviour {

    public enum CharacterName {
        Hiroshige,
        Chuubei,
        Kinko,
        Yoshiyasu,
        Satsuki,
        Mitsukuni,
        Sasayakko,
        Hirotada,
        Umegae,
        ZenEmon,
        Neutre
    };

    public CharacterName nom;
    public int pieces;                      // Pièces de départ
    public string pouvoirDescription;       // Clé de traduction du pouvoir
    public Sprite image;
    public Sprite portrait;
    public Sprite pouvoirIcon;
    public GameObject prefab;               // Mesh du voyageur

    // Lance le pouvoir du voyageur pour ce joueur
    public void PouvoirCallMethod(PlayerClass player) {
        switch (nom) {
            case CharacterName.Hiroshige:
                PouvoirHiroshige(player);
                break;
            case CharacterName.Chuubei:
                PouvoirChuubei(player);
                break;
            case CharacterName.Yoshiyasu:
                PouvoirYoshiyasu(player);
                break;
            case CharacterName.Satsuki:
                PouvoirSatsuki(player);
                break;
            case CharacterName.Mitsukuni:
                PouvoirMitsukuni(player);
                break;
            case CharacterName.Hirotada:
                PouvoirHirotada(player);
                break;
            case CharacterName.Umegae:
                PouvoirUmegae(player);
                break;
        }
    }

    // Une partie de panorama à chacun des 3 relais du milieu
    private void PouvoirHiroshige(PlayerClass player) {
        if (player.isIA) {
            // L'IA choisit le panorama (son niveau monte), puis en reçoit la partie comme à la station
            int riziere = player.niveauPanoramaRiziere, montagne = player.niveauPanoramaMontagne, mer = player.niveauPanoramaMer;
            player.GetComponent<IAScript>().PouvoirHiroshige();
            if (player.niveauPanoramaRiziere > riziere) {
                player.niveauPanoramaRiziere = riziere;
                PlayerManager.pmscript.PrendrePartiePanorama(player, CardClass.Panoramas.Riziere);
            } else if (player.niveauPanoramaMontagne > montagne) {
                player.niveauPanoramaMontagne = montagne;
                PlayerManager.pmscript.PrendrePartiePanorama(player, CardClass.Panoramas.Montagne);
            } else if (player.niveauPanoramaMer > mer) {
                player.niveauPanoramaMer = mer;
                PlayerManager.pmscript.PrendrePartiePanorama(player, CardClass.Panoramas.Mer);
            }
            return;
        }
        // Le panorama inachevé où il est le plus avancé
        CardClass.Panoramas panorama;
        if (CardClass.PanoramaLePlusAvance(player, out panorama)) {
            PlayerManager.pmscript.PrendrePartiePanorama(player, panorama);
        }
        UIManager.uim.SetHiroshigePanel();
    }

    // Une rencontre à chacun des 3 relais du milieu
    private void PouvoirChuubei(PlayerClass player) {
        if (player.isIA) {
            player.GetComponent<IAScript>().PouvoirChuubei();
            return;
        }
        CardClass card = GameManager.gm.PiocherUneCarteAuDessus(GameManager.gm.rencontres);
        card.EffetRencontre(player, card.rencontreNom);
        UIManager.uim.SetChuubeiPanel(card);
    }

    // Pioche 2 rencontres, en garde 1
    private void PouvoirYoshiyasu(PlayerClass player) {
        if (player.isIA) {
            player.GetComponent<IAScript>().PouvoirYoshiyasu();
            return;
        }
        // Le joueur garde la première, montrée dans la scène ; l'autre retourne sous la pioche
        CardClass gardee = GameManager.gm.PiocherUneCarteAuDessus(GameManager.gm.rencontres);
        CardClass remise = GameManager.gm.PiocherUneCarteAuDessus(GameManager.gm.rencontres);
        GameManager.gm.RemettreCarteEnDessousDeLaPioche(remise, GameManager.gm.rencontres);
        gardee.EffetRencontre(player, gardee.rencontreNom);
        UIManager.uim.saveRencontreToggle = new List<CardClass> { gardee };
    }

    // Un repas offert à chaque relais
    private void PouvoirSatsuki(PlayerClass player) {
        // Un des repas de la table qu'elle n'a pas encore mangé, tiré au hasard (l'IA choisit le sien dans IAScript.ChoixDuRepas)
        List<CardClass> possibles = new List<CardClass>();
        foreach (CardClass repas in GameManager.gm.savedRepas) {
            if (!repas.DejaMange(player)) {
                possibles.Add(repas);
            }
        }
        UIManager.uim.repasOffert = possibles.Count > 0 ? possibles[Random.Range(0, possibles.Count)] : null;
    }

    // 1 point de plus par carte accomplissement (chaque carte n'est comptée qu'une fois)
    private void PouvoirMitsukuni(PlayerClass player) {
        int accomplissements = PlayerManager.pmscript.HowManyAccomplissements(player);
        int nouveaux = accomplissements - player.accomplissementsComptes;
        player.accomplissementsComptes = accomplissements;
        if (nouveaux > 0) {
            PlayerManager.pmscript.AddBonusPoints(player, nouveaux);
        }
    }

    // 1 pièce de la réserve offerte au temple
    private void PouvoirHirotada(PlayerClass player) {
        player.offrandeTemple++;
        PlayerManager.pmscript.AddVictoryPoints(player, 1);
        UIManager.uim.CreateTempleNotification(player, 1);
    }

    // 1 point et 1 pièce avant chaque rencontre
    private void PouvoirUmegae(PlayerClass player) {
        PlayerManager.pmscript.AddVictoryPoints(player, 1);
        PlayerManager.pmscript.AddCoins(player, 1);
        UIManager.uim.CreateCoinNotification(player, 1);
    }
}
