// The player panels of the game scene: the collection (its card places, tagged as the code resets
// them), the zoom of a card, and the buttons that open the collection, the achievements board and
// the travellers' power panels, and close them.
using UnityEngine;

public static partial class Scenes
{
    static partial void BuildPanels(UIManager uim)
    {
        Transform fond = Path(uim.collection_Panel.transform, "Background_Image").transform;
        Transform content = Path(fond, "Content_Panel").transform;
        foreach (string famille in System.Enum.GetNames(typeof(CardClass.Familles)))
        {
            CollectionCards(Path(content, "Souvenir_Panel/" + famille + "_Panel").transform, 6, "CarteItem");
        }
        int[] parties = { 3, 4, 5 };
        foreach (CardClass.Panoramas panorama in System.Enum.GetValues(typeof(CardClass.Panoramas)))
        {
            Transform panel = Path(content, "Panorama_Panel/" + panorama + "_Panel").transform;
            CollectionCards(panel, parties[(int)panorama], "Carte");
            Blank("Panorama_Button", panel);
        }
        CollectionCards(Path(content, "SourceChaude_Panel").transform, 12, "Carte");
        CollectionCards(Path(content, "Rencontre_Panel").transform, 14, "Carte");
        CollectionCards(Path(content, "Accomplissement_Panel").transform, 7, "Carte");
        Transform repas = Path(content, "Repas_Panel").transform;
        CollectionCards(repas, 0, "Carte");
        for (int i = 0; i < 4; i++)
        {
            Path(repas, "RepasRelais_Panel/Card_Label" + i + "_Repas/Nom");
            Path(repas, "RepasRelais_Panel/Card_Label" + i + "_Repas/Coin");
        }
        Blank("ZoomCard_Image", fond);
        Blank("Card_Zoom_Center", fond);
        Blank("Close_Button", fond);

        foreach (string button in new[] { "Collection_Button", "Bonus_Button" })
        {
            Blank(button, uim.canvas_UI.transform);
        }
        Blank("Pouvoir_Button", uim.portraitJoueur_Panel.transform);
        Blank("Close_Button", uim.characterPouvoir_Panel.transform);
        Blank("Close_Button", Path(uim.achievements_Panel.transform, "Background_Image").transform);
        Blank("Close_Button", Path(uim.classement_Panel.transform, "Background_Image").transform);
    }

    // A kind's panel: its count (Icon/Image/Text) and its card places Carte1..n, which zoom when touched
    static void CollectionCards(Transform panel, int howmany, string tag)
    {
        Path(panel, "Icon/Image/Text");
        for (int i = 1; i <= howmany; i++)
        {
            GameObject carte = new GameObject("Carte" + i, typeof(RectTransform)) { isPlaceholder = true };
            carte.transform.SetParent(panel, false);
            carte.tag = tag;
            carte.AddComponent<CardCollectionScript>();
        }
    }
}
