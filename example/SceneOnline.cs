// The online game's start panels: the waiting room (the room, its players, how many travellers sit
// at the table, and the start button the room's master presses) and the panel of a player looking
// for a room to join; the kicked player's panel.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void BuildOnline(UIManager uim)
    {
        Transform startPanel = uim.startgame_Panel.transform;
        GameObject waitingRoom = Blank("WaitingRoom_Panel", startPanel, false);
        Blank("Room_Text", waitingRoom.transform).AddComponent<Text>();
        Blank("Players_Text", waitingRoom.transform).AddComponent<Text>();

        // Travellers at the table: the room's players, the AI travellers in the other seats
        Slider places = Blank("Places_Slider", waitingRoom.transform).AddComponent<Slider>();
        places.minValue = 2;
        places.maxValue = 5;
        places.wholeNumbers = true;
        places.value = 3;
        GameObject text = Path(places.transform, "Handle Slide Area/Handle/Text");
        text.AddComponent<Text>().text = "3";
        places.onValueChanged.AddListener(delegate { UIManager.uim.SetSliderValue(text); });

        Button start = Blank("Start_Button", waitingRoom.transform, false).AddComponent<Button>();
        start.onClick.AddListener(uim.CloseStartGamePanel);
        start.onClick.AddListener(delegate { GameManager.gm.LaunchOnlineGame(); });

        GameObject joining = Blank("JoiningRoom_Panel", startPanel, false);
        Blank("Text", joining.transform).AddComponent<Text>();

        Blank("Text", uim.kick_Panel.transform).AddComponent<Text>();
    }
}
