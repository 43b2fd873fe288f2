/*
 * Fills the character-selection screen and the in-game character power panels from the players
 * held by PlayerManager.pmscript. For the current human player, SetVoyageurPanel_New draws two
 * candidate characters, shows them on the left and right choice panels, and removes each one from
 * GameManager.gm.voyageurs while the panel is built. SetVoyageurIAPanel_New then shows the waiting
 * screen with the human players' characters and gives every AI player without a character a random
 * one. Both methods record each pick in saveCharacter and add that whole list back to voyageurs at
 * the end. Every Set…Panel method first calls CloseCharacterPouvoirPanel, then opens the shared
 * characterPouvoir_Panel with its own sub-panel and fills it from the player holding that
 * character.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

/// <summary>
/// Contains differents UI update Functions used by differents Classes
/// </summary>
public partial class UIManager : MonoBehaviour {

    /// <summary>
    /// Update Ui selection element when human player is selecting his character in CHARACTER SELECTION screen
    /// </summary>
    public void SetVoyageurPanel_New()
    {
        // Clearing playerClass first means that if no human player still lacks a character, the
        // whole selection block below is skipped and only the restore loop at the end runs.
        playerClass = null;
        int joueursSansVoyageur = 0;
        // The loop keeps the last human player in list order who has no character yet, and counts
        // all such players. Example: three human players where only the first has chosen gives
        // joueursSansVoyageur = 2, and playerClass ends up as the third player.
        foreach (GameObject player in PlayerManager.pmscript.players)
        {
            if (player.GetComponent<PlayerClass>().isIA == false && player.GetComponent<PlayerClass>().personnage == null)
            {
                playerClass = player.GetComponent<PlayerClass>();
                currentPlayerVoyageurSelection = player;
                joueursSansVoyageur++;
            }
        }
        // A player flagged isNeutre gets no choice panels, even when it was picked above.
        if ((playerClass != null) && !playerClass.isNeutre)
        {
            if (!playerClass.isIA)
            {
                // The "isTutorial" preference chooses the mode: 0 draws a random character, and
                // any other value forces ZenEmon on the left (and Sasayakko on the right below),
                // so the tutorial always offers the same pair.
                if (PlayerPrefs.GetInt("isTutorial") == 0)
                {

                    characterClassSetVoyageurPanel = PlayerManager.pmscript.RandomCharacter();
                }
                else
                {
                    characterClassSetVoyageurPanel = PlayerManager.pmscript.FindCharacter(CharacterClass.CharacterName.ZenEmon);
                }

                // Recording the pick in saveCharacter is what lets the loop at the end of the
                // method put it back into GameManager.gm.voyageurs. It is removed from that list
                // before the second pick is drawn.
                saveCharacter.Add(characterClassSetVoyageurPanel);
                GameManager.gm.voyageurs.Remove(characterClassSetVoyageurPanel);



                // These are the world-canvas highlights for the two choices and their powers. They
                // are turned on for a human choice, and the AI highlight is turned off.
                // SetVoyageurIAPanel_New turns all five off again.
                Transform SelectionWorldCanvasDroite = sceneChoixPersonnage.transform.FindChild("fond/SelectionWorldCanvas/SelectionDroite");
                Transform SelectionWorldCanvasGauche = sceneChoixPersonnage.transform.FindChild("fond/SelectionWorldCanvas/SelectionGauche");
                Transform SelectionWorldCanvasPouvoirDroite = sceneChoixPersonnage.transform.FindChild("fond/SelectionWorldCanvas/SelectionPouvoirDroite");
                Transform SelectionWorldCanvasPouvoirGauche = sceneChoixPersonnage.transform.FindChild("fond/SelectionWorldCanvas/SelectionPouvoirGauche");
                Transform SelectionWorldCanvasIA = sceneChoixPersonnage.transform.FindChild("fond/SelectionWorldCanvas/SelectionIA");
                SelectionWorldCanvasDroite.gameObject.SetActive(true);
                SelectionWorldCanvasGauche.gameObject.SetActive(true);
                SelectionWorldCanvasPouvoirDroite.gameObject.SetActive(true);
                SelectionWorldCanvasPouvoirGauche.gameObject.SetActive(true);
                SelectionWorldCanvasIA.gameObject.SetActive(false);
                Transform ChoixGauche = sceneChoixPersonnage.transform.FindChild("ChoixGauche");
                ChoixGauche.gameObject.SetActive(true);


                // Any mesh left by an earlier call is looked up by its fixed name and destroyed,
                // so repeated calls do not stack models in the left slot.
                GameObject go = GameObject.Find("MeshChoix1");
                if (go != null)
                    Destroy(go);
                // The model is created at the UIManager's own transform, reparented under the
                // Personnage_Mesh anchor, and moved to local zero so it sits on the anchor. It is
                // then turned 140 degrees about its Y axis so the model is angled toward the
                // camera.
                GameObject personnageMesh = (GameObject)Instantiate(characterClassSetVoyageurPanel.prefab, transform.position, transform.rotation);
                personnageMesh.transform.SetParent(ChoixGauche.FindChild("Personnage_Mesh"));
                personnageMesh.name = "MeshChoix1";
                personnageMesh.transform.localPosition = Vector3.zero;
                personnageMesh.transform.rotation *= Quaternion.Euler(0, 140, 0);

                ChoixGauche.FindChild("Personnage_Image").GetComponent<SpriteRenderer>().sprite = characterClassSetVoyageurPanel.image;
                ChoixGauche.FindChild("Pouvoir_Image").GetComponent<SpriteRenderer>().sprite = characterClassSetVoyageurPanel.pouvoirIcon;
                // Prefixing with an empty string turns the coin count and the name into text for
                // the labels.
                ChoixGauche.FindChild("FondChoix/Coins_L/WorldCanvasCoin/Coin_Text").GetComponent<Text>().text = "" + characterClassSetVoyageurPanel.pieces;
                ChoixGauche.FindChild("WorldCanvas/Personnage_Text").GetComponent<Text>().text = "" + characterClassSetVoyageurPanel.nom;
                // The power description is localized and written into the label, but the label is
                // then disabled, so only the power icon shows until something else enables the
                // text.
                ChoixGauche.FindChild("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(characterClassSetVoyageurPanel.pouvoirDescription);
                ChoixGauche.FindChild("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().enabled = false;
                ChoixGauche.FindChild("Pouvoir_Image").GetComponent<SpriteRenderer>().enabled = true;


                // This is the second, independent draw for the right-hand panel, using the same
                // tutorial rule as the first.
                if (PlayerPrefs.GetInt("isTutorial") == 0)
                {
                    
                    characterClassSetVoyageurPanel = PlayerManager.pmscript.RandomCharacter();
                }
                else
                {
                    characterClassSetVoyageurPanel = PlayerManager.pmscript.FindCharacter(CharacterClass.CharacterName.Sasayakko);
                }

                saveCharacter.Add(characterClassSetVoyageurPanel);
                GameManager.gm.voyageurs.Remove(characterClassSetVoyageurPanel);
                Transform ChoixDroite = sceneChoixPersonnage.transform.FindChild("ChoixDroite");
                ChoixDroite.gameObject.SetActive(true);




                // The right panel mirrors the left one: it uses the name MeshChoix2, the anchor
                // under ChoixDroite, the Coins_R coin label, and the same 140-degree turn.
                go = GameObject.Find("MeshChoix2");
                if (go != null) Destroy(go);
                personnageMesh = (GameObject)Instantiate(characterClassSetVoyageurPanel.prefab, transform.position, transform.rotation);
                personnageMesh.transform.SetParent(ChoixDroite.FindChild("Personnage_Mesh").transform);
                personnageMesh.name = "MeshChoix2";
                personnageMesh.transform.localPosition = Vector3.zero;
                personnageMesh.transform.rotation *= Quaternion.Euler(0, 140, 0);

                ChoixDroite.FindChild("Personnage_Image").GetComponent<SpriteRenderer>().sprite = characterClassSetVoyageurPanel.image;
                ChoixDroite.FindChild("Pouvoir_Image").GetComponent<SpriteRenderer>().sprite = characterClassSetVoyageurPanel.pouvoirIcon;
                ChoixDroite.FindChild("FondChoix/Coins_R/WorldCanvasCoin/Coin_Text").GetComponent<Text>().text = "" + characterClassSetVoyageurPanel.pieces;
                ChoixDroite.FindChild("WorldCanvas/Personnage_Text").GetComponent<Text>().text = "" + characterClassSetVoyageurPanel.nom;
                ChoixDroite.FindChild("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(characterClassSetVoyageurPanel.pouvoirDescription);
                ChoixDroite.FindChild("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().enabled = false;
                ChoixDroite.FindChild("Pouvoir_Image").GetComponent<SpriteRenderer>().enabled = true;


                // The "Player N has to choose" banner only appears in a local game with no AI
                // players. N is howManyPlayers minus the players still without a character plus
                // one. Example: 4 players with 3 still to choose gives 4 - 3 + 1 = 2.
                if (GameManager.gm.onlineGame == false && PlayerManager.pmscript.howManyIAPlayers == 0)
                {
                    youChoose_feedback.transform.FindChild("Image/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("SmartLocalization.Z.Player") + (PlayerManager.pmscript.howManyPlayers - joueursSansVoyageur + 1) + LanguageManager.Instance.GetTextValue("SmartLocalization.Z.HasToChoose");
                    youChoose_feedback.SetActive(true);
                }
            }
        }
        // Every character in saveCharacter is added back to GameManager.gm.voyageurs, whether or
        // not the selection block ran in this call.
        foreach (CharacterClass ch in saveCharacter)
        {
            GameManager.gm.voyageurs.Add(ch);
        }
    }

    /// <summary>
    /// Update Ui selection element when IA player is selecting his character in CHARACTER SELECTION screen
    /// </summary>
    public void SetVoyageurIAPanel_New()
    {

        // Switches the screen from the choice layout to the waiting layout. All three choice
        // panels and all five selection highlights are hidden before WaitingChoix is shown.
        Transform WaitingChoix = sceneChoixPersonnage.transform.FindChild("WaitingChoix");
        Transform ChoixGauche = sceneChoixPersonnage.transform.FindChild("ChoixGauche");
        Transform ChoixDroite = sceneChoixPersonnage.transform.FindChild("ChoixDroite");
        Transform ChoixIA = sceneChoixPersonnage.transform.FindChild("ChoixIA");
        ChoixGauche.gameObject.SetActive(false);
        ChoixDroite.gameObject.SetActive(false);
        ChoixIA.gameObject.SetActive(false);

        Transform SelectionWorldCanvasDroite = sceneChoixPersonnage.transform.FindChild("fond/SelectionWorldCanvas/SelectionDroite");
        Transform SelectionWorldCanvasGauche = sceneChoixPersonnage.transform.FindChild("fond/SelectionWorldCanvas/SelectionGauche");
        Transform SelectionWorldCanvasPouvoirDroite = sceneChoixPersonnage.transform.FindChild("fond/SelectionWorldCanvas/SelectionPouvoirDroite");
        Transform SelectionWorldCanvasPouvoirGauche = sceneChoixPersonnage.transform.FindChild("fond/SelectionWorldCanvas/SelectionPouvoirGauche");
        Transform SelectionWorldCanvasIA = sceneChoixPersonnage.transform.FindChild("fond/SelectionWorldCanvas/SelectionIA");
        SelectionWorldCanvasDroite.gameObject.SetActive(false);
        SelectionWorldCanvasGauche.gameObject.SetActive(false);
        SelectionWorldCanvasPouvoirDroite.gameObject.SetActive(false);
        SelectionWorldCanvasPouvoirGauche.gameObject.SetActive(false);
        SelectionWorldCanvasIA.gameObject.SetActive(false);

        WaitingChoix.gameObject.SetActive(true);
        // In tutorial mode ("isTutorial" equal to 1) the guide panel is opened on top of the
        // waiting screen.
        if (PlayerPrefs.GetInt("isTutorial") == 1)
        {
            guideBeforeStartGame_Panel.SetActive(true);
        }

        // Online games only hide the waiting button. Local games keep the button, replace the main
        // waiting text with the localized "all travelers" string, and hide the second text line.
        if (GameManager.gm.onlineGame)
        {
            WaitingChoix.FindChild("WaitingWorldCanvas/Button").gameObject.SetActive(false);
        }
        else
        {
            WaitingChoix.FindChild("WaitingWorldCanvas/Waiting_Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("SmartLocalization.SceneChoixPersonnage.AllTravelers");
            WaitingChoix.FindChild("WaitingWorldCanvas/Waiting_Text2").gameObject.SetActive(false);
        }
        // With exactly four players, both the image row and the mesh row are shifted 0.77 units
        // along local X. Other player counts keep the positions set in the scene.
        if (PlayerManager.pmscript.howManyPlayers == 4)
        {
            WaitingChoix.FindChild("Personnage_Meshs").localPosition = new Vector3(0.77f, 0, 0);
            WaitingChoix.FindChild("Personnage_Images").localPosition = new Vector3(0.77f, 0, 0);
        }
        // Human players fill slots 1, 2, … in the order of the players list. Each human is
        // expected to already have a personnage here, because its image, prefab and name are read
        // without a null check.
        int slot = 0;
        foreach (GameObject player in PlayerManager.pmscript.players)
        {
            PlayerClass pc = player.GetComponent<PlayerClass>();
            if (pc.isIA == false)
            {
                slot++;
                // The slot's sprite is set here. The AI loop below treats a slot whose sprite is
                // still null as free.
                WaitingChoix.FindChild("Personnage_Images/Personnage_Image" + slot).GetComponent<SpriteRenderer>().sprite = pc.personnage.image;

                GameObject personnageMesh = (GameObject)Instantiate(pc.personnage.prefab, transform.position, transform.rotation);
                personnageMesh.transform.SetParent(WaitingChoix.FindChild("Personnage_Meshs/Personnage_Mesh" + slot));
                personnageMesh.name = "MeshJoueur";
                personnageMesh.transform.localPosition = Vector3.zero;
                // Waiting-screen meshes turn 150 degrees, not the 140 used on the choice panels.
                // Each filled slot gets its shadow, the shadow's canvas and the character-name
                // label turned on.
                personnageMesh.transform.rotation *= Quaternion.Euler(0, 150, 0);
                WaitingChoix.FindChild("Personnage_Meshs/Personnage_Mesh" + slot + "/shadow").gameObject.SetActive(true);
                WaitingChoix.FindChild("Personnage_Meshs/Personnage_Mesh" + slot + "/shadow/Canvas").gameObject.SetActive(true);
                WaitingChoix.FindChild("Personnage_Meshs/Personnage_Mesh" + slot + "/shadow/Canvas/PlayerName_Text").GetComponent<Text>().text = pc.personnage.nom.ToString();
            }
        }
        foreach (GameObject player in PlayerManager.pmscript.players)
        {

            // Only AI players that have no character yet are handled. AI players that already have
            // one are left as they are, and get no slot on this screen.
            if (player.GetComponent<PlayerClass>().isIA && player.GetComponent<PlayerClass>().personnage == null)
            {

                PlayerClass iaPlayerClass = null;
                iaPlayerClass = player.GetComponent<PlayerClass>();
                currentPlayerVoyageurSelection = player;
                // Each AI pick is saved and removed from voyageurs before the next AI player is
                // handled, and all picks are restored at the end.
                CharacterClass character = PlayerManager.pmscript.RandomCharacter();
                saveCharacter.Add(character);
                GameManager.gm.voyageurs.Remove(character);
                // The AI profile is set from the chosen character's name before the character is
                // assigned to the player.
                currentPlayerVoyageurSelection.GetComponent<IAScript>().DeterminerProfils(character.name);
                string chara = "" + character.nom;
                // The string form of the character's nom is passed to ChoseCharacterPlayer. A
                // value of "Zen Emon" is rewritten without its space first.
                if (chara == "Zen Emon")
                {
                    chara = "ZenEmon";
                }

                // After ChoseCharacterPlayer runs, iaPlayerClass.personnage is read below to fill
                // the slot, so this call has to come before the slot loop.
                PlayerManager.pmscript.ChoseCharacterPlayer(iaPlayerClass, chara);
                SetMeshCharacter(currentPlayerVoyageurSelection);

                // Scans slots 1 to howManyPlayers for the first one whose sprite is still null and
                // fills it with this AI's character. Example: with 3 players and two humans in
                // slots 1 and 2, the AI lands in slot 3. If every slot is already filled, nothing
                // is drawn for this AI.
                for (int i = 1; i <= PlayerManager.pmscript.howManyPlayers; i++)
                {
                    if (WaitingChoix.FindChild("Personnage_Images/Personnage_Image" + i).GetComponent<SpriteRenderer>().sprite == null)
                    {
                        WaitingChoix.FindChild("Personnage_Images/Personnage_Image" + i).GetComponent<SpriteRenderer>().sprite = iaPlayerClass.personnage.image;
                        GameObject personnageMesh = (GameObject)Instantiate(iaPlayerClass.personnage.prefab, transform.position, transform.rotation);
                        personnageMesh.transform.SetParent(WaitingChoix.FindChild("Personnage_Meshs/Personnage_Mesh" + i));
                        personnageMesh.name = "MeshJoueur";
                        personnageMesh.transform.localPosition = Vector3.zero;
                        personnageMesh.transform.rotation *= Quaternion.Euler(0, 150, 0);
                        WaitingChoix.FindChild("Personnage_Meshs/Personnage_Mesh" + i + "/shadow").gameObject.SetActive(true);
                        WaitingChoix.FindChild("Personnage_Meshs/Personnage_Mesh" + i + "/shadow/Canvas").gameObject.SetActive(true);
                        WaitingChoix.FindChild("Personnage_Meshs/Personnage_Mesh" + i + "/shadow/Canvas/PlayerName_Text").GetComponent<Text>().text = character.nom.ToString();
                        // Setting i past howManyPlayers ends the scan right after the first free
                        // slot is filled, so one AI never takes two slots.
                        i = PlayerManager.pmscript.howManyPlayers + 1;
                    }
                }

            }
        }
        // As in SetVoyageurPanel_New, the whole saveCharacter list is added back to
        // GameManager.gm.voyageurs after the picks.
        foreach (CharacterClass ch in saveCharacter)
        {
            GameManager.gm.voyageurs.Add(ch);
        }


    }

    /// <summary>
    /// Setup of the HIROSHIGE character power panel
    /// </summary>
    public void SetHiroshigePanel()
    {
        // Every power panel opens the same way: close whatever panel is open, activate the shared
        // panel, set the Animator's "toShow" flag, and enable this character's own sub-panel. The
        // player loop reads personnage.nom for every player, so each player must already have a
        // character.
        CloseCharacterPouvoirPanel();
        characterPouvoir_Panel.SetActive(true);
        characterPouvoir_Panel.GetComponent<Animator>().SetBool("toShow", true);
        characterPouvoir_Panel.transform.FindChild("Panel/Hiroshige_Panel").gameObject.SetActive(true);
        foreach (GameObject player in PlayerManager.pmscript.players)
        {
            if (player.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.Hiroshige)
            {
                // Unlike the other panels, this one only replaces the power icon and leaves the
                // portrait image and the name text unchanged.
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait/CharacterPouvoir_Image").GetComponent<Image>().sprite = player.GetComponent<PlayerClass>().personnage.pouvoirIcon;
                characterPouvoir_Panel.transform.FindChild("Panel/Hiroshige_Panel/Text/Mer_Image/Background/NiveauText").GetComponent<Text>().text = "" + player.GetComponent<PlayerClass>().niveauPanoramaMer;
                // Each panorama shows its level and turns on its Completed marker only when the
                // level equals its own target: 5 for sea, 4 for mountain, 3 for rice field.
                // Example: niveauPanoramaMer 5 shows the marker, and 4 hides it.
                if (player.GetComponent<PlayerClass>().niveauPanoramaMer == 5)
                {
                    characterPouvoir_Panel.transform.FindChild("Panel/Hiroshige_Panel/Text/Mer_Image/Completed").gameObject.SetActive(true);
                }
                else
                {
                    characterPouvoir_Panel.transform.FindChild("Panel/Hiroshige_Panel/Text/Mer_Image/Completed").gameObject.SetActive(false);
                }
                characterPouvoir_Panel.transform.FindChild("Panel/Hiroshige_Panel/Text/Montagne_Image/Background/NiveauText").GetComponent<Text>().text = "" + player.GetComponent<PlayerClass>().niveauPanoramaMontagne;
                if (player.GetComponent<PlayerClass>().niveauPanoramaMontagne == 4)
                {
                    characterPouvoir_Panel.transform.FindChild("Panel/Hiroshige_Panel/Text/Montagne_Image/Completed").gameObject.SetActive(true);
                }
                else
                {
                    characterPouvoir_Panel.transform.FindChild("Panel/Hiroshige_Panel/Text/Montagne_Image/Completed").gameObject.SetActive(false);
                }
                characterPouvoir_Panel.transform.FindChild("Panel/Hiroshige_Panel/Text/Riziere_Image/Background/NiveauText").GetComponent<Text>().text = "" + player.GetComponent<PlayerClass>().niveauPanoramaRiziere;
                if (player.GetComponent<PlayerClass>().niveauPanoramaRiziere == 3)
                {
                    characterPouvoir_Panel.transform.FindChild("Panel/Hiroshige_Panel/Text/Riziere_Image/Completed").gameObject.SetActive(true);
                }
                else
                {
                    characterPouvoir_Panel.transform.FindChild("Panel/Hiroshige_Panel/Text/Riziere_Image/Completed").gameObject.SetActive(false);
                }
                // The rest of the panel is filled by SetCharacterPanel from the same PlayerClass,
                // after the panorama rows are set.
                SetCharacterPanel(player.GetComponent<PlayerClass>());
            }
        }
    }

    /// <summary>
    /// Setup of the SATSUKI character power panel
    /// </summary>
    public void SetSatsukiPanel()
    {
        CloseCharacterPouvoirPanel();
        characterPouvoir_Panel.SetActive(true);
        characterPouvoir_Panel.GetComponent<Animator>().SetBool("toShow", true);
        characterPouvoir_Panel.transform.FindChild("Panel/Satsuki_Panel").gameObject.SetActive(true);
        foreach (GameObject player in PlayerManager.pmscript.players)
        {
            if (player.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.Satsuki)
            {
                // Portrait, name and power icon are set here, and the remaining content is left to
                // SetCharacterPanel.
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait").GetComponent<Image>().sprite = player.GetComponent<PlayerClass>().personnage.portrait;
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait/Text").GetComponent<Text>().text = player.GetComponent<PlayerClass>().personnage.nom.ToString();
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait/CharacterPouvoir_Image").GetComponent<Image>().sprite = player.GetComponent<PlayerClass>().personnage.pouvoirIcon;
                SetCharacterPanel(player.GetComponent<PlayerClass>());

            }
        }
    }

    /// <summary>
    /// Setup of the YOSHIYASU character power panel
    /// </summary>
    public void SetYoshiyasuPanel()
    {
        CloseCharacterPouvoirPanel();
        characterPouvoir_Panel.SetActive(true);
        characterPouvoir_Panel.GetComponent<Animator>().SetBool("toShow", true);
        characterPouvoir_Panel.transform.FindChild("Panel/Yoshiyasu_Panel").gameObject.SetActive(true);
        foreach (GameObject player in PlayerManager.pmscript.players)
        {
            if (player.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.Yoshiyasu)
            {
                // This follows the same pattern as the Satsuki panel, matching on Yoshiyasu and
                // passing the player on to SetCharacterPanel.
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait").GetComponent<Image>().sprite = player.GetComponent<PlayerClass>().personnage.portrait;
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait/Text").GetComponent<Text>().text = player.GetComponent<PlayerClass>().personnage.nom.ToString();
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait/CharacterPouvoir_Image").GetComponent<Image>().sprite = player.GetComponent<PlayerClass>().personnage.pouvoirIcon;
                SetCharacterPanel(player.GetComponent<PlayerClass>());

            }
        }
    }

    /// <summary>
    /// Setup of the ZEN EMON character power panel
    /// </summary>
    public void SetZenEmonPanel()
    {
        CloseCharacterPouvoirPanel();
        characterPouvoir_Panel.SetActive(true);
        characterPouvoir_Panel.GetComponent<Animator>().SetBool("toShow", true);
        characterPouvoir_Panel.transform.FindChild("Panel/ZenEmon_Panel").gameObject.SetActive(true);
        foreach (GameObject player in PlayerManager.pmscript.players)
        {

            if (player.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.ZenEmon)
            {
                // The portrait is replaced only for a human player. For an AI player, the portrait
                // keeps whatever sprite the shared panel already had, while the name, icon and
                // description are still updated.
                if (player.GetComponent<PlayerClass>().isIA == false)
                    characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait").GetComponent<Image>().sprite = player.GetComponent<PlayerClass>().personnage.portrait;
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait/Text").GetComponent<Text>().text = player.GetComponent<PlayerClass>().personnage.nom.ToString();
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait/CharacterPouvoir_Image").GetComponent<Image>().sprite = player.GetComponent<PlayerClass>().personnage.pouvoirIcon;
                // The localized power description is written directly here, and no
                // SetCharacterPanel call follows.
                characterPouvoir_Panel.transform.FindChild("Panel/PouvoirText_Panel/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(player.GetComponent<PlayerClass>().personnage.pouvoirDescription);
            }
        }
    }

    /// <summary>
    /// Setup of the CHUUBEI character power panel
    /// </summary>
    public void SetChuubeiPanel(CardClass c)
    {
        CloseCharacterPouvoirPanel();
        characterPouvoir_Panel.SetActive(true);
        characterPouvoir_Panel.GetComponent<Animator>().SetBool("toShow", true);
        characterPouvoir_Panel.transform.FindChild("Panel/Chuubei_Panel").gameObject.SetActive(true);
        foreach (GameObject player in PlayerManager.pmscript.players)
        {
            if (player.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.Chuubei)
            {
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait").GetComponent<Image>().sprite = player.GetComponent<PlayerClass>().personnage.portrait;
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait/Text").GetComponent<Text>().text = player.GetComponent<PlayerClass>().personnage.nom.ToString();
                characterPouvoir_Panel.transform.FindChild("Panel/PouvoirText_Panel/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(player.GetComponent<PlayerClass>().personnage.pouvoirDescription);
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait/CharacterPouvoir_Image").GetComponent<Image>().sprite = player.GetComponent<PlayerClass>().personnage.pouvoirIcon;
                // The card c passed in supplies the collection icon and name shown as the
                // encounter bonus, alongside the Chuubei player's portrait, name, power icon and
                // description.
                characterPouvoir_Panel.transform.FindChild("Panel/Chuubei_Panel/RencontreBonus_Image").GetComponent<Image>().sprite = c.iconCollection;
                characterPouvoir_Panel.transform.FindChild("Panel/Chuubei_Panel/RencontreBonus_Image/Nom_Text").GetComponent<Text>().text = c.nom;
                // A card named "Shokunin" shows its shokuninItem's icon and enables the family
                // image with that item's family sprite. Any other card shows its rencontreGain
                // sprite and hides the family image, so a family icon from an earlier Shokunin
                // card does not stay on screen.
                if (c.nom != "Shokunin")
                {
                    characterPouvoir_Panel.transform.FindChild("Panel/Chuubei_Panel/RencontreBonus_Image/Effet_Image").GetComponent<Image>().sprite = c.rencontreGain;
                    characterPouvoir_Panel.transform.FindChild("Panel/Chuubei_Panel/RencontreBonus_Image/Famille_Image").GetComponent<Image>().enabled = false;
                }
                else
                {
                    characterPouvoir_Panel.transform.FindChild("Panel/Chuubei_Panel/RencontreBonus_Image/Effet_Image").GetComponent<Image>().sprite = c.shokuninItem.iconCollection;
                    characterPouvoir_Panel.transform.FindChild("Panel/Chuubei_Panel/RencontreBonus_Image/Famille_Image").GetComponent<Image>().enabled = true;
                    characterPouvoir_Panel.transform.FindChild("Panel/Chuubei_Panel/RencontreBonus_Image/Famille_Image").GetComponent<Image>().sprite = c.shokuninItem.familleSprite;
                }

            }
        }
    }

    /// <summary>
    /// Setup of the KINKO character power panel
    /// </summary>
    public void SetKinkoPanel()
    {
        CloseCharacterPouvoirPanel();
        characterPouvoir_Panel.SetActive(true);
        characterPouvoir_Panel.GetComponent<Animator>().SetBool("toShow", true);
        characterPouvoir_Panel.transform.FindChild("Panel/Kinko_Panel").gameObject.SetActive(true);
        foreach (GameObject player in PlayerManager.pmscript.players)
        {
            if (player.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.Kinko)
            {
                // The Kinko panel fills portrait, name, power icon and localized description for
                // the player holding Kinko, without calling SetCharacterPanel.
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait").GetComponent<Image>().sprite = player.GetComponent<PlayerClass>().personnage.portrait;
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait/Text").GetComponent<Text>().text = player.GetComponent<PlayerClass>().personnage.nom.ToString();
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait/CharacterPouvoir_Image").GetComponent<Image>().sprite = player.GetComponent<PlayerClass>().personnage.pouvoirIcon;
                characterPouvoir_Panel.transform.FindChild("Panel/PouvoirText_Panel/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(player.GetComponent<PlayerClass>().personnage.pouvoirDescription);
            }
        }
    }

    /// <summary>
    /// Setup of the MITSUKUNI character power panel
    /// </summary>
    public void SetMitsukuniPanel()
    {
        CloseCharacterPouvoirPanel();
        characterPouvoir_Panel.SetActive(true);
        characterPouvoir_Panel.GetComponent<Animator>().SetBool("toShow", true);
        characterPouvoir_Panel.transform.FindChild("Panel/Mitsukuni_Panel").gameObject.SetActive(true);
        foreach (GameObject player in PlayerManager.pmscript.players)
        {
            if (player.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.Mitsukuni)
            {
                // The Mitsukuni panel uses the same four fields as the Kinko panel, for the player
                // holding Mitsukuni.
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait").GetComponent<Image>().sprite = player.GetComponent<PlayerClass>().personnage.portrait;
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait/Text").GetComponent<Text>().text = player.GetComponent<PlayerClass>().personnage.nom.ToString();
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait/CharacterPouvoir_Image").GetComponent<Image>().sprite = player.GetComponent<PlayerClass>().personnage.pouvoirIcon;
                characterPouvoir_Panel.transform.FindChild("Panel/PouvoirText_Panel/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(player.GetComponent<PlayerClass>().personnage.pouvoirDescription);

            }
        }
    }

    /// <summary>
    /// Setup of the SASAYAKKO character power panel
    /// </summary>
    public void SetSasayakkoPanel()
    {
        CloseCharacterPouvoirPanel();
        characterPouvoir_Panel.SetActive(true);
        characterPouvoir_Panel.GetComponent<Animator>().SetBool("toShow", true);
        characterPouvoir_Panel.transform.FindChild("Panel/Sasayakko_Panel").gameObject.SetActive(true);
        foreach (GameObject player in PlayerManager.pmscript.players)
        {
            if (player.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.Sasayakko)
            {
                // The Sasayakko panel follows the same pattern, for the player whose character is
                // Sasayakko.
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait").GetComponent<Image>().sprite = player.GetComponent<PlayerClass>().personnage.portrait;
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait/Text").GetComponent<Text>().text = player.GetComponent<PlayerClass>().personnage.nom.ToString();
                characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait/CharacterPouvoir_Image").GetComponent<Image>().sprite = player.GetComponent<PlayerClass>().personnage.pouvoirIcon;
                characterPouvoir_Panel.transform.FindChild("Panel/PouvoirText_Panel/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(player.GetComponent<PlayerClass>().personnage.pouvoirDescription);
            }
        }
    }
}
