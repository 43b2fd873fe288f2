// The inn's and the encounter's own scenes: the table with its six meal places and the cook's
// bubble, the meals' price boards, and the five encounter characters with the dialogue bubble.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void BuildInnAndEncounter(UIManager uim)
    {
        // SceneRelais/CameraMenuRelais/Table: the meal places (a tap on a meal), the table itself, the cook
        Transform table = Blank("Table", uim.sceneRelais.transform.FindChild("CameraMenuRelais"), true).transform;
        table.localPosition = new Vector3(0, 0, 5f);     // in front of its camera
        table.gameObject.AddComponent<Animator>();
        for (int i = 1; i <= 6; i++)
        {
            GameObject position = new GameObject("PositionRepas" + i);
            position.transform.SetParent(table, false);
            position.transform.localPosition = new Vector3(i - 3.5f, 0, 0);
            position.tag = "PositionRepasRelais";
            position.AddComponent<PositionRepasScript>().position = i;
            position.AddComponent<BoxCollider>().enabled = false;
        }
        GameObject tableRepas = Blank("TableRepas", table);
        tableRepas.transform.localPosition = new Vector3(0, -1f, 0);     // under the meals
        tableRepas.AddComponent<BoxCollider>();
        Transform bulle = Path(table, "Personnage_Rencontre/Canvas/Dial_Panel/Window_Image").transform;
        Path(bulle, "Text").AddComponent<Text>();
        Path(Path(bulle, "PointCounter", false).transform, "Text").AddComponent<Text>();
        Fill(Path(table, "Personnage_Rencontre/Personnage_Cuistot/Cuistot SkeletonRenderer").AddComponent<ShuffleFXAmbScript>(), false);
        // Leaving: the button, then "yes" on the panel that asks
        Path(uim.sceneRelais.transform, "CanvasSceneRelais/ButtonLeaveStation_Panel/Leave_Button");
        Path(Path(uim.sceneRelais.transform, "CanvasSceneRelais/QuitRelais_Panel", false).transform, "Yes_Button");

        // Each meal's model on the table carries its price board: one coin a coin of price, and its name
        foreach (CardClass repas in decks["Repas"])
        {
            Transform canvas = Path(repas.prefabRepasMenuRelais.transform, "Prix/Panneauprix/Canvas").transform;
            Path(canvas, "Nom_Text").AddComponent<Text>().text = repas.nom;
            Path(canvas, "Prix_Text").AddComponent<Text>().text = "" + repas.cout;
            for (int c = 1; c <= repas.cout; c++)
            {
                Path(canvas, "Coin" + c).AddComponent<Image>().sprite = SpriteNamed("Coin");
            }
        }

        // SceneRencontre/set_up_rencontres GFX: the five characters, each with the gain it shows
        Transform gfx = Blank("set_up_rencontres GFX", uim.sceneRencontre.transform).transform;
        foreach (string nom in System.Enum.GetNames(typeof(CardClass.Rencontres)))
        {
            GameObject personnage = Blank(nom, gfx, false);
            personnage.tag = "Rencontre_Personnage";
            GameObject effet = Blank("EffetRencontre", personnage.transform, false);
            Path(effet.transform, "Coin1").AddComponent<SpriteRenderer>().sprite = SpriteNamed("Gain_" + nom);
        }
        Transform effetAnnaibito = gfx.FindChild("Annaibito/EffetRencontre");
        Path(effetAnnaibito, "Coin1/New Sprite").AddComponent<SpriteRenderer>();
        effetAnnaibito.gameObject.AddComponent<AudioSource>();
        effetAnnaibito.gameObject.AddComponent<RandomSoundScript>().sounds = new[] { new AudioClip { name = "Mer" }, new AudioClip { name = "Montagne" }, new AudioClip { name = "Riziere" } };
        Path(gfx.FindChild("Shokunin/EffetRencontre"), "Coin1/Famille_Sprite").AddComponent<SpriteRenderer>();

        // The dialogue bubble; its button, once read, goes on (to the panorama the guide shows)
        Transform dialogue = Path(gfx, "Canvas/Dialogue_Panel").transform;
        GameObject bulleRencontre = Path(dialogue, "BulleDialogue_Image");
        bulleRencontre.AddComponent<Animator>();
        Path(bulleRencontre.transform, "Text").AddComponent<Text>();
        // The next button: the Coin1 sprite SetRencontreMenu named after the card's panorama (the newest so
        // named: the lookups of HideRencontre leave blanks beside it)
        Transform coin1 = effetAnnaibito.FindChild("Coin1");
        string[] panoramas = System.Enum.GetNames(typeof(CardClass.Panoramas));
        Path(dialogue, "SuiteRencontre_Button").AddComponent<Button>().onClick.AddListener(delegate
        {
            Transform sprite = coin1.Cast<Transform>().LastOrDefault(t => System.Array.IndexOf(panoramas, t.name) >= 0);
            CameraNewControlsScript.ccs.LaunchPanRencontre((sprite ?? coin1.GetChild(0)).gameObject);
        });
        foreach (string son in new[] { "CloseDialogueMaleSound", "CloseDialogueFemaleSound" })
        {
            Path(dialogue, son).AddComponent<AudioSource>();
            dialogue.FindChild(son).gameObject.AddComponent<RandomSoundScript>().sounds = new[] { new AudioClip { name = son } };
        }
        Path(Path(uim.sceneRencontre.transform, "CanvasSceneRencontre/ButtonLeaveStation_PanelNEW", false).transform, "Leave_Button");
    }
}
