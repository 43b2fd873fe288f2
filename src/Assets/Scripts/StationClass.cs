using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StationClass : MonoBehaviour {

    public enum Stations {
        Echoppe,
        Ferme,
        Panorama,
        SourceChaude,
        Temple,
        Rencontre,
        Relais
    };

    #region Données de la station
    public int id;
    public string nom;                      // "Echoppe", "Panorama Mer", "Source Chaude", ...
    public Stations type;
    public int emplacements = 1;
    public bool doubleemplacement;
    public List<GameObject> occupants = new List<GameObject>();
    public bool isSelected;
    public GameObject helpbox;
    public Sprite iconMap;
    public GameObject touchParticlesEffect;
    #endregion

    #region Couleurs du bâtiment
    public bool needToPaint;                // Le bâtiment prend ses couleurs (journée en cours)
    public bool needToSetColor;             // Le bâtiment redevient blanc (journée passée)
    public bool isPopped;                   // Le bâtiment peut rebondir quand un voyageur s'arrête
    public float fadeColorSpeed = 2f;
    public float fadeWhiteSpeed = 2f;
    #endregion

    #region Effets
    // Lance l'effet de la station pour le joueur qui vient de s'y arrêter
    public List<CardClass> ExecuterActionStation(GameObject player) {
        PlayerClass pc = player.GetComponent<PlayerClass>();
        switch (type) {
            case Stations.Echoppe:
                return ActionEchoppe(pc);
            case Stations.Temple:
                ActionTemple(pc);
                break;
            case Stations.Relais:
                ActionRelais(pc);
                break;
            case Stations.Rencontre:
                ActionRencontre(pc);
                break;
            case Stations.Panorama:
                ActionPanorama(pc);
                break;
            case Stations.Ferme:
                ActionFerme(pc);
                break;
            case Stations.SourceChaude:
                ActionSourceChaude(pc);
                break;
        }
        return null;
    }

    // Humain : les 3 souvenirs de l'échoppe ; IA : les souvenirs qu'elle achète
    private List<CardClass> ActionEchoppe(PlayerClass pc) {
        for (int i = 0; i < 3; i++) {
            GameManager.gm.selectedCards.Add(GameManager.gm.PiocherUneCarteAuDessus(GameManager.gm.souvenirs));
        }
        if (!pc.isIA) {
            CameraNewControlsScript.ccs.StartCoroutine(CameraNewControlsScript.ccs.LaunchEchoppeTransition(GameManager.gm.selectedCards));
            return GameManager.gm.selectedCards;
        }

        // L'IA achète le pack choisi (IAScript) ; si elle n'achète rien, les souvenirs retournent sous la pioche
        List<CardClass> pack = pc.GetComponent<IAScript>().ChoisirLesObjetsEchoppe(GameManager.gm.selectedCards);
        if (pack == null || pack.Count == 0) {
            foreach (CardClass card in GameManager.gm.selectedCards) {
                GameManager.gm.RemettreCarteEnDessousDeLaPioche(card, GameManager.gm.souvenirs);
            }
            GameManager.gm.selectedCards.Clear();
        }
        return pack;
    }

    // Humain : la scène du temple (Hirotada offre d'abord sa pièce de la réserve) ; IA : son offrande
    private void ActionTemple(PlayerClass pc) {
        if (pc.isIA) {
            EffetTemple(pc.gameObject);
            return;
        }
        if (pc.personnage.nom == CharacterClass.CharacterName.Hirotada) {
            pc.personnage.PouvoirCallMethod(pc);
        }
        CameraNewControlsScript.ccs.StartCoroutine(CameraNewControlsScript.ccs.LaunchTempleTransition());
    }

    // Le premier arrivé pose les repas (un de plus que de joueurs), puis le joueur passe à table
    private void ActionRelais(PlayerClass pc) {
        // Le premier arrivé (même le voyageur neutre) pioche les repas, comme l'IA le fait
        if (occupants.Count == 1) {
            GameManager.gm.ResetSavedRepas();
            for (int i = 0; i <= PlayerManager.pmscript.howManyPlayers; i++) {
                GameManager.gm.PiocherUnRepas(GameManager.gm.repas);
            }
        }
        if (pc.isIA || pc.isNeutre) {
            return;
        }

        CameraNewControlsScript.ccs.StartCoroutine(CameraNewControlsScript.ccs.LaunchRelaisTransition());
        UIManager.uim.SetRelaisMenu(GameManager.gm.savedRepas);

        CharacterClass.CharacterName nom = pc.personnage.nom;
        // Satsuki se voit offrir un repas ; Hiroshige et Chuubei ont leur carte aux 3 relais du milieu
        if (nom == CharacterClass.CharacterName.Satsuki
            || (gameObject != PlayerManager.pmscript.endRelais && (nom == CharacterClass.CharacterName.Hiroshige || nom == CharacterClass.CharacterName.Chuubei))) {
            pc.personnage.PouvoirCallMethod(pc);
        }
    }

    // Umegae d'abord, puis une rencontre piochée (Yoshiyasu en pioche 2) ; l'humain la voit dans sa scène
    private void ActionRencontre(PlayerClass pc) {
        if (pc.personnage.nom == CharacterClass.CharacterName.Umegae) {
            pc.personnage.PouvoirCallMethod(pc);
        }

        List<CardClass> cards = new List<CardClass>();
        if (pc.personnage.nom == CharacterClass.CharacterName.Yoshiyasu) {
            pc.personnage.PouvoirCallMethod(pc);
            cards = UIManager.uim.saveRencontreToggle;
        } else {
            CardClass card = GameManager.gm.PiocherUneCarteAuDessus(GameManager.gm.rencontres);
            card.EffetRencontre(pc, card.rencontreNom);
            cards.Add(card);
        }

        if (!pc.isIA) {
            CameraNewControlsScript.ccs.StartCoroutine(CameraNewControlsScript.ccs.LaunchRencontreTransition(cards));
        }
    }

    // La partie suivante du panorama ("Panorama Riziere" -> Riziere) ; l'humain la voit se peindre
    private void ActionPanorama(PlayerClass pc) {
        string nomPanorama = nom.Replace("Panorama ", "");
        CardClass.Panoramas panorama = (CardClass.Panoramas)System.Enum.Parse(typeof(CardClass.Panoramas), nomPanorama);
        PlayerManager.pmscript.PrendrePartiePanorama(pc, panorama);

        if (!pc.isIA) {
            CameraNewControlsScript.ccs.StartCoroutine(CameraNewControlsScript.ccs.LaunchCameraPanoramaTransition(nomPanorama, CardClass.NiveauPanorama(pc, panorama)));
        }
    }

    // 3 pièces (le zoom et la fin du tour : ZoomCameraToBatimentCoroutine)
    private void ActionFerme(PlayerClass pc) {
        PlayerManager.pmscript.AddCoins(pc, 3);
        UIManager.uim.CreateCoinNotification(pc, 3);
    }

    // Une carte source chaude de 2 ou 3 points (1 de plus pour Mitsukuni), remise sous la pioche
    private void ActionSourceChaude(PlayerClass pc) {
        CardClass card = GameManager.gm.PiocherUneCarteAuDessus(GameManager.gm.sourcesChaudes);
        int points = card.pointDeVictoire;
        if (pc.personnage.nom == CharacterClass.CharacterName.Mitsukuni) {
            points++;
        }
        pc.howmanySourcesChaudes++;
        pc.collection.Add(card);
        PlayerManager.pmscript.AddVictoryPoints(pc, points);
        UIManager.uim.CreateCardNotification(pc, card);
        GameManager.gm.RemettreCarteEnDessousDeLaPioche(card, GameManager.gm.sourcesChaudes);
    }

    // Offrande de l'IA au temple
    public void EffetTemple(GameObject player) {
        PlayerClass pc = player.GetComponent<PlayerClass>();
        PlayerManager.pmscript.AddCoinsToTemple(pc, Mathf.Min(pc.currentOffrandeTemple, pc.piece));
        if (pc.personnage.nom == CharacterClass.CharacterName.Hirotada) {
            pc.personnage.PouvoirCallMethod(pc);
        }
    }
    #endregion

    #region Sons
    // Ambiance sonore de la station
    public void LaunchStartAudio() {
        AudioSource source = GetComponent<AudioSource>();
        if (source) {
            source.Play();
        }
    }

    public void StopAudioStation() {
        AudioSource source = GetComponent<AudioSource>();
        if (source) {
            source.Stop();
        }
    }
    #endregion

    #region Couleurs
    void Update() {
        if (needToPaint && !needToSetColor) {
            if (FadeBatiment(0, fadeColorSpeed)) {
                needToPaint = false;
                isPopped = true;
            }
        } else if (needToSetColor) {
            FadeBatiment(1, fadeWhiteSpeed);
        }
    }

    // Fait tendre l'alpha des vertices du bâtiment vers la valeur, renvoie vrai quand elle est atteinte
    private bool FadeBatiment(float alpha, float speed) {
        bool done = true;
        foreach (MeshFilter meshFilter in transform.FindChild("Batiment").GetComponentsInChildren<MeshFilter>()) {
            if (meshFilter.CompareTag("IgnoreAlphaModification") || !meshFilter.mesh) {
                continue;
            }
            Color[] colors = meshFilter.mesh.colors;
            for (int i = 0; i < colors.Length; i++) {
                colors[i] = Color.Lerp(colors[i], new Color(colors[i].r, colors[i].g, colors[i].b, alpha), speed * Time.deltaTime);
                if (Mathf.Abs(colors[i].a - alpha) > 0.01f) {
                    done = false;
                } else {
                    colors[i] = new Color(colors[i].r, colors[i].g, colors[i].b, alpha);
                }
            }
            meshFilter.mesh.colors = colors;
        }
        return done;
    }

    // Le bâtiment d'une journée passée redevient blanc
    public void UnColorStation() {
        needToPaint = false;
        isPopped = false;
        needToSetColor = true;
    }

    public IEnumerator ToSetColor(float time) {
        yield return new WaitForSeconds(time);
        needToSetColor = false;
        needToPaint = false;
    }

    // Rebond du bâtiment quand un voyageur s'y arrête
    public void LaunchAnimPopStation() {
        transform.FindChild("Batiment").GetComponent<Animator>().SetTrigger("Pop");
    }
    #endregion
}
