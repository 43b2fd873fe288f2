using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SmartLocalization;
using UnityEngine.SceneManagement;

public partial class UIManager : MonoBehaviour {

    // Menu Panel dans la scene GameScene


    // Scenes utilisé pour l'affichage de certaines UI



    public void QuitRelais(GameObject bouton)
    {
        // The button works as a two-step confirm. The first press opens QuitRelais_Panel, and a
        // press while it is open closes it and ends the relais.
        if (sceneRelais.transform.FindChild("CanvasSceneRelais/QuitRelais_Panel").gameObject.activeSelf)
        {
            sceneRelais.transform.FindChild("CanvasSceneRelais/QuitRelais_Panel").gameObject.SetActive(false);

            // The selection is cleared on leaving, because SelectRepasRelais treats a touch on the
            // already-selected meal as a purchase. A leftover selection would make the first touch
            // at the next relais buy at once.
            if (saveRepasToggle)
            {
                saveRepasToggle = null;
            }

            // These are the ids of the meals still on the table after this player's purchase.
            // Other players rebuild their meal cards from this list, which is sent only when it is
            // not empty.
            int[] stockRepas = new int[GameManager.gm.savedRepas.Count];

            for (int r = 0; r < GameManager.gm.savedRepas.Count; r++)
            {
                stockRepas[r] = GameManager.gm.savedRepas[r].id;
            }

            // Pour mettre a jour le nombre de repas dans le jeu des autres joueurs
            if (GameManager.gm.onlineGame && stockRepas.Length > 0)
            {
                GameManager.gm.photonView.RPC("UpdateRepasCards", PhotonTargets.Others, new object[1]
                   {
                    stockRepas
                   });
            }

            // Cache la scene
            StartCoroutine(CameraNewControlsScript.ccs.HideRelais());

            // Envoit la fin du tour
            if (GameManager.gm.onlineGame)
            {
                // The turn timer restarts only in online games.
                TimerScript.tm.ResetTurnTimer();
                // PhotonTargets.All includes this client, so the local end of turn also goes
                // through this RPC. The timer is reset before the RPC is sent.
                GameManager.gm.photonView.RPC("SendFinDeTourToPlayers", PhotonTargets.All, new object[0]);
            }
        }
        else
        {
            sceneRelais.transform.FindChild("CanvasSceneRelais/QuitRelais_Panel").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Met fin a la Rencontre
    /// </summary>
    /// <param name="bouton"></param>
    public void QuitRencontre(GameObject bouton)
    {
        // Cache la scene
        StartCoroutine(CameraNewControlsScript.ccs.HideRencontre());

        // Remet le timer du tour a zero
        if (GameManager.gm.onlineGame)
        {
            TimerScript.tm.ResetTurnTimer();
        }
    }

    /// <summary>
    /// Montre les différente fenêtre de tutorial
    /// </summary>
    /// <param name="box"></param>
    public void ShowHelpBox(GameObject box)
    {
        Animator boxAnimator = box.GetComponent<Animator>();
        // Each call flips the animator's isShow flag.
        if (!boxAnimator.GetBool("isShow"))
        {
            boxAnimator.SetBool("isShow", true);
        }
        else if (boxAnimator.GetBool("isShow"))
        {
            boxAnimator.SetBool("isShow", false);
        }
    }

    /// <summary>
    /// Montre le text du pouvoir
    /// </summary>
    /// <param name="bloc"></param>
    public void ShowPowerText(GameObject bloc)
    {
        //Montre text pouvoir
        if (!bloc.transform.FindChild("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().enabled)
        {
            // The power image and the text swap, so exactly one of them is visible.
            bloc.transform.FindChild("Pouvoir_Image").GetComponent<SpriteRenderer>().enabled = false;

            bloc.transform.FindChild("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().enabled = true;
        }
        else // cache le texte
        {
            bloc.transform.FindChild("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().enabled = false;

            bloc.transform.FindChild("Pouvoir_Image").GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    /// <summary>
    /// Montre le panel pour rentrer le nom du joueur (mode solo)
    /// </summary>
    public void ShowAskNamePanel()
    {
        askName_Panel.SetActive(true);
    }

    /// <summary>
    /// Cache le panel pour rentrer le nom du joueur (mode solo)
    /// </summary>
    public void CloseAskNamePanel()
    {
        askName_Panel.SetActive(false);
    }

    /// <summary>
    /// Configure le panel pour rentrer le nom du joueur (mode solo)
    /// </summary> 
    /// <param name="id"></param>
    public void SetAskNamePanel(int id)
    {
        askName_Panel.transform.FindChild("Bulle_Panel/Fond_Image/Text").GetComponent<Text>().text = "Player #" + id;

        //Ajout du click sur le bouton valider
        UnityEngine.Events.UnityAction ac = delegate { SavePseudoPlayer(id); };
        // Old listeners are removed first. Otherwise a click would also run the handlers added for
        // earlier ids and save the name under each of them.
        askName_Panel.transform.FindChild("Bulle_Panel/Fond_Image/Button_ValidName/Button_Validation").GetComponent<Button>().onClick.RemoveAllListeners();
        askName_Panel.transform.FindChild("Bulle_Panel/Fond_Image/Button_ValidName/Button_Validation").GetComponent<Button>().onClick.AddListener(ac);
    }

    /// <summary>
    /// Methode quand le joueur valide le pseudo
    /// </summary>
    /// <param name="id"></param>
    public void SavePseudoPlayer(int id)
    {
        // Mode SOLO
        if (!GameManager.gm.onlineGame)
        {
            // An empty name is ignored and the panel stays open. The id must be a valid index into
            // pseudosplayers.
            if (askName_Panel.transform.FindChild("Bulle_Panel/Fond_Image/Titre_Text/InputField").GetComponent<InputField>().text != string.Empty)
            {
                // Sauvegarde le nom du joueur
                PlayerManager.pmscript.pseudosplayers[id] = askName_Panel.transform.FindChild("Bulle_Panel/Fond_Image/Titre_Text/InputField/Text").GetComponent<Text>().text;

                // Miseazéro inputfield
                askName_Panel.transform.FindChild("Bulle_Panel/Fond_Image/Titre_Text/InputField").GetComponent<InputField>().text = string.Empty;

                // Cache le panel
                CloseAskNamePanel();
            }
        }
    }

    /// <summary>
    /// Montre le panel qui contient les options du jeu dans TravelerChoiceScene
    /// </summary>
    public void ShowSettingsMenuPanel()
    {
        menu_Panel.SetActive(true);

        // The dropdown order must be en, fr, de, es-ES, it, pt-BR to match these indices. A
        // missing or other code leaves the dropdown unchanged.
        if (PlayerPrefs.GetString("Language") == "en")
        {
            menu_Panel.transform.FindChild("LanguageText/Dropdown").GetComponent<Dropdown>().value = 0;
        }
        else if (PlayerPrefs.GetString("Language") == "fr")
        {
            menu_Panel.transform.FindChild("LanguageText/Dropdown").GetComponent<Dropdown>().value = 1;
        }
        else if (PlayerPrefs.GetString("Language") == "de")
        {
            menu_Panel.transform.FindChild("LanguageText/Dropdown").GetComponent<Dropdown>().value = 2;
        }
        else if (PlayerPrefs.GetString("Language") == "es-ES")
        {
            menu_Panel.transform.FindChild("LanguageText/Dropdown").GetComponent<Dropdown>().value = 3;
        }
        else if (PlayerPrefs.GetString("Language") == "it")
        {
            menu_Panel.transform.FindChild("LanguageText/Dropdown").GetComponent<Dropdown>().value = 4;
        }
        else if (PlayerPrefs.GetString("Language") == "pt-BR")
        {
            menu_Panel.transform.FindChild("LanguageText/Dropdown").GetComponent<Dropdown>().value = 5;
        }

    }

    /// <summary>
    /// Crée une notification (en haut) quand on achete une carte
    /// </summary>
    /// <param name="pclass"></param>
    /// <param name="cardclass"></param>
    public void CreateCardNotification(PlayerClass pclass, CardClass cardclass)
    {
        // Parcourts les notification
        for (int i = 1; i < 4; i++)
        {
            // The three slots Notification1 to Notification3 are tried in order, and the first one
            // not showing is used. When all three are busy, the notification is dropped.
            // GameObject.Find returns only active objects, so the slots must stay active.
            GameObject notification = GameObject.Find("Notifications_Panel/Notification" + i);
            if (!notification.GetComponent<NotificationScript>().isShowed)
            {
                // Mettre le portrait du joueur
                notification.transform.FindChild("Portrait").GetComponent<Image>().sprite = pclass.personnage.portrait;

                // Slots are reused, so the panorama marker is cleared before it may be turned back
                // on below.
                notification.transform.FindChild("MoreInfos/Panorama_Image").gameObject.SetActive(false);

                // Mettre la carte (petit icone)
                if (cardclass.iconCollection)
                {
                    notification.transform.FindChild("Carte").GetComponent<Image>().sprite = cardclass.iconCollection;

                    // Affiche les lettres pour le comptage de carte au lieu d'afficher le petit num
                    if (cardclass.categorie == CardClass.Categories.Panorama)
                    {
                        // The marker appears only for a panorama card that has a collection icon.
                        // A card without an icon falls back to its full sprite.
                        notification.transform.FindChild("MoreInfos/Panorama_Image").gameObject.SetActive(true);
                    }
                }
                else
                {
                    notification.transform.FindChild("Carte").GetComponent<Image>().sprite = cardclass.sprite;
                }

                // Mettre la couleur
                notification.transform.FindChild("Image").GetComponent<Image>().color = pclass.couleur;

                // montre la notif
                ShowNotification(notification);

                // Sort de la boucle
                i = 4;
            }

        }
    }

    /// <summary>
    /// Crée une notification (en haut) quand on achete une pièce
    /// </summary>
    /// <param name="pclass"></param>
    /// <param name="num"></param>
    public void CreateCoinNotification(PlayerClass pclass, int num)
    {
        // Parcourts les notification
        for (int i = 1; i < 4; i++)
        {
            GameObject notification = GameObject.Find("Notifications_Panel/Notification" + i);

            // Cache lettres pour le comptage de carte (sauf dans cas particulier)
            notification.transform.FindChild("MoreInfos/Panorama_Image").gameObject.SetActive(false);

            // This follows the same slot search as the card notification. The first free slot
            // among three is used, and the notification is dropped when none is free.
            if (!notification.GetComponent<NotificationScript>().isShowed)
            {
                // Mettre le portrait du joueur
                notification.transform.FindChild("Portrait").GetComponent<Image>().sprite = pclass.personnage.portrait;

                // Mettre la carte (petit icone)
                notification.transform.FindChild("Carte").GetComponent<Image>().sprite = pclass.coinSprite;

                // Mettre la couleur
                notification.transform.FindChild("Image").GetComponent<Image>().color = pclass.couleur;

                // montre la notif
                ShowNotification(notification);

                // Sort de la boucle
                i = 4;
            }

        }
    }

    /// <summary>
    /// Crée une notification (en haut) pour un temple
    /// </summary>
    /// <param name="pclass"></param>
    /// <param name="num"></param>
    public void CreateTempleNotification(PlayerClass pclass, int num)
    {
        // Parcourts les notification
        for (int i = 1; i < 4; i++)
        {
            GameObject notification = GameObject.Find("Notifications_Panel/Notification" + i);

            // Cache lettres pour le comptage de carte (sauf dans cas particulier)
            notification.transform.FindChild("MoreInfos/Panorama_Image").gameObject.SetActive(false);

            if (!notification.GetComponent<NotificationScript>().isShowed)
            {
                // Mettre le portrait du joueur
                notification.transform.FindChild("Portrait").GetComponent<Image>().sprite = pclass.personnage.portrait;

                // Mettre la carte (petit icone)
                notification.transform.FindChild("Carte").GetComponent<Image>().sprite = pclass.templeSprite;

                // Mettre la couleur
                notification.transform.FindChild("Image").GetComponent<Image>().color = pclass.couleur;

                // montre la notif
                ShowNotification(notification);

                // Sort de la boucle
                i = 4;
            }

        }
    }

    /// <summary>
    /// Montre la notification
    /// </summary>
    /// <param name="notif"></param>
    private void ShowNotification(GameObject notif)
    {
        // Set is showed a true
        notif.GetComponent<NotificationScript>().isShowed = true;

        // Play la petite animation
        notif.GetComponent<Animator>().SetBool("showNotif", true);

        // The coroutine handle is kept so that CloseNotification can stop the automatic hide.
        // isShowed is set first, so the slot counts as busy from this call on.
        notif.GetComponent<NotificationScript>().hide = StartCoroutine(HideNotification(notif));
    }

    /// <summary>
    /// Cache la notification
    /// </summary>
    /// <param name="notif"></param>
    public IEnumerator HideNotification(GameObject notif)
    {
        // Attends X secondes
        yield return new WaitForSeconds(3);

        // si elle est partie pour pas le faire 2 fois
        if (notif.GetComponent<Animator>().GetBool("showNotif"))
        {
            // Cache la notif
            notif.GetComponent<Animator>().SetBool("showNotif", false);

            // Attends X secondes
            yield return new WaitForSeconds(1f);

            // Remet a false 
            notif.GetComponent<NotificationScript>().isShowed = false;
        }

    }

    /// <summary>
    /// Fonction permettant de fermer une notification prématurément
    /// </summary>
    /// <param name="notif"></param>
    public void CloseNotification(GameObject notif)
    {
        // The pending auto-hide is stopped so that it cannot run later against this slot after it
        // has been reused, which would hide the newer notification early.
        StopCoroutine(notif.GetComponent<NotificationScript>().hide);
        // The hide animation gets one second before the slot is marked free again.
        StartCoroutine(HideInstantNotification(notif));
    }

    /// <summary>
    /// Cache la notification de manière instantanée
    /// </summary>
    /// <param name="notif"></param>
    public IEnumerator HideInstantNotification(GameObject notif)
    {
        // Cache la notif
        notif.GetComponent<Animator>().SetBool("showNotif", false);

        // Attends X secondes
        yield return new WaitForSeconds(1f);

        // Remet a false 
        notif.GetComponent<NotificationScript>().isShowed = false;
    }

    /// <summary>
    /// Fonction permettant de montrer la notification Point de victoire PV
    /// </summary>
    public IEnumerator ShowNotificationVictoryPoint(int howmany)
    {
        // Si on a des point de victoire
        if (howmany > 0)
        {
            // There is one trigger per point, 0.3 s apart. For example, 5 points take 1.5 s. The
            // wait still happens when a child is missing, so the timing stays the same.
            for (int x = 0; x < howmany; x++)
            {
                // The panel or a History_PV_winN child may be absent, and that step is then
                // skipped.
                if (portraitJoueur_Panel && portraitJoueur_Panel.transform.FindChild("Portrait/Notif_Panel/History_PV_win" + x))
                {
                    // Play la petite animation
                    portraitJoueur_Panel.transform.FindChild("Portrait/Notif_Panel/History_PV_win" + x).GetComponent<Animator>().SetTrigger("WinCheck");
                }
                
                // Attends X secondes
                yield return new WaitForSeconds(0.3f);
            }

        }
    }

    /// <summary>
    /// Montre les pieces
    /// </summary>
    /// <param name="howmany"></param>
    public IEnumerator ShowNotificationCoinPoint(int howmany)
    {
        // Only 1 to 3 coins animate, and any other count shows nothing. Children
        // History_coins_win0 to 2 are looked up without a check, so they must exist. For 3 coins
        // the sequence lasts 0.3 + 3 × 0.3 = 1.2 s.
        if (howmany > 0 && howmany <= 3)
        {
            //  wait a moment
            yield return new WaitForSeconds(0.3f);

            for (int x = 0; x < howmany; x++)
                {
                    // Play la petite animation
                    portraitJoueur_Panel.transform.FindChild("Portrait/Notif_Panel/History_coins_win" + x).GetComponent<Animator>().SetTrigger("WinCheck");

                    // Attends X secondes
                    yield return new WaitForSeconds(0.3f);
                }

        }
    }

    /// <summary>
    /// Misea  jour de l'affichage du nombre de joueurs connectés dans le lobby (multi)
    /// </summary>
    public void ShowHowManyPlayerInTheGame()
    {
        // The count is shown only on the server, and only while the waiting panel is in the scene.
        if( Network.peerType == NetworkPeerType.Server)
        {
            if( GameObject.Find("AttenteJoueurs_Panel"))
            {
                // Network.connections does not count the server itself, hence the +1. For example,
                // 2 connected clients show "3/".
                GameObject.Find("AttenteJoueurs_Panel/NombreDeJoueurs_Text").GetComponent<Text>().text = "Nombre de joueurs connectés: " +(Network.connections.Length+1) +"/"+Network.maxConnections +"max.";
            }
        }
    }

    public void ServerStartGameOffline()
    {

    }

    /// <summary>
    /// Montre le guide dans la selection du personnage pour le perso ZenEmon
    /// </summary>
    public void ShowHelpSelectionPersoZenEmon()
    {
        
        // GetInt returns 0 when the key is missing, so the guide shows only when the tutorial flag
        // has been set to 1.
        if (PlayerPrefs.GetInt("isTutorial") == 1)
        {

            // GameObject.Find sees only active objects, so a validation panel that is already
            // hidden is skipped.
            if (GameObject.Find("ValidateCharacterChoiceDroite_Panel"))
            {
                GameObject.Find("ValidateCharacterChoiceDroite_Panel").SetActive(false);
            }
            if (GameObject.Find("ValidateCharacterChoiceGauche_Panel"))
            {
                GameObject.Find("ValidateCharacterChoiceGauche_Panel").SetActive(false);
            }

            // Exactly one voyageur guide and one guide sprite are left visible.
            guideTravelersChoice_Panel.SetActive(false);
            guideTravelerZenEmonChoice_Panel.SetActive(true);
            guideSpriteZenEmon.SetActive(true);
            guideSpriteSasayakko.SetActive(false);
            
            // Montre le mask
            sceneChoixPersonnage.transform.FindChild("ChoixGauche/FondChoix/Coins_L/WorldCanvasCoin/Coin_Text/Coin_Mask").gameObject.SetActive(true);
          
        }
    }

    /// <summary>
    /// Montre le guide dans la selection du personnage pour le perso Sasayakko
    /// </summary>
    public void ShowHelpSelectionPersoSasayakko()
    {
        if (PlayerPrefs.GetInt("isTutorial") == 1)
        {

            if (GameObject.Find("ValidateCharacterChoiceDroite_Panel"))
            {
                GameObject.Find("ValidateCharacterChoiceDroite_Panel").SetActive(false);
            }
            if (GameObject.Find("ValidateCharacterChoiceGauche_Panel"))
            {
                GameObject.Find("ValidateCharacterChoiceGauche_Panel").SetActive(false);
            }

            guideTravelersChoice_Panel.SetActive(false);
            guideTravelerSasayakkoChoice_Panel.SetActive(true);
            guideSpriteZenEmon.SetActive(false);
            guideSpriteSasayakko.SetActive(true);

            // Montre le mask
            sceneChoixPersonnage.transform.FindChild("ChoixDroite/FondChoix/Coins_R/WorldCanvasCoin/Coin_Text/Coin_Mask").gameObject.SetActive(true);
        }
    }
}
