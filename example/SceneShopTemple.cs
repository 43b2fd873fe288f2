// The shop's and the temple's own scenes: what a player taps there (the three souvenirs on the
// stall, the coins of the temple box) with the tags and components the scripts check.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void BuildShopAndTemple(UIManager uim)
    {
        BuildShop(uim.sceneShop.transform.FindChild("CameraEchoppe"));
        BuildTemple(uim.sceneTemple.transform.FindChild("CameraMenuTemple"));
    }

    // CameraEchoppe/SceneEchoppe/Etablit: Souvenir1..3, the stall (Etablis) and its card, the merchant
    static void BuildShop(Transform camera)
    {
        GameObject scene = Blank("SceneEchoppe", camera);
        scene.transform.localPosition = new Vector3(0, 0, 5f);     // in front of its camera
        scene.AddComponent<Animator>();
        GameObject etablit = Blank("Etablit", scene.transform);
        etablit.AddComponent<EtablitEchoppeScript>();

        for (int i = 1; i <= 3; i++)
        {
            GameObject spot = Blank("Souvenir" + i, etablit.transform);
            spot.transform.localPosition = new Vector3(2f * (i - 2), 0, 0);
            ItemSouvenirEchoppeScript item = spot.AddComponent<ItemSouvenirEchoppeScript>();

            item.souvenirObjet = Blank("Objet", spot.transform);
            item.souvenirObjet.tag = "Item_Souvenir";
            item.souvenirObjet.AddComponent<BoxCollider>();
            item.souvenirObjet.AddComponent<Animator>();

            item.souvenirPanneauPrix = Blank("Panneauprix", spot.transform);
            item.souvenirPanneauPrix.transform.localPosition = new Vector3(0, 1.2f, 0);     // the price board above the souvenir
            item.souvenirPanneauPrix.AddComponent<BoxCollider>();
            Transform canvas = Path(item.souvenirPanneauPrix.transform, "Souvenir_Canvas").transform;
            Path(canvas, "Souvenir_Name/Name_Text").AddComponent<Text>();
            Path(canvas, "Souvenir_Name/cartouche_PV_img/PV_Text").AddComponent<Text>();
            Path(canvas, "Souvenir_Famille").AddComponent<Image>();
            for (int c = 1; c <= 3; c++)
            {
                Path(canvas, "Souvenir_Price/coin" + c).AddComponent<Image>();
            }
        }

        // The card of the souvenir just bought, on the stall
        GameObject carte = Path(etablit.transform, "Etablis/Carte_Souvenir");
        carte.transform.parent.localPosition = new Vector3(0, -1.5f, 0);     // the stall under the souvenirs
        carte.tag = "Item_CarteSouvenir";
        carte.AddComponent<Animator>();
        carte.AddComponent<SpriteRenderer>();
        carte.AddComponent<BoxCollider>();
        Path(carte.transform, "DesintegrationSound").AddComponent<AudioSource>();

        // The merchant and his words
        GameObject marchand = Path(etablit.transform, "Rencontre_Shokunin/Shokunin SkeletonRenderer");
        marchand.AddComponent<AudioSource>();
        Fill(marchand.AddComponent<ShuffleFXAmbScript>(), false);
        GameObject texte = Path(marchand.transform, "Canvas/Dial_Panel/Window_Image/Text");
        texte.AddComponent<Text>();
        texte.AddComponent<ChangeTextDynamicScript>();

        // Leaving: click ...SceneEchoppe/Canvas/ButtonLeaveStation_Panel/Leave_Button UIManager.QuitEchoppe
        Path(scene.transform, "Canvas/ButtonLeaveStation_Panel/Leave_Button").AddComponent<Button>();
    }

    // CameraMenuTemple/Coffre: the coins, the money box, the priestess; the donors' board
    static void BuildTemple(Transform camera)
    {
        GameObject coffre = Blank("Coffre", camera);
        coffre.AddComponent<Animator>();
        for (int i = 1; i <= 3; i++)
        {
            GameObject coin = Path(coffre.transform, "Pieces/Coin" + i);
            coin.tag = "Item_Coin";
            coin.AddComponent<SphereCollider>();
            coin.AddComponent<Animation>();
            coin.AddComponent<AudioSource>();
            Fill(coin.AddComponent<RandomSoundScript>(), false);
        }
        Blank("MoneyBoxCoin", coffre.transform).AddComponent<Animator>();

        GameObject miko = Path(coffre.transform, "Rencontre_Miko/Miko SkeletonRenderer");
        miko.AddComponent<AudioSource>();
        Fill(miko.AddComponent<ShuffleFXAmbScript>(), false);
        Transform dialogue = Path(coffre.transform, "Rencontre_Miko/Canvas/Dialogue_Panel").transform;
        Path(dialogue, "Image").AddComponent<Image>();
        GameObject bulle = Path(dialogue, "BulleDialogue_Image/Text");
        bulle.AddComponent<Text>();
        bulle.AddComponent<ChangeTextDynamicScript>();

        // The donors' board and the leave button, on the temple's canvas
        Transform canvas = Path(camera, "CanvasTemple").transform;
        canvas.gameObject.AddComponent<Canvas>();
        for (int i = 1; i <= 5; i++)
        {
            GameObject donateur = Path(canvas, "Donators_Panel/DonatorImage" + i);
            donateur.AddComponent<Image>();
            Path(donateur.transform, "Text").AddComponent<Text>();
        }
        // Leaving: click ...CanvasTemple/ButtonLeaveStation_Panel/Leave_Button UIManager.QuitTemple
        Path(canvas, "ButtonLeaveStation_Panel/Leave_Button").AddComponent<Button>();
        GameObject.Find("CameraRig/Main Camera").GetComponent<CameraNewControlsScript>().canvasCameraTemple = new[] { canvas.gameObject };
    }
}
