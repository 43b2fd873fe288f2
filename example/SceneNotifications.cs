// The game scene's small panels: the three notifications at the top, the point and coin history
// of the portrait, the settings panel, the name panel and its openers, and the legacy lobby counter.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void BuildNotifications(UIManager uim)
    {
        // Notifications_Panel/Notification1..3: portrait, card, colour, the panorama letters
        GameObject notifications = ObjetUI("Notifications_Panel", uim.canvas_UI.transform);
        for (int i = 1; i <= 3; i++)
        {
            GameObject notification = ObjetUI("Notification" + i, notifications.transform, typeof(NotificationScript), typeof(Animator));
            notification.GetComponent<NotificationScript>().id = i;
            foreach (string child in new[] { "Portrait", "Carte", "Image" })
            {
                ObjetUI(child, notification.transform, typeof(Image));
            }
            ObjetUI("Panorama_Image", ObjetUI("MoreInfos", notification.transform).transform, typeof(Image)).SetActive(false);
            Button close = ObjetUI("Close_Button", notification.transform, typeof(Button)).GetComponent<Button>();
            close.onClick.AddListener(delegate { uim.CloseNotification(notification); });
        }

        // The portrait's history: a check for each point won, one for each coin (up to 3)
        Transform history = Path(uim.portraitJoueur_Panel.transform, "Portrait/Notif_Panel").transform;
        for (int x = 0; x < 7; x++)
        {
            ObjetUI("History_PV_win" + x, history, typeof(Image), typeof(Animator));
        }
        for (int x = 0; x < 3; x++)
        {
            ObjetUI("History_coins_win" + x, history, typeof(Image), typeof(Animator));
        }

        // The settings panel (menu_Panel) and its button: the language list
        ObjetUI("Dropdown", ObjetUI("LanguageText", uim.menu_Panel.transform, typeof(Text)).transform, typeof(Dropdown));
        ObjetUI("Settings_Button", uim.canvas_UI.transform, typeof(Button)).GetComponent<Button>().onClick.AddListener(uim.ShowSettingsMenuPanel);

        // The name panel: the title, the field and its text, the validation (wired by SetAskNamePanel)
        Transform fond = ObjetUI("Fond_Image", ObjetUI("Bulle_Panel", uim.askName_Panel.transform).transform, typeof(Image)).transform;
        ObjetUI("Text", fond, typeof(Text));
        GameObject field = ObjetUI("InputField", ObjetUI("Titre_Text", fond, typeof(Text)).transform, typeof(InputField));
        field.GetComponent<InputField>().textComponent = ObjetUI("Text", field.transform, typeof(Text)).GetComponent<Text>();
        ObjetUI("Button_Validation", ObjetUI("Button_ValidName", fond).transform, typeof(Button));

        // In the solo start panel, a name button for each player
        Transform solo = uim.startgame_Panel.transform.FindChild("Solo_Panel");
        for (int i = 1; i <= 5; i++)
        {
            int id = i;
            Button.ButtonClickedEvent onClick = ObjetUI("NomJoueur" + id + "_Button", solo, typeof(Button)).GetComponent<Button>().onClick;
            onClick.AddListener(delegate { uim.SetAskNamePanel(id); });
            onClick.AddListener(uim.ShowAskNamePanel);
        }

        // The legacy lobby (Unity's old networking): how many are connected
        GameObject attente = ObjetUI("AttenteJoueurs_Panel", uim.startgame_Panel.transform);
        ObjetUI("NombreDeJoueurs_Text", attente.transform, typeof(Text));
        attente.SetActive(false);
    }
}
