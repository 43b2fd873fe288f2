/*
 * Sets up and updates the game board for each day of play, and exposes itself through the static
 * pm field so other scripts can reach it. SetPlateau runs the start-of-game sequence: it reparents
 * three stations, may swap the day groups and station ids, sizes station capacity from the player
 * count, and enables station colliders for the current day. The day number
 * PlayerManager.pmscript.idJourney drives most other methods. They look up the child named
 * Journee{n}_TokyoAido under Stations and switch colliders, bridges, routes and building colours
 * for it. Building visibility changes through mesh vertex alpha in ColorIt or through flags set on
 * each StationClass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlateauManager : MonoBehaviour
{

    /// <summary>
    /// Flat list of station objects used by ResetStations, the capacity methods and
    /// FindStationByID; it is separate from the Stations/Journee groups that the day methods walk
    /// through the hierarchy.
    /// </summary>
    public List<GameObject> stations;
    public List<GameObject> days;
    /// <summary>
    /// Objects hidden all at once by SetPlacesStations when more than three players take part.
    /// </summary>
    public List<GameObject> panneaux;

    public GameObject startRelais;
    public GameObject endRelais;

    public GameObject startRelais_AidoTokyo;
    public GameObject endRelais_AidoTokyo;

    /// <summary>
    /// Set in Awake, so whichever instance wakes last is the one other scripts reach.
    /// </summary>
    public static PlateauManager pm;

    public bool batimentStayColored;

    /// <summary>
    /// One cached one-second wait, reused by SetColorsJourneyWithTime so each run does not build a
    /// new instance.
    /// </summary>
    WaitForSeconds wait = new WaitForSeconds(1);

    void Awake()
    {
        pm = this;
    }

    #region SET
    //Méthode qui reset les stations
    public void ResetStations()
    {
        // Empties each station's occupant list and turns its BoxCollider back on; stations without
        // StationClass or BoxCollider are skipped for that part only.
        foreach (GameObject station in stations)
        {
            StationClass stationScript = station.GetComponent<StationClass>();
            BoxCollider stationCollider = station.GetComponent<BoxCollider>();

            if (stationScript)
            {
                if (stationScript.occupants.Count > 0)
                {
                    stationScript.occupants.Clear();
                    // TrimExcess after Clear also releases the list's spare capacity, not just its
                    // entries.
                    stationScript.occupants.TrimExcess();
                }
            }
            if (stationCollider)
            {
                stationCollider.enabled = true;
            }
        }
    }

    public void InitializeRelais()
    {
        // Only in the reversed direction: moves Station_41, Station_27 and Station_14 each into
        // the next entry of days, e.g. Station_41 from days[2] to days[3]. FindChild looks up the
        // current names, so this must run before ChoiceSensParcours renames the stations.
        if (GameManager.gm.isAidoToTokyo)
        {
            days[2].transform.FindChild("Station_41").transform.SetParent(days[3].transform);
            days[1].transform.FindChild("Station_27").transform.SetParent(days[2].transform);
            days[0].transform.FindChild("Station_14").transform.SetParent(days[1].transform);
        }
    }

    //Méthode qui set le plateau dans l'état du début
    public void SetPlateau()
    {
        // The order matters: reparenting needs the original names, the group renaming must finish
        // before SetStationsJourney looks groups up by day number, and SetEmplacementsStations
        // ends by calling SetPlacesStations.
        InitializeRelais();
        ChoiceSensParcours();
        SetEmplacementsStations();
        SetStationsJourney();
    }

    public void SetEmplacementsStations()
    {
        foreach (GameObject station in stations)
        {
            StationClass stationScript = station.GetComponent<StationClass>();

            // Every entry in stations must carry a StationClass here, since this loop has no null
            // check. Relais capacity equals the player count when above two, else 3, so 2 players
            // give 3 and 5 players give 5.
            if (stationScript.type == StationClass.Stations.Relais)
            {
                if (PlayerManager.pmscript.howManyPlayers > 2)
                {
                    stationScript.emplacements = PlayerManager.pmscript.howManyPlayers;
                }
                else
                {
                    stationScript.emplacements = 3;
                }
            }
            else
            {
                // Other stations: with four or more players, only stations flagged
                // doubleemplacement are set to 2 and the rest keep their current value; with three
                // or fewer, every one is set to 1.
                if (PlayerManager.pmscript.howManyPlayers > 3)
                {
                    if (stationScript.doubleemplacement)
                    {
                        stationScript.emplacements = 2;
                    }
                }
                else
                {
                    stationScript.emplacements = 1;
                }
            }
        }

        // Runs after capacities are set so the panels and second places match the same player
        // count.
        SetPlacesStations();

    }

    public void SetEmplacementsRelais()
    {
        // Same relais rule as SetEmplacementsStations, but it leaves other station types alone and
        // skips objects without StationClass.
        foreach (GameObject station in stations)
        {
            StationClass stationScript = station.GetComponent<StationClass>();

            if (stationScript)
            {
                if (stationScript.type == StationClass.Stations.Relais)
                {
                    if (PlayerManager.pmscript.howManyPlayers > 2)
                    {
                        stationScript.emplacements = PlayerManager.pmscript.howManyPlayers;
                    }
                    else
                    {
                        stationScript.emplacements = 3;
                    }
                }
            }
        }
    }

    public void SetStationsJourney()
    {
        // Does nothing past day 4. For the current day's group, it activates the group and enables
        // the SphereCollider of each station and of each direct child of its Batiment. Each
        // station in every group needs a Batiment child, because the loops iterate it without a
        // check.
        if (PlayerManager.pmscript.idJourney <= 4)
        {
            foreach(Transform child in transform.FindChild("Stations"))
            {
                if (child.name == "Journee"+ PlayerManager.pmscript.idJourney + "_TokyoAido")
                {
                    child.gameObject.SetActive(true);

                    foreach(Transform station in child)
                    {
                        SphereCollider coll = station.GetComponent<SphereCollider>();

                        if (coll)
                        {
                            coll.enabled = true;
                        }

                        foreach(Transform b in station.FindChild("Batiment"))
                        {
                            SphereCollider collBatiment = b.GetComponent<SphereCollider>();

                            if (collBatiment)
                            {
                                collBatiment.enabled = true;
                            }
                        }
                    }
                }
                else
                {
                    // Groups of other days keep their colliders off, except one entry point per
                    // day reopened by the switch below.
                    foreach (Transform station in child)
                    {
                        SphereCollider coll = station.GetComponent<SphereCollider>();

                        if (coll)
                        {
                            coll.enabled = false;
                        }

                        foreach (Transform b in station.FindChild("Batiment"))
                        {
                            SphereCollider collBatiment = b.GetComponent<SphereCollider>();

                            if (collBatiment)
                            {
                                collBatiment.enabled = false;
                            }
                        }

                        // Day 1 reopens Station_0, day 2 Station_14, day 3 Station_27, day 4
                        // Station_41, in whichever other group holds that name.
                        switch (PlayerManager.pmscript.idJourney)
                        {
                            case 1:
                                {
                                    if (station.name == "Station_" + 0)
                                    {
                                        coll.enabled = true;
                                    }
                                }
                                break;
                            case 2:
                                {
                                    if (station.name == "Station_" + 14)
                                    {
                                        coll.enabled = true;
                                    }
                                }
                                break;
                            case 3:
                                {
                                    if (station.name == "Station_" + 27)
                                    {
                                        coll.enabled = true;
                                    }
                                }
                                break;
                            case 4:
                                {
                                    if (station.name == "Station_" + 41)
                                    {
                                        coll.enabled = true;
                                    }
                                }
                                break;
                        }
                    }
                }
            }

            // Bridges and the UI map are refreshed only when the day is within 1 to 4.
            SetPontsJourney();
            UIManager.uim.SetJourneeMap();

            if (PlayerManager.pmscript.idJourney > 1)
            {
                // Writes the day counter as text, e.g. day 3 shows " 3/4"; day 1 leaves the text
                // as it is.
                UIManager.uim.portraitJoueur_Panel.transform.FindChild("DayJourney_Image/Text").GetComponent<Text>().text = " " + PlayerManager.pmscript.idJourney + "/4";
            }

            if (PlayerManager.pmscript.idJourney > 1)
            {
                // From day 2 onward the previous day's stations are uncoloured, and the current
                // day's buildings are recoloured at once when the isTutorial preference is 1.
                SetWhiteJourney(PlayerManager.pmscript.idJourney - 1);

                if (PlayerPrefs.GetInt("isTutorial") == 1)
                {
                    SetColorsJourney();
                }
            }
        }
    }

    public void SetRoutesJourney()
    {
        // Enables the InteractiveItemScript on the Route of Terrain{day} and disables the other
        // three; any day outside 1 to 4 changes nothing. GameObject.Find only returns active
        // objects, so each Route must be active.
        switch (PlayerManager.pmscript.idJourney)
        {
            case 1:
                {
                    GameObject.Find("Continent/Terrain1/Route").GetComponent<InteractiveItemScript>().enabled = true;
                    GameObject.Find("Continent/Terrain2/Route").GetComponent<InteractiveItemScript>().enabled = false;
                    GameObject.Find("Continent/Terrain3/Route").GetComponent<InteractiveItemScript>().enabled = false;
                    GameObject.Find("Continent/Terrain4/Route").GetComponent<InteractiveItemScript>().enabled = false;
                }
                break;
            case 2:
                {
                    GameObject.Find("Continent/Terrain1/Route").GetComponent<InteractiveItemScript>().enabled = false;
                    GameObject.Find("Continent/Terrain2/Route").GetComponent<InteractiveItemScript>().enabled = true;
                    GameObject.Find("Continent/Terrain3/Route").GetComponent<InteractiveItemScript>().enabled = false;
                    GameObject.Find("Continent/Terrain4/Route").GetComponent<InteractiveItemScript>().enabled = false;
                }
                break;
            case 3:
                {
                    GameObject.Find("Continent/Terrain1/Route").GetComponent<InteractiveItemScript>().enabled = false;
                    GameObject.Find("Continent/Terrain2/Route").GetComponent<InteractiveItemScript>().enabled = false;
                    GameObject.Find("Continent/Terrain3/Route").GetComponent<InteractiveItemScript>().enabled = true;
                    GameObject.Find("Continent/Terrain4/Route").GetComponent<InteractiveItemScript>().enabled = false;
                }
                break;
            case 4:
                {
                    GameObject.Find("Continent/Terrain1/Route").GetComponent<InteractiveItemScript>().enabled = false;
                    GameObject.Find("Continent/Terrain2/Route").GetComponent<InteractiveItemScript>().enabled = false;
                    GameObject.Find("Continent/Terrain3/Route").GetComponent<InteractiveItemScript>().enabled = false;
                    GameObject.Find("Continent/Terrain4/Route").GetComponent<InteractiveItemScript>().enabled = true;
                }
                break;
        }
    }

    public void SetPontsJourney()
    {
        // Unlike routes, two bridges stay usable: day 1 enables bridges 1 and 2, day 2 enables 2
        // and 3, day 3 enables 3 and 4, and day 4 enables bridge 4 alone.
        switch (PlayerManager.pmscript.idJourney)
        {
            case 1:
                {
                    GameObject.Find("Continent/Terrain1/Pont 1").GetComponent<InteractiveItemScript>().enabled = true;
                    GameObject.Find("Continent/Terrain2/Pont 2").GetComponent<InteractiveItemScript>().enabled = true;
                    GameObject.Find("Continent/Terrain3/Pont 3").GetComponent<InteractiveItemScript>().enabled = false;
                    GameObject.Find("Continent/Terrain4/Pont 4").GetComponent<InteractiveItemScript>().enabled = false;
                }
                break;
            case 2:
                {
                    GameObject.Find("Continent/Terrain1/Pont 1").GetComponent<InteractiveItemScript>().enabled = false;
                    GameObject.Find("Continent/Terrain2/Pont 2").GetComponent<InteractiveItemScript>().enabled = true;
                    GameObject.Find("Continent/Terrain3/Pont 3").GetComponent<InteractiveItemScript>().enabled = true;
                    GameObject.Find("Continent/Terrain4/Pont 4").GetComponent<InteractiveItemScript>().enabled = false;
                }
                break;
            case 3:
                {
                    GameObject.Find("Continent/Terrain1/Pont 1").GetComponent<InteractiveItemScript>().enabled = false;
                    GameObject.Find("Continent/Terrain2/Pont 2").GetComponent<InteractiveItemScript>().enabled = false;
                    GameObject.Find("Continent/Terrain3/Pont 3").GetComponent<InteractiveItemScript>().enabled = true;
                    GameObject.Find("Continent/Terrain4/Pont 4").GetComponent<InteractiveItemScript>().enabled = true;
                }
                break;
            case 4:
                {
                    GameObject.Find("Continent/Terrain1/Pont 1").GetComponent<InteractiveItemScript>().enabled = false;
                    GameObject.Find("Continent/Terrain2/Pont 2").GetComponent<InteractiveItemScript>().enabled = false;
                    GameObject.Find("Continent/Terrain3/Pont 3").GetComponent<InteractiveItemScript>().enabled = false;
                    GameObject.Find("Continent/Terrain4/Pont 4").GetComponent<InteractiveItemScript>().enabled = true;
                }
                break;
        }
    }

    public void SetRouteColliderJourney()
    {
        if (PlayerManager.pmscript.idJourney <= 4)
        {
            // Keeps only the RouteColliders child named Journee{day} active and deactivates the
            // rest; past day 4 nothing changes.
            foreach (Transform child in transform.FindChild("Continent/RouteColliders"))
            {
                if (child.name == "Journee" + PlayerManager.pmscript.idJourney)
                {
                    child.gameObject.SetActive(true);
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
    }

    public void SetPlacesStations()
    {
        // With four or more players, every panel is hidden. Otherwise each active object tagged
        // Place2 has both its InteractiveItemScript and PlaceOptimizationScript disabled, but only
        // when it carries both.
        if (PlayerManager.pmscript.howManyPlayers > 3)
        {
            foreach(GameObject panneau in panneaux)
            {
                panneau.SetActive(false);
            }
        }
        else
        { 
            GameObject[] places2 = GameObject.FindGameObjectsWithTag("Place2");
            foreach (GameObject place in places2)
            {
                InteractiveItemScript interactiveItemScript = place.GetComponent<InteractiveItemScript>();
                PlaceOptimizationScript placeOptimizationScript = place.GetComponent<PlaceOptimizationScript>();

                if (interactiveItemScript && placeOptimizationScript)
                {
                    interactiveItemScript.enabled = false;
                    placeOptimizationScript.enabled = false;
                }
            }
        }
    }

    //Méthodes pour faire le apparaître le batiment du jour de jeux
    public void SetColorsJourney()
    {
        // Sets the current day's building meshes to alpha 0 and the buildings of non-relais
        // stations in every other group to alpha 1. Relais in other groups are left unchanged.
        foreach (Transform child in transform.FindChild("Stations"))
        {
            if (child.name == "Journee" + PlayerManager.pmscript.idJourney + "_TokyoAido")
            {
                foreach (Transform station in child)
                {
                    // GetComponentsInChildren includes Batiment itself and its active descendants,
                    // so every mesh in the building is reached, not only direct children.
                    Transform[] gs = station.FindChild("Batiment").GetComponentsInChildren<Transform>();

                    foreach (Transform g in gs)
                    {
                        ColorIt(g.gameObject, 0);
                    }
                }
            }
            else
            {
                foreach (Transform station in child)
                {
                    // Each station in the other groups needs a StationClass for this type check.
                    if (station.GetComponent<StationClass>().type != StationClass.Stations.Relais)
                    {
                        Transform[] gs = station.FindChild("Batiment").GetComponentsInChildren<Transform>();

                        foreach (Transform g in gs)
                        {
                            ColorIt(g.gameObject, 1);
                        }
                    }
                }
            }
        }
    }

    //Méthodes pour field le batiment du jour passé
    StationClass childStationClass3;
    /// <summary>
    /// Calls UnColorStation on each station of the given day's group; the field only keeps the last
    /// one handled.
    /// </summary>
    public void SetWhiteJourney(int journey)
    {
        foreach (Transform station in transform.FindChild("Stations/Journee" + journey + "_TokyoAido"))
        {
            childStationClass3 = station.GetComponent<StationClass>();
            childStationClass3.UnColorStation();
        }
    }

    
    public void SetOutlineColorBatiment()
    {
        // Removes the halo child from each Station-tagged station of the current day; Destroy
        // takes effect at the end of the frame.
        foreach (Transform child in transform.FindChild("Stations"))
        {
            if (child.name == "Journee" + PlayerManager.pmscript.idJourney + "_TokyoAido")
            {
                foreach (Transform station in child)
                {
                    if (station.CompareTag("Station"))
                    {
                        if (station.FindChild("halo"))
                        {
                            Destroy(station.FindChild("halo").gameObject);
                        }
                    }
                }
            }
        }
    }
    

    StationClass[] childStationClass;
    public IEnumerator SetColorsJourneyWithTime(float time)
    {
        // The camera is marked as travelling while stations are flagged one by one, and cleared at
        // the end.
        CameraNewControlsScript.ccs.cameraTravelling = true;
        yield return wait;

        // The total time is spread over the direct children of the day group, e.g. 6 seconds over
        // 12 stations gives 0.5 seconds between stations. The first station waits one second
        // first.
        float delay = time / transform.FindChild("Stations/Journee" + PlayerManager.pmscript.idJourney + "_TokyoAido").childCount;

        childStationClass = transform.FindChild("Stations/Journee" + PlayerManager.pmscript.idJourney + "_TokyoAido").GetComponentsInChildren<StationClass>();
        foreach(StationClass script in childStationClass)
        {
            script.needToPaint = true;

            if (script.type != StationClass.Stations.Relais)
            {
                script.needToSetColor = false;
                script.isPopped = false;
            }

            // Each station is flagged to paint and, unless it is a relais, has needToSetColor and
            // isPopped cleared before the next pause.
            yield return new WaitForSeconds(delay);
        }

        CameraNewControlsScript.ccs.cameraTravelling = false;
    }

    public void ColorAllJourneyWithoutTime()
    {
        // Stops every coroutine started on this component, including SetColorsJourneyWithTime and
        // the ToSetColor runs started in SetWhiteJourneyWithTime, then applies the same flags to
        // all stations at once.
        StopAllCoroutines();

        if (PlayerManager.pmscript.idJourney <= 4)
        {
            childStationClass = transform.FindChild("Stations/Journee" + PlayerManager.pmscript.idJourney + "_TokyoAido").GetComponentsInChildren<StationClass>();
            foreach (StationClass script in childStationClass)
            {
                script.needToPaint = true;

                if (script.type != StationClass.Stations.Relais)
                {
                    script.needToSetColor = false;
                    script.isPopped = false;
                }
            }
        }
    }
    
    StationClass childStationClass2;
    public void SetIsPopped()
    {
        // Clears needToSetColor and isPopped on the current day's non-relais stations without
        // setting needToPaint, unlike the two colouring methods above.
        foreach (Transform station in transform.FindChild("Stations/Journee" + PlayerManager.pmscript.idJourney + "_TokyoAido"))
        {
            childStationClass2 = station.GetComponent<StationClass>();

            if (childStationClass2.type != StationClass.Stations.Relais)
            {
                childStationClass2.needToSetColor = false;
                childStationClass2.isPopped = false;
            }
        }
    }

    public void SetWhiteJourneyWithTime()
    {
        if (PlayerManager.pmscript.idJourney > 1)
        {
            // From day 2 onward, starts a ToSetColor(2) coroutine for each non-relais station of
            // the previous day. These run on this manager, so StopAllCoroutines here also stops
            // them.
            foreach (Transform station in transform.FindChild("Stations/Journee" + (PlayerManager.pmscript.idJourney - 1) + "_TokyoAido"))
            {
                childStationClass2 = station.GetComponent<StationClass>();

                if (childStationClass2.type != StationClass.Stations.Relais)
                {
                    childStationClass2.isPopped = false;
                    childStationClass2.needToSetColor = true;
                    StartCoroutine(childStationClass2.ToSetColor(2));
                }
            }
        }
    }

    #endregion

    #region Activate/Deactivate Station Triggers 
    public void ActivateStationsTrigers()
    {
        if (PlayerManager.pmscript.idJourney <= 4)
        {
            // Same collider rules as SetStationsJourney, but it neither activates the group nor
            // refreshes bridges or UI, so it can re-enable triggers mid-day.
            foreach (Transform child in transform.FindChild("Stations"))
            {
                if (child.name == "Journee" + PlayerManager.pmscript.idJourney + "_TokyoAido")
                {
                    foreach (Transform station in child)
                    {
                        SphereCollider coll = station.GetComponent<SphereCollider>();

                        if (coll)
                        {
                            coll.enabled = true;
                        }

                        foreach (Transform b in station.FindChild("Batiment"))
                        {
                            SphereCollider collBatiment = b.GetComponent<SphereCollider>();

                            if (collBatiment)
                            {
                                collBatiment.enabled = true;
                            }
                        }
                    }
                }
                else
                {
                    foreach (Transform station in child)
                    {
                        SphereCollider coll = station.GetComponent<SphereCollider>();

                        if (coll)
                        {
                            coll.enabled = false;
                        }

                        foreach (Transform b in station.FindChild("Batiment"))
                        {
                            SphereCollider collBatiment = b.GetComponent<SphereCollider>();

                            if (collBatiment)
                            {
                                collBatiment.enabled = false;
                            }
                        }

                        switch (PlayerManager.pmscript.idJourney)
                        {
                            case 1:
                                {
                                    if (station.name == "Station_" + 0)
                                    {
                                        coll.enabled = true;
                                    }
                                }
                                break;
                            case 2:
                                {
                                    if (station.name == "Station_" + 14)
                                    {
                                        coll.enabled = true;
                                    }
                                }
                                break;
                            case 3:
                                {
                                    if (station.name == "Station_" + 27)
                                    {
                                        coll.enabled = true;
                                    }
                                }
                                break;
                            case 4:
                                {
                                    if (station.name == "Station_" + 41)
                                    {
                                        coll.enabled = true;
                                    }
                                }
                                break;
                        }
                    }
                }
            }
        }
    }

    public void DeactivateStationsTriggers()
    {
        // Turns off every station and building SphereCollider in every day group, whatever the
        // current day.
        foreach(Transform child in transform.FindChild("Stations"))
        {
            foreach(Transform station in child)
            {
                SphereCollider coll = station.GetComponent<SphereCollider>();

                if (coll)
                {
                    coll.enabled = false;
                }

                foreach (Transform b in station.FindChild("Batiment"))
                {
                    SphereCollider collBatiment = b.GetComponent<SphereCollider>();

                    if (collBatiment)
                    {
                        collBatiment.enabled = false;
                    }
                }
            }
        }
    }
    #endregion

    #region Scripts volés sur le web
    Mesh meshColorIt;
    int verticesColorIt;
    Color[] colorsColorIt;
    void ColorIt(GameObject g, int value)
    {
        // Objects tagged IgnoreAlphaModification and objects without a MeshFilter are skipped. The
        // three fields are scratch storage shared across calls.
        if (!g.CompareTag("IgnoreAlphaModification") && g.GetComponent<MeshFilter>())
        {

            // Reading MeshFilter.mesh gives this object its own mesh instance, so the alpha change
            // does not reach other objects sharing the source mesh.
            meshColorIt = g.GetComponent<MeshFilter>().mesh;
            verticesColorIt = meshColorIt.vertices.Length;
            colorsColorIt = meshColorIt.colors;


            // Meshes without vertex colours are left alone, since the colours array is empty then.
            if (verticesColorIt > 0 && colorsColorIt.Length > 0)
            {
                for (int i = 0; i < verticesColorIt; i++)
                {
                    // Keeps RGB and sets alpha to value: 0 hides the vertex in SetColorsJourney
                    // and 1 shows it.
                    colorsColorIt[i] = new Color(colorsColorIt[i].r, colorsColorIt[i].g, colorsColorIt[i].b, value);
                }

                // The colours array is a copy, so it must be assigned back for the change to
                // apply.
                meshColorIt.colors = colorsColorIt;
            }
        }
    }
    #endregion

    #region Choix du sens de parcours des stations

    public void ChoiceSensParcours()
    {
        // Only for the reversed direction: swaps group names 1 with 4 and 2 with 3. The else-if
        // chain renames each child once per pass.
        if (GameManager.gm.isAidoToTokyo)
        {
            foreach (Transform child in transform.FindChild("Stations"))
            {
                if (child.name == "Journee1_TokyoAido")
                {
                    child.name = "Journee4_TokyoAido";
                }else if(child.name == "Journee2_TokyoAido")
                {
                    child.name = "Journee3_TokyoAido";
                }
                else if(child.name == "Journee3_TokyoAido")
                {
                    child.name = "Journee2_TokyoAido";
                }
                else if (child.name == "Journee4_TokyoAido")
                {
                    child.name = "Journee1_TokyoAido";
                }
            }

            foreach(Transform child in transform.FindChild("Stations/Journee4_TokyoAido"))
            {
                StationClass script = child.GetComponent<StationClass>();
                int id = script.id;

                // Mirrors the id, e.g. id 0 becomes 54 and id 14 becomes 40. The name is rebuilt
                // from the new id, and running the whole method twice restores the old names and
                // ids.
                int newid = (54 - id);

                child.name = "Station_" + newid;
                script.id = newid;
            }

            foreach (Transform child in transform.FindChild("Stations/Journee3_TokyoAido"))
            {
                StationClass script = child.GetComponent<StationClass>();
                int id = script.id;

                int newid = (54 - id);

                child.name = "Station_" + newid;
                script.id = newid;
            }

            foreach (Transform child in transform.FindChild("Stations/Journee2_TokyoAido"))
            {
                StationClass script = child.GetComponent<StationClass>();
                int id = script.id;

                int newid = (54 - id);

                child.name = "Station_" + newid;
                script.id = newid;
            }

            foreach (Transform child in transform.FindChild("Stations/Journee1_TokyoAido"))
            {
                StationClass script = child.GetComponent<StationClass>();
                int id = script.id;

                int newid = (54 - id);

                child.name = "Station_" + newid;
                script.id = newid;
            }
        }
    }
    #endregion

    #region Useful Methods

    /// <summary>
    /// Linear scan that returns the last station whose id matches, or null when none does. Every
    /// entry needs a StationClass.
    /// </summary>
    public GameObject FindStationByID(int id)
    {
        GameObject finalStation = null;

        foreach(GameObject station in stations)
        {
            if(station.GetComponent<StationClass>().id == id)
            {
                finalStation = station;
            }
        }

        return finalStation;
    }
    #endregion
}
