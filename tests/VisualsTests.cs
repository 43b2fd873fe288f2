/*
 * Checks board visuals by reading meshes, animators and active flags after the engine has stepped
 * or run. Alpha reads one station's building vertex alpha, which settles at 0 on the active
 * journey and 1 elsewhere. The journey test sets idJourney, then calls SetStationsJourney and
 * MoveToPathJourney in that order, and samples during and after the fade. The other tests start a
 * walk, tap objects, drag the camera or take snapshots, then check route colours, helpbox state,
 * coin pickup, which journeys are active, and whether old snapshot objects were destroyed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VisualsTests
{
    static float Alpha(int station)
    {
        // Only vertex 0 is read, on the assumption that the whole house mesh shares one alpha.
        return Partie.Station(station).transform.FindChild("Batiment/Maison").GetComponent<MeshFilter>().mesh.colors[0].a;
    }

    [Fact]
    public void UneJourneeQuiSOuvrePrendSesCouleursEtLaJourneePasseeRedevientBlanche()
    {
        Partie.JusquAuPlateau(1, 2, seed: 1);
        // One second lets the opening fade settle: station 3 on journey 1 at 0, station 20 at 1.
        Engine.Run(1);
        Assert.Equal(0f, Alpha(3));
        Assert.Equal(1f, Alpha(20));

        // La journée 2 s'ouvre comme au relais (UIManager.MaskActionPanel)
        PlayerManager.pmscript.idJourney = 2;
        PlateauManager.pm.SetStationsJourney();
        CameraNewControlsScript.ccs.MoveToPathJourney(2);
        Engine.Step();
        // After one step both journeys are mid-fade, strictly between 0.01 and 0.99.
        Assert.InRange(Alpha(20), 0.01f, 0.99f);
        Assert.InRange(Alpha(3), 0.01f, 0.99f);

        // Three more seconds finish it: station 20 at 0, and stations 3 and 30 back at 1.
        Engine.Run(3);
        Assert.Equal(0f, Alpha(20));
        Assert.Equal(1f, Alpha(3));
        Assert.Equal(1f, Alpha(30));
    }

    [Fact]
    public void UnVoyageurQuiMarcheEffaceLaRouteSousSesPas()
    {
        Partie.JusquAuPlateau(1, 2, seed: 1);
        PlayerClass humain = Partie.Courant;
        Assert.False(humain.isIA);

        // Il marche du relais 0 à la station 1, comme PlayerManager.DeplacerJoueurSurStation le fait marcher
        humain.isMoving = true;
        // isMoving plus a NavMeshAgent destination starts a walk without going through station
        // selection.
        humain.GetComponent<NavMeshAgent>().SetDestination(Partie.Station(1).transform.position);
        Engine.Run(1);

        Color[] route = GameObject.Find("Continent/Terrain1/Route").GetComponent<MeshFilter>().mesh.colors;
        // After one second only the first two route vertex colours have faded below 0.9; every
        // later one stays at 1.
        Assert.True(route[0].a < 0.9f && route[1].a < 0.9f);
        Assert.All(route.Skip(2), c => Assert.Equal(1f, c.a));
    }

    [Fact]
    public void LIconeDAideDeLaStationChoisieOuvrePuisFermeSaBulle()
    {
        Partie.JusquAuPlateau(1, 2, seed: 5);
        GameObject aide = Partie.Station(7).GetComponent<StationClass>().helpbox;
        // One tap only selects the station, which makes its helpbox active.
        Partie.Jouer("tap Stations/Journee1_TokyoAido/Station_7");
        Assert.True(aide.activeInHierarchy);

        // A tap on the icon toggles isShow on and off while the station stays selected.
        Partie.Jouer("tap Stations/Journee1_TokyoAido/Station_7/Helpbox/Icon");
        Assert.True(aide.GetComponent<Animator>().GetBool("isShow"));
        Assert.True(Partie.Station(7).GetComponent<StationClass>().isSelected);
        Partie.Jouer("tap Stations/Journee1_TokyoAido/Station_7/Helpbox/Icon");
        Assert.False(aide.GetComponent<Animator>().GetBool("isShow"));
    }

    [Fact]
    public void UnePieceLanceeSeRamasseDUnToucher()
    {
        Partie.JusquAuPlateau(1, 2, seed: 5);
        // ShootItems is called with 2; half a second later Coin1 is active.
        Partie.Jouer("click ItemsGenerator ItemsGeneratorScript.ShootItems 2", "wait 0.5");
        GameObject piece = GameObject.Find("ItemsGenerator/Coin1");
        Assert.True(piece.activeSelf);

        Partie.Jouer("tap ItemsGenerator/Coin1");
        Assert.False(piece.activeSelf);
        // The last clip played on the CoinSound source is CoinSound.
        Assert.Equal("CoinSound", GameObject.Find("Sfx/CoinSound").GetComponent<AudioSource>().played.Last().name);
    }

    [Fact]
    public void UneJourneeLoinDeLaCameraSEteintEtSeRallumeQuandLaCameraYVient()
    {
        Partie.JusquAuPlateau(1, 2, seed: 5);
        GameObject journee3 = GameObject.Find("Stations/Journee3_TokyoAido");
        // At the start journey 3 is inactive and journey 2 is active; a long drag brings the
        // camera to journey 3, which turns it back on.
        Assert.False(journee3.activeSelf);
        Assert.True(GameObject.Find("Stations/Journee2_TokyoAido").activeSelf);

        Partie.Jouer("drag -3000 0", "wait 3");
        Assert.True(journee3.activeSelf);
    }

    [Fact]
    public void UneCaptureDEcranSAfficheEtLibereLaPrecedente()
    {
        Partie.JusquAuPlateau(1, 2);
        SnapshotTestScript capture = GameObject.Find("SnapshotTest").GetComponent<SnapshotTestScript>();
        UnityEngine.UI.Image image = GameObject.Find("Snapshot_Image").GetComponent<UnityEngine.UI.Image>();
        Partie.Jouer("click SnapshotTest SnapshotTestScript.TakeAPic", "wait 0.1");
        Texture2D premiere = capture.snapshot;
        Sprite sprite = image.sprite;
        // The first capture's texture is the one shown in the image's sprite.
        Assert.Same(premiere, sprite.texture);

        Partie.Jouer("click SnapshotTest SnapshotTestScript.TakeAPic", "wait 0.1");
        Assert.Same(capture.snapshot, image.sprite.texture);
        // A destroyed Unity object converts to false, so these checks show the first texture and
        // sprite were destroyed when the second capture replaced them.
        Assert.False(premiere);
        Assert.False(sprite);
    }
}
