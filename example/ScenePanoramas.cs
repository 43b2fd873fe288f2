// The panoramas' scene: the three paintings with their masks, the camera panning over the one shown
// between its anchors, the reward panel ("k/3", "k/4", "k/5") and the leave button.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void BuildPanoramas(CameraNewControlsScript ccs)
    {
        Transform scene = ccs.scenePanoramas.transform;

        // ScenePanoramas/Panoramas: the view that paints the part taken (woken when the scene is shown)
        PanoramaViewScript view = Blank("Panoramas", scene).AddComponent<PanoramaViewScript>();
        view.cameraPanoramaView = ccs.cameraPanoramas;
        view.baluchon = Engine.Prefab("Baluchon");
        view.baluchon.AddComponent<Animator>();
        view.med_riziere = SpriteNamed("Medaillon_Riziere");
        view.med_montagne = SpriteNamed("Medaillon_Montagne");
        view.med_mer = SpriteNamed("Medaillon_Mer");

        // Each painting side by side, the camera pans from its start anchor (right) to its stop anchor (left)
        CameraPanoramaScript camera = ccs.cameraPanoramas.AddComponent<CameraPanoramaScript>();
        string[] names = { "Riziere", "Montagne", "Mer" };
        GameObject[] paintings = new GameObject[3];
        Transform[] starts = new Transform[3];
        Transform[] stops = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            paintings[i] = Blank("Panorama" + names[i], view.transform, false);
            paintings[i].transform.localPosition = new Vector3(i * 100f, 0, 0);
            Path(paintings[i].transform, "Panorama/ParentMask/PaintMask").AddComponent<Animator>();
            starts[i] = Blank("StartPos" + names[i], view.transform).transform;
            starts[i].localPosition = new Vector3(i * 100f + 20f, 0, 0);
            stops[i] = Blank("StopPos" + names[i], view.transform).transform;
            stops[i].localPosition = new Vector3(i * 100f - 20f, 0, 0);
        }
        view.panoramaRiziere = paintings[0];
        view.panoramaMontagne = paintings[1];
        view.panoramaMer = paintings[2];
        view.startPosRiziere = camera.startPosRiziere = starts[0];
        view.startPosMontagne = camera.startPosMontagne = starts[1];
        view.startPosMer = camera.startPosMer = starts[2];
        camera.stopPosRiziere = stops[0];
        view.stopPosMontagne = camera.stopPosMontagne = stops[1];
        view.stopPosMer = camera.stopPosMer = stops[2];

        // ScenePanoramas/CanvasPanoramas: the reward panel and the leave button (its Animator is the
        // button's great-grandparent's, the one HidePanorama triggers)
        GameObject canvas = Blank("CanvasPanoramas", scene);
        canvas.AddComponent<Canvas>().enabled = false;
        canvas.AddComponent<Animator>();
        ccs.canvasCameraPanoramas = new[] { canvas };
        GameObject recompense = Blank("Recompense_Panel", canvas.transform, false);
        Path(recompense.transform, "Image/Image").AddComponent<Image>();
        Path(recompense.transform, "Image/Image/ScorePanorama_Text").AddComponent<Text>();
        GameObject completed = Blank("Completed_Panel", recompense.transform, false);
        foreach (string name in names)
        {
            Blank(name + "_Image", completed.transform, false).AddComponent<Image>();
        }
        GameObject leave = Blank("ButtonLeaveStation_Panel", canvas.transform);
        leave.AddComponent<Animator>();
        Path(leave.transform, "Panel/Button").AddComponent<Button>();
    }
}
