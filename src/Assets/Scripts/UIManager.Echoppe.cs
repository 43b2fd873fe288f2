/*
 * Runs the shop scene and a set of panel helpers for the shared UIManager. A tap on a souvenir
 * slot goes to SelectEchoppeItem: the first tap selects the slot and previews its victory points,
 * and a second tap buys it through AcheterEchoppeItem. AcheterEchoppeItem prices the purchase
 * according to the current player's character, using the EtablitEchoppeScript purchase counter and
 * shopping list. QuitEchoppe puts unbought cards back under the souvenir deck. The remaining
 * methods reset or close panels, refresh score medallions and place player medallions on the map
 * by turn order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using ExitGames.Client.Photon;

public partial class UIManager : MonoBehaviour
{
    //Fonctions liées à l'echoppe
    public void SelectEchoppeItem(GameObject item)
    {
        // The tapped object and the "Objet" animator are siblings under one slot root, and the
        // slot root also holds "Panneauprix". The animator's isSelected flag is what makes this a
        // two-tap flow: select first, then buy.
        GameObject objetitem = item.transform.parent.FindChild("Objet").gameObject;
        Animator anim = objetitem.GetComponent<Animator>();
        if (!anim.GetBool("isSelected"))
        {/* sélection de l'item sans l'achat*/
            // This collider is switched off by SetItemsAnimatorsEtablit, so the price panel only
            // becomes clickable once its slot is selected.
            BoxCollider panneauPrixCollider = item.transform.parent.FindChild("Panneauprix").GetComponent<BoxCollider>();
            panneauPrixCollider.enabled = true;

            GameManager.gm.audioManager.transform.FindChild("Sfx/ButtonGeneric").GetComponent<AudioSource>().Play();
            // Deselects the other slots, so at most one slot is in the selected state when the
            // purchase tap arrives.
            SetOtherItemsAnimators(item);
            sceneShop.transform.FindChild("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.MarchandAreYouSure");
            // Records the localization key next to the text it just set, so the component knows
            // which key the current dialogue came from.
            ChangeTextDynamicScript script = sceneShop.transform.FindChild("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<ChangeTextDynamicScript>();
            script.baliseLocalizationName = "SmartLocalization.MainScene.MarchandAreYouSure";
            
            anim.SetBool("isSelected", true);
            anim.SetBool("isDisapeared", false);
            item.transform.parent.FindChild("Panneauprix/Souvenir_Canvas/Souvenir_Name").gameObject.SetActive(true);

            // Builds the candidate sets for the points preview from families 1 to 9. A family is
            // dropped if any card already in it shares the offered card's familleSprite.
            List<List<CardClass>> allSetHistory = new List<List<CardClass>>();
            for (int i = 1; i < 10; i++)
            {
                List<CardClass> currentFamilyCards = PlayerManager.pmscript.FindASouvenirSet(currentPlayer.GetComponent<PlayerClass>(), i);
                Boolean theSameFamily=false;
                foreach (CardClass famcards in currentFamilyCards)
                {
                    // An empty family has no cards, so it can never match here and is always kept
                    // as a candidate.
                    if (famcards.familleSprite==item.transform.parent.GetComponent<ItemSouvenirEchoppeScript>().cardAttributed.familleSprite)
                    {
                        theSameFamily = true;
                    }
                }
                if (!theSameFamily)
                {
                    allSetHistory.Add(currentFamilyCards);
                }
            }

            // Maps the size of each kept set to points: 3 cards give 7, 2 give 5, 1 gives 3 and 0
            // gives 1, and the best value is shown. For example, kept sets of sizes 2, 0 and 0
            // show "+5".
            int maxPoints = 0;
            for (int i = 0; i < allSetHistory.Count; i++)
            {
                int points = 0;
                switch (allSetHistory[i].Count)
                {
                    case 3:
                        points = 7;
                        break;
                    case 2:
                        points = 5;
                        break;
                    case 1:
                        points = 3;
                        break;
                    case 0:
                        points = 1;
                        break;
                    // A set of four or more cards scores 0 here. If no set is kept, the preview
                    // reads "+0".
                    default:
                        break;
                }
                if (points > maxPoints)
                {
                    maxPoints = points;
                }
            }

            item.transform.parent.FindChild("Panneauprix/Souvenir_Canvas/Souvenir_Name/cartouche_PV_img/PV_Text").GetComponent<Text>().text = "+" + maxPoints;
        }
        else
        { /* vente de l'item*/
            GameManager.gm.audioManager.transform.FindChild("Sfx/CoinSound").GetComponent<AudioSource>().Play();
            // The buy decision and any coin change happen inside AcheterEchoppeItem. This branch
            // only updates the visuals from its result.
            if (AcheterEchoppeItem(item.transform.parent.GetComponent<ItemSouvenirEchoppeScript>().cardAttributed))
            {
                // Disables both colliders so a bought slot can't be selected or bought again.
                BoxCollider boxcol = anim.GetComponent<BoxCollider>();
                boxcol.enabled = false;
                BoxCollider boxitem = item.GetComponent<BoxCollider>();
                boxitem.enabled = false;

                item.transform.parent.FindChild("Panneauprix").gameObject.SetActive(false);
                item.transform.parent.FindChild("Objet/item").GetComponent<Animator>().SetBool("isShow", true);
                anim.SetBool("isDisapeared", true);

                // Shows the bought card's icon on the workbench token. AddEchoppeItemToCollection
                // later hides this token again.
                item.transform.parent.parent.FindChild("Etablis/Carte_Souvenir").GetComponent<Animator>().SetBool("isAppeared", true);
                item.transform.parent.parent.FindChild("Etablis/Carte_Souvenir").GetComponent<SpriteRenderer>().sprite = item.transform.parent.GetComponent<ItemSouvenirEchoppeScript>().cardAttributed.iconCollection;

                CalculFamilyCollectionWhenEchoppe();
                sceneShop.transform.FindChild("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.MarchandThanks");
                ChangeTextDynamicScript script = sceneShop.transform.FindChild("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<ChangeTextDynamicScript>();
                script.baliseLocalizationName = "SmartLocalization.MainScene.MarchandThanks";
                anim.SetBool("isSelected", false);

                // For ZenEmon, the price of the first purchase differs from later ones (see
                // AcheterEchoppeItem), so all three price panels are redrawn after each buy.
                if (currentPlayer.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.ZenEmon)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        CardClass souvenir = GameObject.Find("SceneEchoppe/Etablit/Souvenir" + (i + 1)).GetComponent<ItemSouvenirEchoppeScript>().cardAttributed;
                        GameObject.Find("SceneEchoppe/Etablit/Souvenir" + (i + 1)).GetComponent<ItemSouvenirEchoppeScript>().RefreshPanneauPrix(souvenir);
                    }
                }

                // A tutorial step that runs once: the firstSouvenirBought flag stops it from
                // firing on later purchases.
                if (PlayerPrefs.GetInt("isTutorial") == 1 && !CameraNewControlsScript.ccs.tutoShopDone && !CameraNewControlsScript.ccs.firstSouvenirBought)
                {
                    CameraNewControlsScript.ccs.firstSouvenirBought = true;
                    guideFirstInn_Panel.transform.FindChild("DialogueBox_InsideShop").gameObject.SetActive(false);
                    guideFirstInn_Panel.transform.FindChild("DialogueBox_BoughtItem").gameObject.SetActive(true);
                    guideIntro_Panel.GetComponent<Animator>().SetTrigger("Show");
                }
            }
            else
            {
                // A refused purchase leaves the slot buyable. Clearing isSelected means the next
                // tap starts over at the selection step.
                sceneShop.transform.FindChild("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.MarchandSorry");
                ChangeTextDynamicScript script = sceneShop.transform.FindChild("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<ChangeTextDynamicScript>();
                script.baliseLocalizationName = "SmartLocalization.MainScene.MarchandSorry";
                anim.SetBool("isSelected", false);
            }
        }
    }
    /// <summary>
    /// Hides the workbench card token that was shown on purchase and plays its disintegration
    /// sound.
    /// </summary>
    public void AddEchoppeItemToCollection()
    {
        GameObject cardtoken = GameObject.Find("Etablis/Carte_Souvenir");
        cardtoken.GetComponent<Animator>().SetBool("isAppeared", false);
        GameObject desintegrationSound = GameObject.Find("Etablis/Carte_Souvenir/DesintegrationSound");
        desintegrationSound.GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Fully resets all three slots: none selected or disappeared, every price panel visible with
    /// its name label hidden. The merchant's default line is also set, once per iteration but with
    /// the same value each time.
    /// </summary>
    public void SetItemsAnimators()
    {
        for (int j = 0; j < 3; j++)
        {
            GameObject objetitem = GameObject.Find("SceneEchoppe/Etablit/Souvenir" + (j + 1) + "/Objet");
            Animator anim = objetitem.GetComponent<Animator>();
            anim.SetBool("isSelected", false);
            anim.SetBool("isDisapeared", false);
            objetitem.transform.parent.FindChild("Panneauprix").gameObject.SetActive(true);
            objetitem.transform.parent.FindChild("Panneauprix/Souvenir_Canvas/Souvenir_Name").gameObject.SetActive(false);
            sceneShop.transform.FindChild("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("SmartLocalization.Game.MarchandDialogue");
            ChangeTextDynamicScript script = sceneShop.transform.FindChild("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<ChangeTextDynamicScript>();
            script.baliseLocalizationName = "SmartLocalization.Game.MarchandDialogue";
        }
    }
    /// <summary>
    /// Like SetItemsAnimators, but keeps the visibility of each price panel, so panels hidden by a
    /// purchase stay hidden. It does not update baliseLocalizationName.
    /// </summary>
    public void SetItemsAnimatorsEtablit()
    {
        for (int j = 0; j < 3; j++)
        {
            GameObject objetitem = GameObject.Find("SceneEchoppe/Etablit/Souvenir" + (j + 1) + "/Objet");
            Animator anim = objetitem.GetComponent<Animator>();
            anim.SetBool("isSelected", false);
            anim.SetBool("isDisapeared", false);
            // Only slots whose price panel is still shown get their collider turned off. That
            // collider comes back on when the slot is selected.
            if (objetitem.transform.parent.FindChild("Panneauprix").gameObject.activeSelf)
            {
                objetitem.transform.parent.FindChild("Panneauprix").gameObject.SetActive(true);
                BoxCollider boxitem = objetitem.transform.parent.FindChild("Panneauprix").GetComponent<BoxCollider>();
                boxitem.enabled = false;
                objetitem.transform.parent.FindChild("Panneauprix/Souvenir_Canvas/Souvenir_Name").gameObject.SetActive(false);
            }
            sceneShop.transform.FindChild("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("SmartLocalization.Game.MarchandDialogue");
        }
    }
    /// <summary>
    /// Deselects every slot except the one whose "Objet" is currentitem. Slots already bought keep
    /// their price panel hidden, because the activeSelf check leaves them untouched.
    /// </summary>
    public void SetOtherItemsAnimators(GameObject currentitem)
    {
        for (int j = 0; j < 3; j++)
        {
            GameObject objetitem = GameObject.Find("SceneEchoppe/Etablit/Souvenir" + (j + 1) + "/Objet");
            if (objetitem != currentitem)
            {
                Animator anim = objetitem.GetComponent<Animator>();
                anim.SetBool("isSelected", false);
                anim.SetBool("isDisapeared", false);
                if (objetitem.transform.parent.FindChild("Panneauprix").gameObject.activeSelf)
                {
                    objetitem.transform.parent.FindChild("Panneauprix").gameObject.SetActive(true);
                    objetitem.transform.parent.FindChild("Panneauprix/Souvenir_Canvas/Souvenir_Name").gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Returns whether the player could afford the card. On success it charges the player, removes
    /// the card from GameManager.gm.selectedCards and decrements howManySouvenirToBuy. The price
    /// rule depends on the character, and a counter still at 3 marks the visit's first purchase.
    /// </summary>
    public bool AcheterEchoppeItem(CardClass c)
    {
        // After this call, saveEchoppeToggle holds at most the one card bought by this call.
        saveEchoppeToggle.Clear();
        saveEchoppeToggle.TrimExcess();
        if (currentPlayer.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.Sasayakko)
        {
            // Sasayakko's first purchase is a plain cost check. Adding the card to shoppingList
            // starts the basket that the discount below is computed from.
            if (GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy == 3)
            {
                if (c.cout <= currentPlayer.GetComponent<PlayerClass>().piece)
                { /*le joueur achete*/
                    saveEchoppeToggle.Add(c);
                    c.AcheterSouvenir(currentPlayer.GetComponent<PlayerClass>(), c);
                    GameManager.gm.selectedCards.Remove(c);
                    GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().shoppingList.Add(c);
                    GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy -= 1;
                    return true;
                }
                return false;
            }
            else
            {
                // For later purchases, the amount already charged for the basket is handed back
                // provisionally. The new basket's charge, the total minus its cheapest card, is
                // then compared against that balance.
                int soldepiecesProvisoire = currentPlayer.GetComponent<PlayerClass>().piece + SoldePieceSasayakkoPouvoir();
                int supposedCosts = CalculerCoutPanierSasayakkoPouvoir(c);
                if (soldepiecesProvisoire >= supposedCosts)
                { /*le joueur achete*/
                    saveEchoppeToggle.Add(c);
                    // Whatever AcheterSouvenir does to piece, the assignment below overwrites it.
                    // The net result is that the player pays for the whole basket except its
                    // cheapest card.
                    currentPlayer.GetComponent<PlayerClass>().piece = soldepiecesProvisoire + c.cout;
                    c.AcheterSouvenir(currentPlayer.GetComponent<PlayerClass>(), c);
                    GameManager.gm.selectedCards.Remove(c);
                    GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().shoppingList.Add(c);
                    GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy -= 1;
                    // A worked case: 5 coins left with basket [4], and the new card costs 3.
                    // Provisional = 5 + 4 = 9, and the new charge for [4,3] = 7 − 3 = 4, so coins
                    // end at 9 − 4 = 5.
                    currentPlayer.GetComponent<PlayerClass>().piece = soldepiecesProvisoire - SoldePieceSasayakkoPouvoir();
                    /* synchro network */
                    if (GameManager.gm.onlineGame)
                    {
                        // Sends the final coin count to the other clients so every machine agrees
                        // on it.
                        PlayerManager.pmscript.photonView.RPC("ForcedSetPlayerCoins", PhotonTargets.Others, currentPlayer.GetComponent<PlayerClass>().id, currentPlayer.GetComponent<PlayerClass>().piece);
                    }
                    RefreshPlayersInfos();
                    return true;
                }
                return false;
            }
            
        }
        else if(currentPlayer.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.ZenEmon)
        {
            if (GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy == 3)
            {
                // ZenEmon's first purchase needs only at least one coin, whatever the card costs.
                if(currentPlayer.GetComponent<PlayerClass>().piece > 0)
                {
                    saveEchoppeToggle.Add(c);
                    // Raises piece by the card's cost less one before AcheterSouvenir runs.
                    currentPlayer.GetComponent<PlayerClass>().piece = currentPlayer.GetComponent<PlayerClass>().piece + c.cout - 1;
                    c.AcheterSouvenir(currentPlayer.GetComponent<PlayerClass>(), c);
                    GameManager.gm.selectedCards.Remove(c);
                    // Unlike the Sasayakko branch, this branch does not add to shoppingList.
                    GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy -= 1;
                    /* synchro network */
                    if (GameManager.gm.onlineGame)
                    {
                        PlayerManager.pmscript.photonView.RPC("ForcedSetPlayerCoins", PhotonTargets.Others, currentPlayer.GetComponent<PlayerClass>().id, currentPlayer.GetComponent<PlayerClass>().piece);
                    }

                    RefreshPlayersInfos();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (c.cout <= currentPlayer.GetComponent<PlayerClass>().piece)
                { /*le joueur achete*/
                    saveEchoppeToggle.Add(c);
                    c.AcheterSouvenir(currentPlayer.GetComponent<PlayerClass>(), c);
                    GameManager.gm.selectedCards.Remove(c);
                    GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy -= 1;
                    /* synchro network */
                    if (GameManager.gm.onlineGame)
                    {
                        PlayerManager.pmscript.photonView.RPC("ForcedSetPlayerCoins", PhotonTargets.Others, currentPlayer.GetComponent<PlayerClass>().id, currentPlayer.GetComponent<PlayerClass>().piece);
                    }
                    RefreshPlayersInfos();
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        else
        {
            // Characters without a shop power pay normally, and this branch sends no network sync
            // and no score refresh.
            if (c.cout <= currentPlayer.GetComponent<PlayerClass>().piece)
            { /*le joueur achete*/
                saveEchoppeToggle.Add(c);
                c.AcheterSouvenir(currentPlayer.GetComponent<PlayerClass>(), c);
                GameManager.gm.selectedCards.Remove(c);
                GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy -= 1;
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Returns the cost of the cheapest card in the shop basket, or 0 if the basket holds exactly
    /// one card. An empty basket also gives 0, because the loop never runs.
    /// </summary>
    int RembourserLeMoinCherSasayakkoPouvoir()
    {
        List<CardClass> shoppingList = GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().shoppingList;
        if (shoppingList.Count == 1)
        {
            return 0;
        }
        else
        {
            int coutMoinsCher = 0;
            foreach (CardClass c in shoppingList)
            {
                // 0 serves as the "no value yet" marker, so a card costing 0 is replaced by the
                // next card's cost. For example, [0,3] returns 3.
                if (coutMoinsCher == 0)
                {
                    coutMoinsCher = c.cout;
                }
                else if (c.cout <= coutMoinsCher)
                {
                    coutMoinsCher = c.cout;
                }
            }
            return coutMoinsCher;
        }
    }
    /// <summary>
    /// Returns what the basket currently costs Sasayakko: the sum of the costs, minus the cheapest
    /// card when there are two or more. For example, [4,3,2] gives 9 − 2 = 7.
    /// </summary>
    int SoldePieceSasayakkoPouvoir()
    {
        List<CardClass> shoppingList = GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().shoppingList;
        int coutTotal = 0;
        foreach (CardClass c in shoppingList)
        {
            coutTotal = coutTotal + c.cout;
        }
        if (shoppingList.Count == 1)
        {
            return coutTotal;
        }
        else
        {
            return coutTotal - RembourserLeMoinCherSasayakkoPouvoir();
        }
    }
    /// <summary>
    /// Prices the basket as if c were already in it. The list is restored afterwards, so the call
    /// leaves shoppingList unchanged.
    /// </summary>
    int CalculerCoutPanierSasayakkoPouvoir(CardClass c)
    {
        int lecout = 0;
        // The add and the remove must stay paired. Remove takes out the first equal entry.
        GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().shoppingList.Add(c);
        lecout = SoldePieceSasayakkoPouvoir();
        GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().shoppingList.Remove(c);
        return lecout;
    }
    /// <summary>
    /// Closes the shop. Every card left unbought in selectedCards goes under the souvenir deck in
    /// shuffled order.
    /// </summary>
    public void QuitEchoppe(GameObject bouton)
    {
        StartCoroutine(CameraNewControlsScript.ccs.HideEchoppe());
                
        // Shuffling before the loop randomizes the order in which the leftover cards land at the
        // bottom of the deck.
        GameManager.gm.selectedCards.Shuffle();
        foreach (CardClass c in GameManager.gm.selectedCards)
        {
            GameManager.gm.RemettreCarteEnDessousDeLaPioche(c, GameManager.gm.souvenirs);
        }
        saveEchoppeToggle.Clear();
        saveEchoppeToggle.TrimExcess();
        GameManager.gm.selectedCards.Clear();
        GameManager.gm.selectedCards.TrimExcess();

        // Online, leaving the shop resets the turn timer and pushes the changed decks.
        if (GameManager.gm.onlineGame)
        {
            TimerScript.tm.ResetTurnTimer();
            GameManager.gm.UpdateCardsDecks();
        }
    }

    /// <summary>
    /// Hides every child of the panel, then reactivates the portrait and the power text, so the
    /// next opening starts in that default layout.
    /// </summary>
    public void CloseCharacterPouvoirPanel()
    {
        foreach (Transform child in characterPouvoir_Panel.transform.FindChild("Panel"))
        {
            child.gameObject.SetActive(false);
        }
        characterPouvoir_Panel.transform.FindChild("Panel/Character_Portrait").gameObject.SetActive(true);
        characterPouvoir_Panel.transform.FindChild("Panel/PouvoirText_Panel").gameObject.SetActive(true);
        characterPouvoir_Panel.GetComponent<Animator>().SetBool("toShow", false);
        characterPouvoir_Panel.SetActive(false);
    }

    public void CloseActionPanel()
    {
        MaskActionPanel();
    }
    public void CloseAnnaibitoPanel()
    {
        annaibito_Panel.SetActive(false);
    }
    /// <summary>
    /// Acts as a back step: if a zoomed card is open, only the zoom closes. Otherwise selections
    /// are cleared and the panel closes.
    /// </summary>
    public void CloseCollectionPanel()
    {

        if (collection_Panel.activeSelf)
        {
            if (GameObject.Find("ZoomCard_Image").GetComponent<Animator>().GetBool("isZoomed"))
            {
                CloseZoomCard();
            }
            else
            {
                // A medallion that isn't found is skipped.
                for(int i=0;i<PlayerManager.pmscript.howManyPlayers;i++)
                {
                    if(GameObject.Find("Player"+(i+1)+"_Infos"))
                    {
                        GameObject.Find("Player" + (i + 1) + "_Infos").GetComponent<PlayerInfosScript>().currentSelected = null;
                    }
                }
                collection_Panel.SetActive(false);
                // A tutorial step that fires only on the first close, because tutoCollectionDone
                // is set inside it.
                if (PlayerPrefs.GetInt("isTutorial") == 1 && !CameraNewControlsScript.ccs.tutoCollectionDone)
                {
                    CloseActionPanel();
                    guideFirstInn_Panel.SetActive(true);
                    guideFirstInn_Panel.transform.FindChild("DialogueBox_AITurns").gameObject.SetActive(true);
                    CameraNewControlsScript.ccs.tutoCollectionDone = true;
                    guideIntro_Panel.GetComponent<Animator>().SetTrigger("Show");
                }
            }
        }
    }
    /// <summary>
    /// Empties the results list. The panel itself is not hidden here.
    /// </summary>
    public void CloseClassementPanel()
    {
        PlayerManager.pmscript.resultats.Clear();
        PlayerManager.pmscript.resultats.TrimExcess();
    }

    public void CloseStartGamePanel()
    {
        // Resets the day counter label to the first of four days before the start panel goes away.
        portraitJoueur_Panel.transform.FindChild("DayJourney_Image/Text").GetComponent<Text>().text = " 1/4";
        // Unity's null check lets this run even if the start panel was already destroyed.
        if (startgame_Panel) startgame_Panel.SetActive(false);
    }
    /// <summary>
    /// Keeps saveRepasToggle in step with the meal toggles. A toggle named "RepasN" maps to
    /// selectedCards[N−1], so "Repas2" picks index 1.
    /// </summary>
    public void SaveToggle(Toggle tog)
    {
        if (tog.isOn)
        {
            for (int i = 0; i < GameManager.gm.selectedCards.Count; i++)
            {
                // If no name matches, the saved meal is left as it was.
                if (tog.name == "Repas" + (i + 1))
                {
                    saveRepasToggle = GameManager.gm.selectedCards[i];
                }
            }
        }
        else
        {
            tog.transform.FindChild("Label").GetComponent<Text>().color = Color.white;
            // Only toggles under "Relais_Panel" clear the saved meal when switched off. Other
            // toggles just reset their label color.
            if (tog.transform.parent.name == "Relais_Panel")
            {
                saveRepasToggle = null;
            }
        }
    }

    /// <summary>
    /// Blanks the collection panel before it is filled: card images hidden, item images made
    /// transparent, counters set to "0" and texts emptied.
    /// </summary>
    public void InitalizeCollectionPanel()
    {
        Transform listePanel = collection_Panel.transform.FindChild("Background_Image/Content_Panel").transform;
        // GetComponentsInChildren skips inactive objects by default, so children that are hidden
        // at this moment are not reset.
        Transform[] childs = listePanel.GetComponentsInChildren<Transform>();

        foreach (Transform child in childs)
        {
            if (child.CompareTag("Carte"))
            {
                child.GetComponent<Image>().enabled = false;
            }

            if (child.CompareTag("CarteItem"))
            {
                child.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }

            if (child.name == "Icon")
            {
                child.FindChild("Image/Text").GetComponent<Text>().text = "0";
            }
        }

        collection_Panel.transform.FindChild("Background_Image/Top_Panel/Pouvoir_Text").GetComponent<Text>().text = string.Empty;

        collection_Panel.transform.FindChild("Background_Image/Left_Panel/Coin_Image/Text").GetComponent<Text>().text = string.Empty;
        collection_Panel.transform.FindChild("Background_Image/Left_Panel/Temple_Image/Text").GetComponent<Text>().text = string.Empty;
        collection_Panel.transform.FindChild("Background_Image/Left_Panel/Point_Image/Text").GetComponent<Text>().text = string.Empty;
        collection_Panel.transform.FindChild("Background_Image/Left_Panel/Voyageur_Image/Text").GetComponent<Text>().text = string.Empty;

        // Clears meal label slots 0 to 3.
        for (int i = 0; i < 4; i++)
        {
            collection_Panel.transform.FindChild("Background_Image/Content_Panel/Repas_Panel/RepasRelais_Panel/Card_Label" + i + "_Repas/Nom").GetComponent<Text>().text = string.Empty;
            collection_Panel.transform.FindChild("Background_Image/Content_Panel/Repas_Panel/RepasRelais_Panel/Card_Label" + i + "_Repas/Coin").GetComponent<Image>().color = new Color(1, 1, 1, 0); 
        }
    }
    /// <summary>
    /// Only hides the power info panel.
    /// </summary>
    public void ResetToggles()
    {
        portraitJoueur_Panel.transform.FindChild("PouvoirInfos_Panel").gameObject.SetActive(false);
    }

    /// <summary>
    /// Looks up a traveler by comparing the enum's name text. It returns the last match, or null if
    /// none match.
    /// </summary>
    public CharacterClass FindVoyageurWithName(string name)
    {
        CharacterClass res = null;
        for (int j = 0; j < GameManager.gm.allvoyageurs.Count; j++)
        {
            if (GameManager.gm.allvoyageurs[j].nom.ToString() == name)
            {
                res = GameManager.gm.allvoyageurs[j];
            }
        }
        return res;
    }
    /// <summary>
    /// Flips the panel between its power text and its power image. Exactly one of the two is left
    /// active.
    /// </summary>
    public void TapPouvoirCharacter(GameObject panel)
    {
        if (panel.transform.FindChild("Pouvoir_Text").gameObject.activeSelf)
        {
            panel.transform.FindChild("Pouvoir_Text").gameObject.SetActive(false);
            panel.transform.FindChild("Pouvoir_Image").gameObject.SetActive(true);
        }
        else
        {
            panel.transform.FindChild("Pouvoir_Image").gameObject.SetActive(false);
            panel.transform.FindChild("Pouvoir_Text").gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Writes each non-neutral player's victory points onto their "&lt;name&gt;_Infos" medallion,
    /// then redraws the player portrait. Players whose medallion isn't in the scene are skipped.
    /// </summary>
    public void RefreshPlayersInfos()
    {
        for (int i = 0; i < PlayerManager.pmscript.players.Count; i++)
        {
            if (!PlayerManager.pmscript.players[i].GetComponent<PlayerClass>().isNeutre)
            {
                pinfos = GameObject.Find(PlayerManager.pmscript.players[i].name + "_Infos");
                if (pinfos)
                {
                    pinfos.transform.FindChild("Score/MedaillonScore_Text").GetComponent<Text>().text = PlayerManager.pmscript.players[i].GetComponent<PlayerClass>().pointDeVictoire.ToString();
                }
            }
        }
        SetPortraitJoueur();
    }

    /// <summary>
    /// Puts the relay logo above the medallion stack at the start or end relay, chosen by travel
    /// direction.
    /// </summary>
    public void SetMedaillonMap()
    {
        GameObject relaisBoard = null;
        if (!GameManager.gm.isAidoToTokyo)
        {
            relaisBoard = map_Panel.transform.FindChild("Points_Panel/Relais_Start_Point").gameObject;
        }
        else
        {
            relaisBoard = map_Panel.transform.FindChild("Points_Panel/Relais_End_Point").gameObject;
        }
        relaisBoard.transform.FindChild("logo").GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 22f);
        // Each player adds 20 units above a base of 22, so 3 players put the logo at y = 82.
        relaisBoard.transform.FindChild("logo").GetComponent<RectTransform>().anchoredPosition = relaisBoard.transform.FindChild("logo").GetComponent<RectTransform>().anchoredPosition + new Vector2(0f, 20*PlayerManager.pmscript.howManyPlayers);
    }
    /// <summary>
    /// Offline only: scales the local player's medallion children to 1, then stacks all medallions.
    /// </summary>
    public void SetSizeMedaillonPlayer()
    {
        if (GameManager.gm.offlineGame)
        {
            GameObject player = null;
            foreach (GameObject item in PlayerManager.pmscript.players)
            {
                // If several players match the id, the last one wins.
                if (GameManager.gm.yourPlayerIdOnNetwork == item.GetComponent<PlayerClass>().id)
                {
                    player = item;
                }
            }

            if (player)
            {
                GameObject pinfo = GameObject.Find(player.name + "_Infos");
                if (GameManager.gm.yourPlayerIdOnNetwork == player.GetComponent<PlayerClass>().id)
                {
                    foreach (Transform child in pinfo.transform)
                    {
                        child.localScale = new Vector3(1, 1, 1);
                    }
                }
            }

            SetOrderMedaillon();
        }
    }

    /// <summary>
    /// Stacks the player medallions under the relay point in turn order.
    /// </summary>
    public void SetOrderMedaillon()
    {
        foreach (GameObject player in PlayerManager.pmscript.players)
        {
            GameObject pinfo = GameObject.Find(player.name + "_Infos");
            // Detaching every medallion first lets the loop below re-add them in ordre sequence.
            // SetParent appends each one as the last child.
            pinfo.transform.parent = null;
        }
        
        // A player whose ordre falls outside 1 to the player count is never re-attached.
        for (int i = 1; i <= PlayerManager.pmscript.players.Count; i++)
        {
            GameObject pinfo = null;
            foreach (GameObject item in PlayerManager.pmscript.players)
            {
                if (item.GetComponent<PlayerClass>().ordre == i)
                {
                    pinfo = GameObject.Find(item.name + "_Infos");

                    if (!GameManager.gm.isAidoToTokyo)
                    {
                        pinfo.transform.SetParent(map_Panel.transform.FindChild("Points_Panel/Relais_Start_Point").transform, true);
                    }
                    else
                    {
                        pinfo.transform.SetParent(map_Panel.transform.FindChild("Points_Panel/Relais_End_Point").transform, true);
                    }

                    pinfo.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
                    // Each medallion sits 20 units per place above the first one: ordre 1 at y = 0
                    // and ordre 3 at y = 40.
                    pinfo.GetComponent<RectTransform>().anchoredPosition = pinfo.GetComponent<RectTransform>().anchoredPosition + new Vector2(0f, item.GetComponent<PlayerClass>().ordre * 20 - 20);
                }
            }
        }
    }
}
