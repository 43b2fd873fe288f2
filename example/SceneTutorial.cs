// The tutorial's guide in the game scene: Saru's box in the waiting room, then on the board the guide
// (guideIntro_Panel, guideFirstInn_Panel/TheGuide) and its dialogue boxes. The game turns the boxes
// on; each box's own button closes it and does the next step, wired as the scene's buttons are.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void BuildTutorial(UIManager uim)
    {
        GameObject guide = uim.guideFirstInn_Panel;
        GameObject camera = roots.Find(r => r.name == "CameraRig").transform.FindChild("Main Camera").gameObject;
        TutorialScriptingScript tuto = camera.GetComponent<TutorialScriptingScript>();
        CameraNewControlsScript ccs = camera.GetComponent<CameraNewControlsScript>();

        // In the waiting room: the start of the game turns the guide on, on the board
        GameObject avant = uim.guideBeforeStartGame_Panel;
        avant.transform.SetParent(uim.sceneChoixPersonnage.transform, false);
        GuideTexte(avant, "Saru: all the travellers are ready. Let's walk the Tokaido!");
        GuideBouton(avant, "Start_Button", delegate { guide.SetActive(true); uim.guideIntro_Panel.SetActive(true); uim.ShowVoyageurIAPanel_New(); });

        // The guide on the board, over the board's canvas
        uim.guideIntro_Panel.transform.SetParent(uim.canvas_UI.transform, false);
        guide.transform.SetParent(uim.canvas_UI.transform, false);
        ObjetUI("TheGuide", guide.transform, typeof(Animator));

        GameObject entrer = GuideBoite(guide, "DialogueBox_EnterShop", "Tap the shop, the first place after your inn, to enter it.");
        ObjetUI("Player_Button", entrer.transform, typeof(Button)).GetComponent<Button>().onClick.AddListener(delegate { tuto.MoveCameraToPlayerByID(1); });
        ObjetUI("Shop_Button", entrer.transform, typeof(Button)).GetComponent<Button>().onClick.AddListener(delegate { tuto.MoveCameraToStationByID(1); tuto.ZoomCamera(); });
        GuideSuite(GuideBoite(guide, "DialogueBox_Intro", "Welcome to the Tokaido! Look at the first journey, from this inn to the next one."), delegate { ccs.LaunchTutoTravelling(); entrer.SetActive(true); })
            .SetActive(true);
        GuideBoite(guide, "DialogueBox_EnterShop2", "Not there: first enter the shop, the place just after your inn.");
        GuideBoite(guide, "DialogueBox_ValidateShop", "Tap the shop once more to go there.");
        GuideSuite(GuideBoite(guide, "DialogueBox_InsideShop", "Tap a souvenir to see it, tap it again to buy it."), null);
        GuideSuite(GuideBoite(guide, "DialogueBox_BoughtItem", "Well done! Souvenirs of different families are worth more. Leave the shop when you are done."), null);
        GameObject collection = GuideBoite(guide, "DialogueBox_Collection", "Tap the collection button to see what you have gathered.");
        GuideSuite(GuideBoite(guide, "DialogueBox_EndShop", "Your souvenir is in your collection now."), delegate { collection.SetActive(true); });
        GuideSuite(GuideBoite(guide, "DialogueBox_EnterCollection", "Your cards, coins and points are all here."), uim.CloseCollectionPanel);
        GameObject bis = GuideSuite(GuideBoite(guide, "DialogueBox_AITurnsBis", "The traveller furthest behind on the road always plays next."), null);
        GuideSuite(GuideBoite(guide, "DialogueBox_AITurns", "Now the other travellers play."), delegate { bis.SetActive(true); });
        GuideSuite(GuideBoite(guide, "DialogueBox_NextTurn", "Your turn again! Tap a place to learn what it gives, tap it again to go there."), null);
        GuideSuite(GuideBoite(guide, "DialogueBox_SelectStation", "Your turn: choose where to stop."), null);
        GuideBoite(guide, "DialogueBox_StationFull", "This place is full: choose another one.");

        // What each kind of place gives, shown when it is tapped
        GuideBoite(guide, "DialogueBox_Shop", "Shop: buy souvenirs with your coins.");
        GuideBoite(guide, "DialogueBox_Rencontre", "Encounter: someone on the road gives you something.");
        GuideBoite(guide, "DialogueBox_Riziere", "Rice field: paint the next part of its panorama.");
        GuideBoite(guide, "DialogueBox_Montagne", "Mountain: paint the next part of its panorama.");
        GuideBoite(guide, "DialogueBox_Mer", "Sea: paint the next part of its panorama.");
        GuideBoite(guide, "DialogueBox_Ferme", "Farm: earn 3 coins.");
        GuideBoite(guide, "DialogueBox_SourceChaude", "Hot spring: relax and earn points.");
        GuideBoite(guide, "DialogueBox_Temple", "Temple: give coins; the greatest givers win points at the end.");
        GuideBoite(guide, "DialogueBox_Relais", "Inn: every traveller stops here and may buy a meal.");

        // After the first inn: the achievements board, then the end of the tutorial
        GuideSuite(GuideBoite(guide, "DialogueBox_EndTuto", "You reached the inn: the first journey is over. Let's look at the achievements."), uim.OpenLeaderboardAchievement);
        GuideSuite(GuideBoite(guide, "DialogueBox_BonusMenu2", "The first to reach each goal wins its achievement at the end of the game."), delegate
        {
            uim.achievements_Panel.transform.FindChild("Mask_TutoBonus").gameObject.SetActive(false);
            uim.achievements_Panel.transform.FindChild("Mask_TutoBonus2").gameObject.SetActive(false);
        });
        GuideSuite(GuideBoite(guide, "DialogueBox_EndTuto2", "That's all! Walk the rest of the Tokaido on your own."), delegate
        {
            guide.SetActive(false);
            uim.CloseActionPanel();
        });
    }

    // A guide's box, off until the game turns it on
    static GameObject GuideBoite(GameObject guide, string name, string text)
    {
        GameObject box = ObjetUI(name, guide.transform);
        box.SetActive(false);
        GuideTexte(box, text);
        return box;
    }

    static void GuideTexte(GameObject box, string text)
    {
        ObjetUI("Text", box.transform, typeof(Text)).GetComponent<Text>().text = text;
    }

    static void GuideBouton(GameObject box, string name, UnityAction step)
    {
        Button button = ObjetUI(name, box.transform, typeof(Button)).GetComponent<Button>();
        button.onClick.AddListener(delegate { box.SetActive(false); });
        button.onClick.AddListener(step);
    }

    // The box's Next_Button: it closes the box, then the next step (if any)
    static GameObject GuideSuite(GameObject box, UnityAction step)
    {
        GuideBouton(box, "Next_Button", step ?? delegate { });
        return box;
    }
}
