// The splash scene (the logo movie, then the menu) and the menu scene: the rooms counter, the
// profile with its avatars, the account form and the tutorial hint, with the managers they use.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The logo movie; VideoManagerScript loads the menu once it has played
    static void BuildSplash()
    {
        GameObject video = Root("VideoManager", typeof(VideoManagerScript));
        Fill(video.GetComponent<VideoManagerScript>(), true);
    }

    static void BuildMenu()
    {
        Root("GameManagerMenu", typeof(GameManagerMenuScript), typeof(PlayerPrefsScript));
        Root("GameManager", typeof(GameManager), typeof(PhotonView));     // isTutorial, read from PlayerPrefs
        Transform canvas = Root("Canvas", typeof(Canvas)).transform;

        // Rooms open on the server
        GameObject rooms = ObjetUI("RoomsAvailable_Text", canvas, typeof(Text), typeof(CheckRoomsAvailableScript));
        rooms.GetComponent<CheckRoomsAvailableScript>().roomAvailableText = rooms.GetComponent<Text>();

        // The profile: the stored name and the avatars, each with its tick
        GameObject profil = ObjetUI("Profil_Panel", canvas, typeof(ProfilPanelScript));
        profil.GetComponent<ProfilPanelScript>().playerName = ObjetUI("PlayerName_Text", profil.transform, typeof(Text)).GetComponent<Text>();
        ObjetUI("Profil_Button", canvas, typeof(Button)).GetComponent<Button>().onClick.AddListener(profil.GetComponent<ProfilPanelScript>().InitInfosProfil);
        SelectAvatarScript avatars = ObjetUI("Avatars_Panel", profil.transform, typeof(SelectAvatarScript)).GetComponent<SelectAvatarScript>();
        avatars.validationImages = new GameObject[4];
        for (int i = 1; i <= avatars.validationImages.Length; i++)
        {
            int id = i;
            GameObject avatar = ObjetUI("Avatar" + id, avatars.transform, typeof(Image), typeof(Button));
            GameObject tick = ObjetUI("Validation_Image", avatar.transform, typeof(Image));
            tick.SetActive(false);
            avatars.validationImages[id - 1] = tick;
            // as the scene's button: select the avatar, tick it, untick the others
            Button.ButtonClickedEvent onClick = avatar.GetComponent<Button>().onClick;
            onClick.AddListener(delegate { avatars.SetAvatarSelectedId(id); });
            onClick.AddListener(delegate { tick.SetActive(true); });
            onClick.AddListener(avatars.HideOtherValidationImages);
        }

        // The account form and its erase button
        CleanInputfieldsScript compte = ObjetUI("Compte_Panel", canvas, typeof(CleanInputfieldsScript)).GetComponent<CleanInputfieldsScript>();
        string[] champs = { "Pseudo_InputField", "Email_InputField", "Password_InputField" };
        compte.inputfields = new InputField[champs.Length];
        for (int i = 0; i < champs.Length; i++)
        {
            compte.inputfields[i] = ObjetUI(champs[i], compte.transform, typeof(InputField)).GetComponent<InputField>();
            compte.inputfields[i].textComponent = ObjetUI("Text", compte.inputfields[i].transform, typeof(Text)).GetComponent<Text>();
        }
        ObjetUI("Effacer_Button", compte.transform, typeof(Button)).GetComponent<Button>().onClick.AddListener(compte.Erase);

        // The tutorial hint, shown in tutorial mode
        GameObject tutorial = ObjetUI("Tutorial_Button", canvas, typeof(Button));
        ObjetUI("Tutorial_Image", tutorial.transform, typeof(Image), typeof(IfIsTutorialShowItScript));
    }

    // A scene object of the UI with its components (GetComponent answers null for any other)
    static GameObject ObjetUI(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.AddComponent<RectTransform>();
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }
}
